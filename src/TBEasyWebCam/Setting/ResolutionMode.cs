/*
 * Byte enum with the same values as TBEasyWebCam.ResolutionMode, where FullHD is the implicit 2.
 */
namespace TBEasyWebCam.Setting {
  public enum ResolutionMode : byte {
    HD = 1,
    FullHD,
    HighestResolution = 4,
    MediumResolution = 8,
    LowestResolution = 16,
    CustomResolution = 32
  }
}
