/*
 * Two enums for labelling a message: ErrorCategory picks one of twelve topics and ErrorSeverity
 * one of four levels.
 */
namespace Assets.scripts.Utility
{
    public enum ErrorCategory
    {
        Ethernet,
        Info,
        Server,
        Bug,
        Mail,
        Danger,
        Warning,
        Printer,
        Password,
        Update,
        Gift,
        Settings
    }

    public enum ErrorSeverity
    {
        /// <summary>
        /// These numbers differ from the same-named ErrorCategory members (Warning is 6 there and 0
        /// here), so convert between the enums by name, not by value.
        /// </summary>
        Warning,
        Danger,
        Success,
        Info
    }
}
