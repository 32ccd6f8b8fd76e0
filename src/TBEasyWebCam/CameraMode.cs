/*
 * Three camera choices, valued Rear 0, Front 1 and None 2.
 */
namespace TBEasyWebCam
{
	public enum CameraMode
	{
		Rear,
		Front,
		None
	}
}
