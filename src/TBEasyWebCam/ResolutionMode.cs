/*
 * Byte-sized modes: FullHD follows HD as 2, and the rest are powers of two up to 32.
 */
namespace TBEasyWebCam
{
	public enum ResolutionMode : byte
	{
		HD = 1,
		FullHD,
		HighestResolution = 4,
		MediumResolution = 8,
		LowestResolution = 16,
		CustomResolution = 32
	}
}
