/*
 * Implicit values Auto 0, On 1 and Off 2 match TBEasyWebCam.FlashMode's explicit ones.
 */
namespace TBEasyWebCam.Setting
{
    public enum FlashMode
    {
        Auto,
        On,
        Off
    }
}
