/*
 * Parameterless void callback signature with no return value or arguments.
 */
namespace TBEasyWebCam.CallBack {
  public delegate void EasyWebCamUpdateDelegate();
}
