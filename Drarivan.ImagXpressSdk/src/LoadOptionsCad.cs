using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents options for loading CAD images; the worker reads them from the data record.
    /// </summary>
    public class LoadOptionsCad
    {
        internal LoadOptionsCadData _data = new LoadOptionsCadData();

        /// <summary>
        /// Drops the CAD data handle that a load has used, so the next load does not pass it again.
        /// </summary>
        internal void CloseCadDataHandle()
        {
            _data.cadHandle = IntPtr.Zero;
        }
    }
}
