namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving JBIG2 images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsJbig2
    {
        internal SaveOptionsJbig2Data _data = new SaveOptionsJbig2Data();
    }
}
