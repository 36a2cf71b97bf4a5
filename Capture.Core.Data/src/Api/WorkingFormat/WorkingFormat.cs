using System;

namespace Capture.Core.Data.Api.WorkingFormat
{
    [Serializable]
    public class WorkingFormat
    {
        internal TiffOptions _TiffOptions;
        internal OutlookOptions _OutlookOptions;

        public TiffOptions TiffOptions { get { return _TiffOptions; } set { _TiffOptions = value; } }
        public OutlookOptions OutlookOptions { get { return _OutlookOptions; } set { _OutlookOptions = value; } }
        public bool UseOriginalFiles { get; set; }
        public bool ErrorUnsupportedFileType { get; set; }
        public bool Trusted { get; set; }
    }
}
