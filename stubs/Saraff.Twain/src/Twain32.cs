// Stands in for Twain32 of Saraff.Twain (a customised build that is not served), with the TWAIN data source
// manager and a scanner behind it. It knows one source, the stand-in feeder: acquiring from it "scans" the
// pages in its feeder, each written as a TIFF file to the name that the SetupFileXferEvent handler gives (see
// FeederPage). The source keeps the values set for the capabilities it supports and refuses the others. There
// is no dialog here: ShowUI changes nothing, and a dialog-only acquire closes at once as if confirmed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Saraff.Twain
{
    public class Twain32 : IDisposable
    {
        private static readonly string[] SourceProductNames = { "Stand-in Feeder" };
        private const int PagesInFeeder = 3;

        // the values that the stand-in feeder accepts; it has neither duplex nor automatic sizes or colour
        private static readonly Dictionary<TwCapabilityConstant, object[]> SupportedValues = new Dictionary<TwCapabilityConstant, object[]>
        {
            { TwCapabilityConstant.ICAP_XFERMECH, new object[] { TwSetupTransfer.File } },
            { TwCapabilityConstant.ICAP_IMAGEFILEFORMAT, new object[] { TwFF.Tiff } },
            { TwCapabilityConstant.ICAP_COMPRESSION, new object[] { TwCompression.None, TwCompression.Group4, TwCompression.Lzw } },
            { TwCapabilityConstant.ICAP_PIXELTYPE, new object[] { TwPixelType.BW, TwPixelType.Gray, TwPixelType.RGB } },
            { TwCapabilityConstant.ICAP_BITDEPTH, new object[] { 1, 8, 24 } },
            { TwCapabilityConstant.ICAP_XRESOLUTION, new object[] { 100f, 150f, 200f, 300f, 600f } },
            { TwCapabilityConstant.ICAP_YRESOLUTION, new object[] { 100f, 150f, 200f, 300f, 600f } },
            { TwCapabilityConstant.ICAP_SUPPORTEDSIZES, new object[] { TwSS.None, TwSS.USLetter, TwSS.USLegal, TwSS.A4, TwSS.A5 } },
            { TwCapabilityConstant.ICAP_ORIENTATION, new object[] { TwOR.Rot0, TwOR.Rot270 } }
        };

        private readonly Dictionary<TwCapabilityConstant, object> _currentValues = new Dictionary<TwCapabilityConstant, object>
        {
            { TwCapabilityConstant.ICAP_XFERMECH, TwSetupTransfer.File },
            { TwCapabilityConstant.ICAP_IMAGEFILEFORMAT, TwFF.Tiff },
            { TwCapabilityConstant.ICAP_COMPRESSION, TwCompression.None },
            { TwCapabilityConstant.ICAP_PIXELTYPE, TwPixelType.BW },
            { TwCapabilityConstant.ICAP_BITDEPTH, 1 },
            { TwCapabilityConstant.ICAP_XRESOLUTION, 300f },
            { TwCapabilityConstant.ICAP_YRESOLUTION, 300f },
            { TwCapabilityConstant.ICAP_SUPPORTEDSIZES, TwSS.USLetter },
            { TwCapabilityConstant.ICAP_ORIENTATION, TwOR.Rot0 }
        };

        private bool _dataSourceManagerOpen;
        private bool _dataSourceOpen;

        public Twain32()
        {
            Capabilities = new TwainCapabilities(this);
        }

        public event EventHandler<SetupFileXferEventArgs> SetupFileXferEvent;
        public event EventHandler<FileXferEventArgs> FileXferEvent;
        public event EventHandler AcquireCompleted;
        public event EventHandler<AcquireErrorEventArgs> AcquireError;
        public event EventHandler CloseDSOK;
        public event EventHandler CloseDSReq;

        public enum TwainStateFlag
        {
            DSMLoaded,
            DSMOpen
        }

        public bool ShowUI { get; set; }
        public int SourceIndex { get; set; }
        public int SourcesCount => _dataSourceManagerOpen ? SourceProductNames.Length : 0;
        public TwainCapabilities Capabilities { get; }

        public string GetSourceProductName(int index) => SourceProductNames[index];

        public TwainStateFlag GetTwainState() => _dataSourceManagerOpen ? TwainStateFlag.DSMOpen : TwainStateFlag.DSMLoaded;

        public void OpenDSM() => _dataSourceManagerOpen = true;

        public void CloseDSM()
        {
            _dataSourceOpen = false;
            _dataSourceManagerOpen = false;
        }

        public void OpenDataSource()
        {
            if (!_dataSourceManagerOpen)
                throw new TwainException(TwCC.SeqError, "The data source manager is not open.");
            if (SourceIndex < 0 || SourceIndex >= SourceProductNames.Length)
                throw new TwainException(TwCC.NoDS, "There is no data source " + SourceIndex + ".");
            _dataSourceOpen = true;
        }

        public void CloseDataSource() => _dataSourceOpen = false;

        /// <summary>The stand-in feeder's file system has no camera folders.</summary>
        public bool FsChDir(string path) => false;

        public TwCapabilityFlag IsCapSupported(TwCapabilityConstant capability) =>
            SupportedValues.ContainsKey(capability) ? TwCapabilityFlag.Set : 0;

        public object GetCurrentCap(TwCapabilityConstant capability)
        {
            GetSupportedValues(capability);
            return _currentValues[capability];
        }

        public void SetCap(TwCapabilityConstant capability, object value)
        {
            if (!GetSupportedValues(capability).Contains(value))
                throw new TwainException(TwCC.BadValue, capability + " does not take the value " + value + ".");
            _currentValues[capability] = value;
            if (capability == TwCapabilityConstant.ICAP_PIXELTYPE)
                _currentValues[TwCapabilityConstant.ICAP_BITDEPTH] = (TwPixelType)value == TwPixelType.BW ? 1 : (TwPixelType)value == TwPixelType.Gray ? 8 : 24;
        }

        internal object[] GetSupportedValues(TwCapabilityConstant capability)
        {
            if (!SupportedValues.TryGetValue(capability, out var values))
                throw new TwainException(TwCC.CapUnsupported, "The source does not support " + capability + ".");
            return values;
        }

        /// <summary>
        /// Scans every page in the feeder to a file, then completes. With uiOnly the source only shows its dialog to
        /// set up the scan; there is none here, so it closes at once as confirmed.
        /// </summary>
        public void Acquire(bool uiOnly)
        {
            if (!_dataSourceOpen)
                throw new TwainException(TwCC.SeqError, "No data source is open.");
            if (uiOnly)
            {
                CloseDSOK?.Invoke(this, EventArgs.Empty);
                return;
            }
            for (var pageNumber = 1; pageNumber <= PagesInFeeder; pageNumber++)
            {
                var setup = new SetupFileXferEventArgs();
                SetupFileXferEvent?.Invoke(this, setup);
                FeederPage.Write(setup.FileName, pageNumber, (TwPixelType)_currentValues[TwCapabilityConstant.ICAP_PIXELTYPE],
                    (TwCompression)_currentValues[TwCapabilityConstant.ICAP_COMPRESSION],
                    (float)_currentValues[TwCapabilityConstant.ICAP_XRESOLUTION], (float)_currentValues[TwCapabilityConstant.ICAP_YRESOLUTION]);
                FileXferEvent?.Invoke(this, new FileXferEventArgs(new ImageFileXfer(setup.FileName)));
            }
            AcquireCompleted?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose() => CloseDSM();

        public class Enumeration
        {
            private readonly object[] _values;

            internal Enumeration(object[] values)
            {
                _values = values;
            }

            public int Count => _values.Length;
            public object this[int index] => _values[index];
        }

        public class SetupFileXferEventArgs : EventArgs
        {
            public string FileName { get; set; }
        }

        public class ImageFileXfer
        {
            internal ImageFileXfer(string fileName)
            {
                FileName = fileName;
            }

            public string FileName { get; }
        }

        public class FileXferEventArgs : EventArgs
        {
            internal FileXferEventArgs(ImageFileXfer imageFileXfer)
            {
                ImageFileXfer = imageFileXfer;
            }

            public ImageFileXfer ImageFileXfer { get; }
        }

        public class AcquireErrorEventArgs : EventArgs
        {
            public TwainException Exception { get; }
        }
    }
}
