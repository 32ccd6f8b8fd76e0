/*
 * Torch states with implicit values Off 0 and On 1.
 */
namespace TBEasyWebCam.Setting
{
    public enum TorchMode
    {
        Off,
		On
    }
}
