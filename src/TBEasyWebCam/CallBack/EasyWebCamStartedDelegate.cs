/*
 * Declares a parameterless void callback, so subscribers receive no event data.
 */
namespace TBEasyWebCam.CallBack {
  public delegate void EasyWebCamStartedDelegate();
}
