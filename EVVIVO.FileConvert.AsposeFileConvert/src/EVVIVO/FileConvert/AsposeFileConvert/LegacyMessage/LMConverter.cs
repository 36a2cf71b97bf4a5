/*
 * Wraps an email loaded as an Aspose.Email MailMessage and presents it as a pageable document. The
 * constructor applies the license, loads the message, renders it to MHTML in memory and passes
 * that to a DOCConverter. Page counts, page metadata and page images all come from that rendering,
 * while attachments are read from the loaded message itself. The caller's input stream sits in an
 * LMFileContainer with the extracted metadata. Dispose releases only what the converter created;
 * the input stream is released through CloseStream or DisposeStream.
 */
namespace EVVIVO.FileConvert.AsposeFileConvert.LegacyMessage
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using global::AsposeFileConvert.LegacyMessage;
    using Aspose.Email;
    using global::Contracts.CommonContracts;
    using global::Contracts.MSGConvert;
    using global::Contracts.ImageContracts;
    using EVVIVO.FileConvert.AsposeFileConvert.DOC;
    using EVVIVO.FileConvert.Contracts;

    /// <summary>
    /// Used for MSG Files.
    /// </summary>
    public class LMConverter : IMSGConverter
    {
        private const int DEFAULT_RESOLUTION = 96;
        private const float SCALE = 1.0f;
        private static Aspose.Email.License _license;

        /// <summary>
        /// Only MSG input is declared here, and the SupportedInputFileTypes setter can replace this
        /// map for an instance.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedInputFileTypes = new Dictionary<FileType, IEnumerable<SupportedFeatures>>
        {
            { FileType.Msg, new List<SupportedFeatures> { SupportedFeatures.Conversion } }
        };

        /// <summary>
        /// ExtractPageAsImage accepts these image formats when the caller names an output type.
        /// </summary>
        private IDictionary<FileType, IEnumerable<SupportedFeatures>> _supportedOutputFileTypes = new Dictionary<FileType, IEnumerable<SupportedFeatures>>
        {
            { FileType.Gif, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Bmp, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Jpeg, new List<SupportedFeatures> { SupportedFeatures.Conversion } }
        };

        private MailMessage _message;
        private DOCConverter _messageBody;
        private MemoryStream _messageBodyStream;

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes
        {
            get => _supportedInputFileTypes;
            set => _supportedInputFileTypes = value;
        }

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes
        {
            get => _supportedOutputFileTypes;
            set => _supportedOutputFileTypes = value;
        }

        public bool AutoDisposesStream => false;

        public IFileContainer FileContainer { get; set; }

        /// <summary>
        /// The license is created on first access and then shared by all LMConverter instances
        /// through the static field.
        /// </summary>
        public static License License
        {
            get
            {
                if (_license == null)
                {
                    _license = new Aspose.Email.License();
                }

                return _license;
            }
        }

        public LMConverter(Stream msgStream)
        {
            // There are up to five attempts. A NullReferenceException from SetLicense costs one
            // attempt, a one-second pause and a warning in the event log, and any other exception
            // leaves the constructor. After the fifth failure the loop ends and loading goes on.
            int retryAttempt = 5;
            do
            {
                try
                {
                    License.SetLicense(new MemoryStream(global::AsposeFileConvert.Resources.Aspose_Total));
                    break;
                }
                catch (NullReferenceException ex)
                {
                    retryAttempt--;
                    Thread.Sleep(1000);
                    EventLog.WriteEntry("CS5", ex.ToString(), EventLogEntryType.Warning);
                }
            }
            while (retryAttempt > 0);

            // A null stream gives an empty message, so the steps below still have a body to
            // render.
            _message = msgStream != null ? Aspose.Email.MailMessage.Load(msgStream) : new Aspose.Email.MailMessage();
            _messageBodyStream = new MemoryStream();
            // The message is rendered to MHTML so the DOCConverter can paginate it, and every page
            // operation below works on this rendering rather than on the raw message.
            _message.Save(_messageBodyStream, SaveOptions.DefaultMhtml);
            _messageBody = new DOCConverter(_messageBodyStream, FileType.Mhtml);
         

            // The caller's stream reference is stored as is. Metadata extraction receives null as
            // its file stream when the input is not a FileStream.
            FileContainer = new LMFileContainer(
                msgStream,
                LMUtility.GetMSGMetada(_message, msgStream as FileStream));
        }

        public IPageMetadata GetPageMetadata(int index)
        {
            if (_messageBody == null)
            {
                return default(IPageMetadata);
            }

            return (this._messageBody).GetPageMetadata(index);
        }

        public int GetPageCount()
        {
            if (_messageBody == null)
            {
                return 0;
            }

            return this._messageBody.GetPageCount();
        }

        /// <summary>
        /// With no container this returns an empty metadata object. With one, the as cast yields
        /// null when the stored metadata is another IMSGFileMetadata type.
        /// </summary>
        public IMSGFileMetadata GetMSGMetada()
        {
            if (FileContainer == null)
            {
                return new LMFileMetadata();
            }

            return FileContainer.FileMetadata as LMFileMetadata;
        }

        public void SaveTo(Stream output)
        {
            _message.Save(output);
        }

        public void SaveTo(string fileName)
        {
            _message.Save(fileName);
        }

        /// <summary>
        /// AutoDisposesStream is false, so the condition always holds and this closes the input
        /// stream held by FileContainer.
        /// </summary>
        public void CloseStream(bool overrideAutoDispose = false)
        {
            if (!AutoDisposesStream || overrideAutoDispose)
            {
                FileContainer.ContainerStream?.Close();
            }
        }

        public void DisposeStream(bool overrideAutoDispose = false)
        {
            if (!AutoDisposesStream || overrideAutoDispose)
            {
                FileContainer.ContainerStream?.Dispose();
            }
        }

        /// <summary>
        /// The input stream in FileContainer stays open here and is released only by CloseStream or
        /// DisposeStream.
        /// </summary>
        public void Dispose()
        {
            if (_messageBodyStream != null)
            {
                _messageBodyStream.Close();
                _messageBodyStream.Dispose();
            }

            if (_messageBody != null)
            {
                _messageBody.CloseStream();
                _messageBody.DisposeStream();
                _messageBody.Dispose();
            }

            if (_message != null)
            {
                _message.Dispose();
            }
        }

        public void InsertPage(Stream page, FileType streamFileType, int? insertIndex)
        {
            throw new NotSupportedException();
        }

        public void ExtractPage(Stream output, int index, double? width, double? height, double? zoomFactor = null, FileType? outputFileType = null)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks run in this order: missing body, then index range, then output type. For a
        /// three-page body, index 3 throws ArgumentOutOfRangeException. A null output type skips
        /// the format check and goes to the DOCConverter unchanged.
        /// </summary>
        public void ExtractPageAsImage(Stream output, int index, double? width = null, double? height = null, double? zoomFactor = null, FileType? outputFileType = null, IImageConvertOptions convertOptions = null)
        {
            if (_messageBody == null)
            {
                throw new NotSupportedException("Message body does not exist.");
            }

            if (index < 0 || index >= _messageBody.GetPageCount())
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if (outputFileType.HasValue)
            {
                if (!global::FileConvert.Common.Utility.IsSupportedExtractFileType(_supportedOutputFileTypes, outputFileType.Value))
                {
                    throw new NotSupportedException($"ExtractPageAsImage is not supported for file type of {outputFileType}");
                }
            }

            this._messageBody.ExtractPageAsImage(output, index, width, height, zoomFactor, outputFileType, convertOptions);
        }

        public int GetEmbeddedContentCount()
        {
            return LMUtility.GetAttachmentCount(_message);
        }

        /// <summary>
        /// An index at or past the attachment count yields an empty string instead of an exception.
        /// </summary>
        public string GetEmbeddedContentName(int index)
        {
            string attachmentName = "";
            if (_message != null && _message.Attachments != null && index < _message.Attachments.Count)
            {
                attachmentName = _message.Attachments[index].Name;
            }

            return attachmentName;
        }

        /// <summary>
        /// An out-of-range index writes nothing to output.
        /// </summary>
        public void GetEmbeddedContent(Stream output, int index)
        {
            if (_message != null && _message.Attachments != null && index < _message.Attachments.Count)
            {
                _message.Attachments[index].Save(output);
            }
        }

        /// <summary>
        /// Builds a copy without attachments on disk. The input bytes, or the saved message when
        /// there is no input stream, go to a temp file with a unique name, which is reloaded,
        /// stripped and saved back. The caller owns the returned read-write stream, and this method
        /// does not delete the file.
        /// </summary>
        public FileStream GetMSGWithoutEmbeddedContent()
        {
            var tempFilePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".msg");

            using (FileStream fileStream = Capture.Core.Utility.FileSystem.OpenFileStreamRetry(tempFilePath, FileMode.Create, FileAccess.Write))
            {
                if (this.FileContainer.ContainerStream == null)
                {
                    _message.Save(fileStream);
                }
                else
                {
                    // The input is rewound because loading may have left its position at the end,
                    // which would copy nothing.
                    this.FileContainer.ContainerStream.Position = 0;
                    this.FileContainer.ContainerStream.CopyTo(fileStream);
                }
            }

            var reader = Aspose.Email.MailMessage.Load(tempFilePath);

            // Indexes are removed from the last one down so that each removal does not shift the
            // ones still to visit. The count comes from _message, so three attachments remove
            // indexes 2, 1 and 0.
            for (int i = _message.Attachments.Count - 1; i >= 0; i--)
            {
                reader.Attachments.RemoveAt(i);
            }

            reader.Save(tempFilePath);
            reader.Dispose();

            // The file is reopened after the save so the returned stream reads the stripped
            // version.
            return Capture.Core.Utility.FileSystem.OpenFileStreamRetry(tempFilePath, FileMode.Open, FileAccess.ReadWrite);
        }

        private bool IsSupportedExtractFileType(FileType outputFileType)
        {
            return _supportedOutputFileTypes.ContainsKey(outputFileType) && _supportedOutputFileTypes[outputFileType].Contains(SupportedFeatures.Conversion);
        }
    }
}
