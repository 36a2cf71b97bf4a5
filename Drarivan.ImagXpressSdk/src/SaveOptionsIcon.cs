namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving icon images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsIcon
    {
        internal SaveOptionsIconData _data = new SaveOptionsIconData();
    }
}
