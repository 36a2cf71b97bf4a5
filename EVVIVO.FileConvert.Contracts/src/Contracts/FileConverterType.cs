/*
 * Selects converter backends; both enums are optional CreateConverter arguments on the factory.
 */
namespace Contracts {
    public enum MessageConverterType {
        Legacy,
        MAPI
    }

    public enum FileConverterType {
        Aspose,
        DataLogics
    }
}
