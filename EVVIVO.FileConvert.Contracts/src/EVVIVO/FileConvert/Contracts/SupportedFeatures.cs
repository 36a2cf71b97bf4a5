/*
 * Features listed for each file type in a converter's supported input and output maps.
 */
namespace EVVIVO.FileConvert.Contracts {
    public enum SupportedFeatures {
        Conversion = 0,
        Search,
        StructureChanges,
        Insert,
        Password,
        ReturnFiletype
    }
}
