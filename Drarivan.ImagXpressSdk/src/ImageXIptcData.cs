namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents one IPTC dataset of an image: its record, dataset number, type, length and data.
    /// </summary>
    public class ImageXIptcData
    {
        public ImageXIptcData(byte record, byte dataSet, int dataSetType, int dataSetLength, object dataField)
        {
            Record = record;
            DataSet = dataSet;
            DataSetType = dataSetType;
            DataSetLength = dataSetLength;
            DataField = dataField;
        }

        public byte Record { get; private set; }

        public byte DataSet { get; private set; }

        public int DataSetType { get; private set; }

        public int DataSetLength { get; private set; }

        public object DataField { get; private set; }
    }

    /// <summary>
    /// Collection of the IPTC datasets of an image.
    /// </summary>
    public class ImageXIptcCollection : System.Collections.ObjectModel.Collection<ImageXIptcData>
    {
    }
}
