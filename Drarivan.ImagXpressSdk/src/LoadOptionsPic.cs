namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for loading PIC images; the worker reads them from the data record.
    /// </summary>
    public class LoadOptionsPic
    {
        internal LoadOptionsPicData _data = new LoadOptionsPicData();
    }
}
