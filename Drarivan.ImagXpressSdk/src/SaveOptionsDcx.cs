namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for saving DCX images; the worker reads them from the data record.
    /// </summary>
    public class SaveOptionsDcx
    {
        internal SaveOptionsDcxData _data = new SaveOptionsDcxData();
    }
}
