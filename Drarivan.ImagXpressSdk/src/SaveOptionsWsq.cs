namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving WSQ images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsWsq
    {
        internal SaveOptionsWsqData _data = new SaveOptionsWsqData();
    }
}
