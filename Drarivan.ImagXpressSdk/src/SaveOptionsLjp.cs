namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving lossless JPEG images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsLjp
    {
        internal SaveOptionsLjpData _data = new SaveOptionsLjpData();
    }
}
