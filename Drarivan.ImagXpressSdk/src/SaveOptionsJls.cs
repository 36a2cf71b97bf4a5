namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving JPEG-LS images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsJls
    {
        internal SaveOptionsJlsData _data = new SaveOptionsJlsData();
    }
}
