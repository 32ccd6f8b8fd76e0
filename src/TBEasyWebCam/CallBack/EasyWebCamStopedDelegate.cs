/*
 * Parameterless void callback type; handlers get no arguments when it is invoked.
 */
namespace TBEasyWebCam.CallBack {
  public delegate void EasyWebCamStopedDelegate();
}
