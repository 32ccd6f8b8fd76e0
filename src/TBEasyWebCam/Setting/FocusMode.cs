/*
 * Same numbers as TBEasyWebCam.FocusMode: Off 0, then 1, 2, 4 and 8.
 */
namespace TBEasyWebCam.Setting
{
    public enum FocusMode
    {
        Off = 0,

        TapToFocus = 1,

        AutoFocus = 2,

        SoftFocus = 4,

        MacroFocus = 8
    }
}
