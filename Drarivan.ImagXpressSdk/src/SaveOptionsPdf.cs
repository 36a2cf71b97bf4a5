namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving PDF images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsPdf
    {
        internal SaveOptionsPdfData _data = new SaveOptionsPdfData();
    }
}
