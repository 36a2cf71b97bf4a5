namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving BMP images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsBmp
    {
        internal SaveOptionsBmpData _data = new SaveOptionsBmpData();
    }
}
