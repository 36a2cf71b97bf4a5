/*
 * Wraps a Twain32 session to either list TWAIN sources or acquire pages as files. Begin stores
 * four callbacks and configures the chosen source: select it, open it, request file transfer and
 * TIFF, optionally set compression, and apply ScanSettings capabilities. It then calls Acquire,
 * after which library events drive the rest. SetupFileXfer assigns a unique path per page and
 * FileXfer reports that path. AcquireCompleted or AcquireError run FinalizeScan, which closes the
 * source and the manager and invokes the completion callback. Twain32 is disposed after a listing
 * or a failure, so each instance serves one operation.
 */
using EVVIVO.ScanHost.Contracts;
using EVVIVO.ScanHost.Contracts.Configuration.Profile.Enums;
using EVVIVO.ScanHost.Contracts.Configuration.Profile;
using Saraff.Twain;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace EVVIVO.ScanWorker
{
    public class TwainImageCapturer
    {
        /// <summary>
        /// Provides the scan directory, file extension, ScanSettings and the
        /// TryUseScannerCompression switch.
        /// </summary>
        private ScanCommand _command;
        Twain32 _twain;

        /// <summary>
        /// The four callbacks stay null until Begin stores them, so GetAvailableScanners can only
        /// reach _onError through a null-conditional call.
        /// </summary>
        private Action<string, bool> _onImageFileAvailable;
        private Action _onComplete;
        private Action<List<string>> _onMessage;
        private Action<string> _onError;

        /// <summary>
        /// CloseDataSourceManager refuses to close while this is true; FinalizeScan clears it
        /// before closing.
        /// </summary>
        private bool _scanning;
        /// <summary>
        /// Pairs OpenDSM with CloseDSM, so repeated open or close calls do nothing.
        /// </summary>
        private bool _dataSourceManagerOpen = false;
        /// <summary>
        /// Counts SetupFileXfer events so that the dialog handling happens only for the first page.
        /// </summary>
        private int _scannedPagesCount = 0;
        /// <summary>
        /// True only around Acquire(true) in the _isPaperStreamIP path, so the CloseDS events
        /// record the dialog outcome only during that call.
        /// </summary>
        private bool _showTwainDialogNow = false;
        /// <summary>
        /// Set false by CloseDSReq and true by CloseDSOK while the dialog is shown; Begin resets it
        /// to true, so a run without the dialog goes straight on to acquisition.
        /// </summary>
        private bool _twainDialogOK = true;
        /// <summary>
        /// Reported with every page; reflects the outcome of the last SetCompression call.
        /// </summary>
        private bool _validCompression = false;
        /// <summary>
        /// Holds -1 for automatic color, 1 for bitonal and 24 for every other depth, as produced by
        /// GetBitDepthCompression.
        /// </summary>
        private int _bitDepthCompression;
        private bool _isPaperStreamIP = false;
        private bool _isCanon = false;
        private static TwCompression DEFAULT_BW_COMPRESSION = TwCompression.Group4;
        private static TwCompression DEFAULT_PSIP_COLOR_COMPRESSION = TwCompression.Jpeg;
        private static TwCompression DEFAULT_COLOR_COMPRESSION = TwCompression.Lzw;
        public string Type => "TWAIN";
        public TwainImageCapturer(ScanCommand command)
        {
            _command = command;
            createTwainInstance();
        }

        /// <summary>
        /// Releases the TWAIN library when the instance is collected, if no earlier path has done
        /// so.
        /// </summary>
        ~TwainImageCapturer()
        {
            if (_twain != null)
            {
                _twain.Dispose();
            }
        }

        private void createTwainInstance()
        {
            _twain = new Twain32();
            // Handlers are attached once, when the instance is created; each one routes into the
            // callbacks that Begin stores.
            _twain.SetupFileXferEvent += Twain_SetupFileXferEvent;
            _twain.FileXferEvent += Twain_FileXferEvent;
            _twain.AcquireCompleted += Twain_AcquireCompleted;
            _twain.AcquireError += Twain_AcquireError;
            _twain.CloseDSOK += Twain_CloseDSOK;
            _twain.CloseDSReq += Twain_CloseDSReq;
        }

        private void OpenDataSourceManager()
        {
            if (!_dataSourceManagerOpen)

            {
                Console.WriteLine("OpenDSM");
                // The flag is set only after OpenDSM returns, so a failed open leaves it false and
                // a later call tries again.
                _twain.OpenDSM();
                Console.WriteLine("Finished OpenDSM");
                _dataSourceManagerOpen = true;
            }
        }

        private void CloseDataSourceManager()
        {
            if (!_scanning && _dataSourceManagerOpen)
            {
                Console.WriteLine("CloseDSM");
                try
                {
                    // Close errors are only logged, and the flag is cleared regardless so that a
                    // later open is attempted again.
                    _twain.CloseDSM();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                Console.WriteLine("Finished CloseDSM");

                _dataSourceManagerOpen = false;
            }
        }
        /// <summary>
        /// Initialization scanner configuration
        /// </summary>
        /// <param name="scannerId"></param>
        /// <param name="scannerName"></param>
        /// <param name="scanSettings">Scan settings; ShowConfiguration shows the scanner configuration dialog</param>
        /// <param name="openDataSource">Open the data source before setting capabilities</param>
        private void init(string scannerId, string scannerName, ScanSettings scanSettings = null, bool openDataSource = true)
        {
            // With null settings, ShowUI defaults to false.
            initScannerConfiguration(scannerId, scannerName, scanSettings?.ShowConfiguration ?? false);

            // open data source is not working for either paper stream driver or canon driver
            if (openDataSource)
            {
                Console.WriteLine("OpenDataSource");
                _twain.OpenDataSource();
                Console.WriteLine("Finished OpenDataSource");
            }
            Console.WriteLine("Setxfermech/imagefileformat");
            // File transfer makes the driver write each page to the path chosen in
            // Twain_SetupFileXferEvent.
            _twain.SetCap(TwCapabilityConstant.ICAP_XFERMECH, TwSetupTransfer.File);
            // TIFF is requested only when the capability reports Set support; a rejected value
            // keeps the driver's format.
            if ((_twain.IsCapSupported(TwCapabilityConstant.ICAP_IMAGEFILEFORMAT) & TwCapabilityFlag.Set) != 0)
            {
                try
                {
                    _twain.SetCap(TwCapabilityConstant.ICAP_IMAGEFILEFORMAT, TwFF.Tiff);
                }
                catch
                {
                    Console.WriteLine("Failed to set filetype tiff. Using scanner default.");
                }
            }

            // twain api hangs when setting compression for canon driver
            if (_command.TryUseScannerCompression)
            {
                Console.WriteLine("Set compression");
                SetCompression();
            }
            // Capability problems are passed to the message callback as a list, and configuration
            // continues.
            if (scanSettings != null)
            {
                List<string> errorMessages = SetScanSettingsCapabilities(scanSettings);
                if (errorMessages.Count > 0)
                    _onMessage(errorMessages);
            }
        }

        private void initScannerConfiguration(string scannerId, string scannerName, bool showConfiguration)
        {
            // The source's own configuration dialog appears only when the settings ask for it.
            _twain.ShowUI = showConfiguration;

            if (_twain.GetTwainState() == Twain32.TwainStateFlag.DSMLoaded)
            {
                // The manager is opened only from the exact DSMLoaded state.
                OpenDataSourceManager();
            }

            // A source is selected only while loaded or open; in any other state the current
            // selection stays.
            if (_twain.GetTwainState() == Twain32.TwainStateFlag.DSMLoaded
                    || _twain.GetTwainState() == Twain32.TwainStateFlag.DSMOpen)
            {
                SetSelectedSource(ResolveSourceIndex(scannerId, scannerName));
            }
        }

        private void SetSelectedSource(int sourceIndex)
        {
            _twain.SourceIndex = sourceIndex;
        }

        private int ResolveSourceIndex(string scannerId, string scannerName)
        {
            // An empty ID falls back to 0, and a non-numeric ID throws FormatException, which
            // Begin's general catch reports.
            int id = !string.IsNullOrWhiteSpace(scannerId) ? int.Parse(scannerId) : 0; // default to 0;
            int idFromName = GetSourceIndexByProductName(scannerName);

            // A name match wins over the ID: with ID "2", a name found at index 0 gives 0, while
            // an unmatched name gives 2.
            return idFromName == -1 ? id : idFromName;
        }

        private int GetSourceIndexByProductName(string productName)
        {
            // Uses exact, case-sensitive comparison and returns the first match, or -1 when
            // nothing matches.
            for (int i = 0; i < _twain.SourcesCount; i++)
            {
                if (_twain.GetSourceProductName(i) == productName)
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Lets the catch blocks below also receive corrupted-state exceptions such as access
        /// violations raised from native driver code.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Begin(Action<string, bool> onImageFileAvailables, Action onComplete, Action<List<string>> onMessage, Action<string> onError, string scannerId, string scannerName)
        {
            try
            {
                _onImageFileAvailable = onImageFileAvailables;
                _onComplete = onComplete;
                _onMessage = onMessage;
                _onError = onError;
                // The first check is case-sensitive, while the second upper-cases the name so any
                // letter case matches.
                _isPaperStreamIP = scannerName.IndexOf("PaperStream IP") >= 0;
                _isCanon = scannerName.ToUpper().IndexOf("CANON") >= 0;
                init(scannerId, scannerName, _command.ScanSettings);

                Utilities.DialogUtilities.DialogUtility.ElevateDialog(new List<string>() { "scan", "driver" }, 750, 30* 75);
                if (!_isPaperStreamIP)
                {
                    Console.WriteLine("Aquire false");
                    _twain.Acquire(false);
                    Console.WriteLine("Finished Aquire false");
                }
                else
                {
                    // In this branch, an optional first Acquire(true) shows the configuration
                    // dialog, and the CloseDS events record whether it was confirmed.
                    _twainDialogOK = true;
                    if (_command.ScanSettings.ShowConfiguration)
                    {
                        Console.WriteLine("Aquire true");
                        _showTwainDialogNow = true;
                        _twain.Acquire(true);
                        _showTwainDialogNow = false;
                        Console.WriteLine("Finished Aquire true");
                    }

                    if (_twainDialogOK)
                    {
                        Console.WriteLine("Aquire false 2");
                        // Re-initializes without opening the data source and with null settings,
                        // so source selection, transfer mode, TIFF and compression are reapplied
                        // but the ScanSettings capabilities are not written over the dialog's
                        // choices.
                        init(scannerId, scannerName, null, false);
                        _twain.Acquire(false);
                        Console.WriteLine("Finished Aquire false 2");
                    }                    
                }
            }
            catch (TwainException twainException)
            {
                // The scan is finalized first, which also invokes the completion callback.
                FinalizeScan();
                // An exception carrying TwCC.Success ends the scan without an error report or
                // disposal.
                if (twainException.ConditionCode != TwCC.Success)
                {
                    // Force release of twain dll to prevent Acess Denied errors
                    Console.WriteLine("Twain Dispose");
                    _twain.Dispose();
                    Console.WriteLine("Finshed Twain Dispose");

                    _onError?.Invoke("Exception in image capturer " + twainException);
                }
            }
            catch (Exception ex)
            {
                // Every other exception, including a bad scanner ID or null name, disposes Twain32
                // and reports the error.
                FinalizeScan();
                _twain.Dispose();
                _onError?.Invoke("Exception in image capturer " + ex);
            }
        }

        public List<ScannerInformation> GetAvailableScanners()
        {
            var scanners = new List<ScannerInformation>();
            try //twain crashes with no scanners
            {
                OpenDataSourceManager();
                for (int i = 0; i < _twain.SourcesCount; i++)
                {
                    Console.WriteLine("Get Product name");
                    string name = _twain.GetSourceProductName(i);
                    
                    // The ID is the source's position as a string, which ResolveSourceIndex later
                    // parses back into an index.
                    scanners.Add(new ScannerInformation() { ScannerType = Type, ScannerId = i.ToString(), ScannerName = name });
                }
                CloseDataSourceManager();
                // Disposing on both paths leaves this instance unusable for scanning after a
                // listing.
                _twain.Dispose();
            }
            catch (Exception ex)
            {
                CloseDataSourceManager();
                _twain.Dispose();
                // On the listing path _onError is still null, so a failure silently returns an
                // empty or partial list.
                _onError?.Invoke("Exception in image capturer " + ex);
            }
            return scanners;
        }

        private void FinalizeScan()
        {
            Console.WriteLine("Finalize Scan");
            // Clears _scanning first so CloseDataSourceManager may run, and closes the source
            // before the manager, which is the order TWAIN states unwind.
            _scanning = false;
            _twain.CloseDataSource();
            CloseDataSourceManager();
            Console.WriteLine("Finshed finalize scan");
            _onComplete?.Invoke();
        }

        private bool WasCompressed()
        {
            return _validCompression;
        }

        #region TWAIN Events

        void Twain_AcquireCompleted(object sender, EventArgs e)
        {
            FinalizeScan();
        }

        void Twain_AcquireError(object sender, Twain32.AcquireErrorEventArgs e)
        {
            if (e.Exception.ConditionCode != TwCC.Success)
            {
                _onError?.Invoke("Twain encountered an acquire error: " + e.Exception);
            }
            FinalizeScan();
        }

        void Twain_FileXferEvent(object sender, Twain32.FileXferEventArgs e)
        {
            var name = e.ImageFileXfer.FileName;
            // Passes the path assigned in Twain_SetupFileXferEvent together with the current
            // compression flag.
            _onImageFileAvailable(name, WasCompressed());
        }

        void Twain_SetupFileXferEvent(object sender, Twain32.SetupFileXferEventArgs e)
        {
            // Only on the first page of a run that showed the configuration dialog.
            if (_command.ScanSettings.ShowConfiguration && _scannedPagesCount == 0)
            {
                Utilities.DialogUtilities.DialogUtility.PushDownLastDialog();
            }

            _scannedPagesCount++;
            // The driver writes the page to this path.
            e.FileName = GetNewImageFilePath();
        }

        private string GetNewImageFilePath()
        {
            // The extension is appended as-is, so it must include its dot: ".tif" in "C:\scans"
            // gives "C:\scans\<guid>.tif".
            return System.IO.Path.Combine(_command.ScanDirectory, Guid.NewGuid().ToString() + _command.FileExtension);
        }

        private bool SetCompression()
        {
            Console.WriteLine("SetCompressions");
            bool result = false;
            // A value left at 0 is TWAIN's no-compression code, so setting it requests
            // uncompressed output and keeps _validCompression false.
            _validCompression = false;

            // build list of default default compression values supported by scanner to user when scanner settings are not explicitly set
            TwCompression defaultBwCompressionType = 0;
            TwCompression defaultColorCompressionType = 0;

            // Keeps the defaults only if the scanner lists them. For example, supported {None,
            // Group4, Jpeg} on a non-_isPaperStreamIP source gives bitonal Group4 and color 0,
            // because Lzw is absent. With _isCanon the query is skipped and both stay 0.
            if (!_isCanon) // CANON does not support smart compression
            {
                TwCompression color_compression = _isPaperStreamIP ? DEFAULT_PSIP_COLOR_COMPRESSION : DEFAULT_COLOR_COMPRESSION;
                Twain32.Enumeration supported_comression = _twain.Capabilities.Compression.Get();
                for (int i = 0; i < supported_comression.Count; ++i)
                {
                    if (DEFAULT_BW_COMPRESSION == (TwCompression)supported_comression[i])
                        defaultBwCompressionType = DEFAULT_BW_COMPRESSION;
                    else if (color_compression == (TwCompression)supported_comression[i])
                        defaultColorCompressionType = color_compression;
                }
            }

            try
            {
                _bitDepthCompression = GetBitDepthCompression();

                switch (_bitDepthCompression)
                {
                    case -1: /* auto */
                        if (_isPaperStreamIP)
                        {
                            _twain.Capabilities.AutomaticColorEnabled.Set(false);
                            _twain.Capabilities.AutomaticColorEnabled.Set(true);

                            // filesystem settings override capability settings
                            result = SetFsCompression(defaultBwCompressionType, defaultColorCompressionType, defaultColorCompressionType);

                            if (result)
                                _validCompression = defaultBwCompressionType != 0 || defaultColorCompressionType != 0;
                        }
                        else
                        {
                            _twain.SetCap(TwCapabilityConstant.ICAP_COMPRESSION, defaultColorCompressionType);
                            _validCompression = defaultColorCompressionType != 0;
                        }
                        break;
                    case 1: /* bw */
                        _twain.SetCap(TwCapabilityConstant.ICAP_COMPRESSION, defaultBwCompressionType);
                        _validCompression = defaultBwCompressionType != 0;
                        break;

                    default: /* >= 24 */
                        _twain.SetCap(TwCapabilityConstant.ICAP_COMPRESSION, defaultColorCompressionType);
                        _validCompression = defaultColorCompressionType != 0;
                        break;
                }
            }
            catch (TwainException)
            {
                // Any TWAIN failure here marks pages as uncompressed.
                result = false;
                _validCompression = false;
            }

            return result;
        }

        private int GetBitDepthCompression()
        {
            int result = 0;
            bool autoColor = false;
            try
            {

                /* determine BitDepth */
                var autoColorResult = _twain.Capabilities.AutomaticColorEnabled.Get();
                // Automatic color counts only when exactly one value comes back and it is true.
                if (autoColorResult.Count == 1)
                    autoColor = (bool)autoColorResult[0];

            }
            catch (TwainException)
            {
                autoColor = false;
            }
            try
            {
                if (autoColor)
                {
                    result = -1;
                }
                else
                {
                    // Only depth 1 is kept as it is; 8, 16 or 48 all become 24, so grayscale also
                    // uses the color default.
                    result = _twain.Capabilities.BitDepth.GetCurrent();

                    if (1 != result)
                        result = 24;
                }
            }
            catch (TwainException)
            {
                // A depth that cannot be read is treated as color.
                result = 24;
            }
            return result;
        }

        /// <summary>
        /// Set compression for paper stream ip driver. The paper stream ip does not support the ICAP_COMPRESSION capability.
        /// </summary>
        private bool SetFsCompression(TwCompression bw_compression, TwCompression gray_compression, TwCompression color_compression)
        {

            string[] bitonals = { "/Camera_Bitonal_Top", "/Camera_Bitonal_Bottom", "/Camera_Bitonal_Both" };
            string[] grays = { "/Camera_Gray_Top", "/Camera_Gray_Bottom", "/Camera_Gray_Both" };
            string[] colors = { "/Camera_Color_Top", "/Camera_Color_Bottom", "/Camera_Color_Both" };

            bool result = false;

            try
            {
                // Each directory that FsChDir enters gets the bitonal compression set, and the
                // result turns true once any directory is entered.
                foreach (string directory in bitonals)
                {
                    bool changed = _twain.FsChDir(directory);
                    result |= changed;

                    if (changed)
                        _twain.SetCap(TwCapabilityConstant.ICAP_COMPRESSION, bw_compression);
                }

                foreach (string directory in grays)
                {
                    bool changed = _twain.FsChDir(directory);
                    result |= changed;

                    if (changed)
                        _twain.SetCap(TwCapabilityConstant.ICAP_COMPRESSION, gray_compression);
                }

                foreach (string directory in colors)
                {
                    bool changed = _twain.FsChDir(directory);
                    result |= changed;

                    if (changed)
                        _twain.SetCap(TwCapabilityConstant.ICAP_COMPRESSION, color_compression);
                }
            }
            catch (TwainException)
            {
                // A TWAIN failure partway through returns false, even if some directories were
                // already set.
                result = false;
            }

            return result;
        }

        void Twain_CloseDSOK(object sender, EventArgs e)
        {
            // TWAIN's close-OK notification marks the dialog as confirmed, but only during the
            // dialog-only Acquire call.
            if (_showTwainDialogNow)
                _twainDialogOK = true;
        }

        void Twain_CloseDSReq(object sender, EventArgs e)
        {
            // A close request during the dialog-only call marks it cancelled, which skips the
            // second acquisition in Begin.
            if (_showTwainDialogNow)
            {
                _twainDialogOK = false;
            }
        }
        #endregion Twain events

        #region Twain capabilities

        private List<string> SetScanSettingsCapabilities(ScanSettings scanSettings)
        {
            return SetCapabilities(GenerateScanCapabilities(scanSettings).ToArray());
        }

        private List<ScanCapability> GenerateScanCapabilities(ScanSettings scanSettings)
        {
            var capabilities = new List<ScanCapability>();
            // Names are stored as enum strings so that SetCapabilities can parse them back;
            // entries are applied in list order, pixel type first.
            capabilities.Add(new ScanCapability()
            {
                Name = TwCapabilityConstant.ICAP_PIXELTYPE.ToString(),
                Value = ModeToPixelType(scanSettings.Mode)
            });
            // The single resolution is sent for both X and Y as a float.
            capabilities.Add(new ScanCapability()
            {
                Name = TwCapabilityConstant.ICAP_XRESOLUTION.ToString(),
                Value = (float)scanSettings.Resolution
            });
            capabilities.Add(new ScanCapability()
            {
                Name = TwCapabilityConstant.ICAP_YRESOLUTION.ToString(),
                Value = (float)scanSettings.Resolution
            });
            capabilities.Add(new ScanCapability()
            {
                Name = TwCapabilityConstant.CAP_DUPLEXENABLED.ToString(),
                Value = scanSettings.Type == ScanType.Duplex
            });
            // Auto size enables AUTOSIZE and sets supported sizes to MaxSize on _isPaperStreamIP
            // sources and to None otherwise.
            if (scanSettings.Size == PaperSize.Auto)
            {
                capabilities.Add(new ScanCapability()
                {
                    Name = TwCapabilityConstant.ICAP_AUTOSIZE.ToString(),
                    Value = true
                });
                capabilities.Add(new ScanCapability()
                {
                    Name = TwCapabilityConstant.ICAP_SUPPORTEDSIZES.ToString(),
                    Value = _isPaperStreamIP ? TwSS.MaxSize : TwSS.None
                });
            }
            else
            {
                capabilities.Add(new ScanCapability()
                {
                    Name = TwCapabilityConstant.ICAP_SUPPORTEDSIZES.ToString(),
                    Value = SizeToSS(scanSettings.Size)
                });
            }
            capabilities.Add(new ScanCapability()
            {
                Name = TwCapabilityConstant.ICAP_ORIENTATION.ToString(),
                Value = OrientationToTwOR(scanSettings.Orientation)
            });

            return capabilities;
        }

        private TwPixelType ModeToPixelType(ColorMode mode)
        {
            switch (mode)
            {
                case ColorMode.BlackWhite:
                    return TwPixelType.BW;
                case ColorMode.Color:
                    return TwPixelType.RGB;
                case ColorMode.GrayScale:
                    return TwPixelType.Gray;
                // Any unmapped mode falls back to bitonal.
                default:
                    return TwPixelType.BW;
            }
        }

        private TwSS SizeToSS(PaperSize size)
        {
            switch (size)
            {
                case PaperSize.Letter:
                    return TwSS.USLetter;
                case PaperSize.DoubleLetter:
                    // DoubleLetter maps to TWAIN's ledger size.
                    return TwSS.USLedger;
                case PaperSize.Legal:
                    return TwSS.USLegal;
                case PaperSize.Executive:
                    return TwSS.USExecutive;
                case PaperSize.A3:
                    return TwSS.A3;
                case PaperSize.A4:
                    return TwSS.A4;
                case PaperSize.A5:
                    return TwSS.A5;
                case PaperSize.A6:
                    return TwSS.A6;
                case PaperSize.ISOB4:
                    return TwSS.ISOB4;
                case PaperSize.JISB4:
                    return TwSS.JISB4;
                case PaperSize.ISOB5:
                    return TwSS.ISOB5;
                case PaperSize.JISB5:
                    return TwSS.JISB5;
                case PaperSize.ISOB6:
                    return TwSS.ISOB6;
                case PaperSize.JISB6:
                    return TwSS.JISB6;
                case PaperSize.C4:
                    return TwSS.C4;
                case PaperSize.C5:
                    return TwSS.C5;
                case PaperSize.C6:
                    return TwSS.C6;
                case PaperSize.BusinessCard:
                    return TwSS.BusinessCard;
                default:
                    // Any unmapped size falls back to US Letter.
                    return TwSS.USLetter;
            }
        }

        private TwOR OrientationToTwOR(PageOrientation orientation)
        {
            switch (orientation)
            {
                case PageOrientation.Portrait:
                    return TwOR.Rot0;
                case PageOrientation.Landscape:
                    // Landscape is a 270-degree rotation, and any other value means no rotation.
                    return TwOR.Rot270;
                default:
                    return TwOR.Rot0;
            }
        }

        private IList GetCapabilities()
        {
            Array capconst_list = Enum.GetValues(typeof(TwCapabilityConstant));
            List<object> curcap_list_list = new List<object>();
            foreach (TwCapabilityConstant capconst in capconst_list)
            {
                if ((_twain.IsCapSupported(capconst) & TwCapabilityFlag.Set) != 0)
                {
                    curcap_list_list.Add(_twain.GetCurrentCap(capconst));
                }
            }
            return curcap_list_list;
        }

        private List<string> SetCapabilities(params ScanCapability[] caps)
        {

            List<string> errorMessages = new List<string>();

            // Each capability is tried on its own, and a failure only adds a message without
            // stopping the rest.
            foreach (var cap in caps)
            {
                TwCapabilityConstant capability;
                // A name that is not a TwCapabilityConstant is reported as nonexistent;
                // Enum.TryParse also accepts numeric strings.
                if (Enum.TryParse(cap.Name, out capability))
                {
                    // Only capabilities whose support flags include Set are attempted.
                    if ((_twain.IsCapSupported(capability) & TwCapabilityFlag.Set) != 0)
                    {
                        try
                        {
                            _twain.SetCap(capability, cap.Value);
                        }
                        catch (Exception)
                        {
                            // A value the driver rejects is reported with both the capability name
                            // and the value's text.
                            errorMessages.Add(string.Format("Capability: {0} does not support value: {1}", cap.Name, cap.Value.ToString()));
                        }
                    }
                    else
                    {
                        errorMessages.Add("Setting this capability is not supported: " + cap.Name);
                    }
                }
                else
                {
                    errorMessages.Add("Capability does not exist: " + cap.Name);
                }
            }

            return errorMessages;
        }

        #endregion Twain capabilities
    }
}
