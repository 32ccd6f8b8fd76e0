/*
 * Flash settings with explicit values Auto 0, On 1 and Off 2.
 */
namespace TBEasyWebCam
{
    public enum FlashMode
    {
        Auto = 0,
        On = 1,
        Off = 2,
    }
}
