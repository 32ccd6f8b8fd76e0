/*
 * Focus modes: after Off 0, each nonzero value is a power of two and uses its own bit.
 */
namespace TBEasyWebCam
{
    public enum FocusMode
    {
        Off = 0,
        TapToFocus = 1,
        AutoFocus = 2,
        SoftFocus = 4,
        MacroFocus = 8,
    }
}
