namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents one MODCA tag of an image: its id and data.
    /// </summary>
    public class ImageModcaTag
    {
        public ImageModcaTag(int modcaId, int modcaDataLength, object modcaDataField)
        {
            ModcaId = modcaId;
            ModcaDataLength = modcaDataLength;
            ModcaDataField = modcaDataField;
        }

        public int ModcaId { get; private set; }

        public int ModcaDataLength { get; private set; }

        public object ModcaDataField { get; private set; }
    }

    /// <summary>
    /// Collection of the MODCA tags of an image.
    /// </summary>
    public class ImageModcaCollection : System.Collections.ObjectModel.Collection<ImageModcaTag>
    {
    }
}
