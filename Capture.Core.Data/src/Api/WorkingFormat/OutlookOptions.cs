using System;

namespace Capture.Core.Data.Api.WorkingFormat
{
    [Serializable]
    public class OutlookOptions
    {
        internal OutlookConversion? _OutlookConversion;

        public OutlookConversion? OutlookConversion { get { return _OutlookConversion; } set { _OutlookConversion = value; } }
        public bool ErrorMissingAttachments { get; set; }
    }
}
