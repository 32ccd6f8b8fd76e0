/*
 * Four orientations valued 0 to 3, from LandscapeLeft to PortraitUpsideDown.
 */
namespace TBEasyWebCam
{
	public enum CameraOrientation
	{
		LandscapeLeft,
		Portrait,
		LandscapeRight,
		PortraitUpsideDown
	}
}
