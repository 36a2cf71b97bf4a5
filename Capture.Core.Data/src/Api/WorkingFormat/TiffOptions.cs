using System;

namespace Capture.Core.Data.Api.WorkingFormat
{
    [Serializable]
    public class TiffOptions
    {
        internal int _Bitdepth;
        internal int _Dpi;
        internal int _JPGCompression;
        internal BitonalCompression? _BitonalCompression;
        internal ColorCompression? _ColorCompression;

        public int Bitdepth { get { return _Bitdepth; } set { _Bitdepth = value; } }
        public int DPI { get { return _Dpi; } set { _Dpi = value; } }
        public int JPGCompression { get { return _JPGCompression; } set { _JPGCompression = value; } }
        public BitonalCompression? BitonalCompression { get { return _BitonalCompression; } set { _BitonalCompression = value; } }
        public ColorCompression? ColorCompression { get { return _ColorCompression; } set { _ColorCompression = value; } }
    }
}
