/*
 * Each value equals its angle in degrees, so casting to int gives 0, 90, 180 or 270.
 */
namespace Contracts.TIFConvert {
    public enum TIFRotation {
        Zero = 0,
        Ninety = 90,
        OneEighty = 180,
        TwoSeventy = 270
    }
}
