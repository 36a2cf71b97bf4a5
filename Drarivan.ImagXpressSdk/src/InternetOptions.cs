namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents the FTP and proxy options of a load or save; the worker reads them from the data record.
    /// </summary>
    public class InternetOptions
    {
        internal InternetOptionsData _data = new InternetOptionsData();

        /// <summary>
        /// Brings the data record up to date before a load or save; the options are kept in the record
        /// itself, so it is always current.
        /// </summary>
        internal void Update()
        {
        }
    }
}
