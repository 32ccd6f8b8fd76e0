/*
 * Torch states set explicitly to Off 0 and On 1.
 */
namespace TBEasyWebCam
{
    public enum TorchMode
    {
        Off = 0,
        On = 1,
    }
}
