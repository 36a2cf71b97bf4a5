using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Contracts.ImageContracts;
using EVVIVO.FileConvert.Contracts;
using EVVIVO.FileConvert.LibtiffFileConvert;
using FileConvert.Common;

namespace EVVIVO.FileConvert.GDIFileConvert
{
    /// <summary>
    /// GDIFileConverter extracts the pages (frames) of a BMP, PNG, GIF or JPEG image through System.Drawing.
    /// A page is written as the requested type, else as the default output type given to the constructor.
    /// </summary>
    public class GDIFileConverter : IFileConverter
    {
        private readonly FileType _defaultOutputFileType;
        private Bitmap _image;

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedInputFileTypes { get; } = new Dictionary<FileType, IEnumerable<SupportedFeatures>>
        {
            { FileType.Bmp, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Png, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Gif, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Jpeg, new List<SupportedFeatures> { SupportedFeatures.Conversion } }
        };

        public IDictionary<FileType, IEnumerable<SupportedFeatures>> SupportedOutputFileTypes { get; } = new Dictionary<FileType, IEnumerable<SupportedFeatures>>
        {
            { FileType.Bmp, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Png, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Gif, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Jpeg, new List<SupportedFeatures> { SupportedFeatures.Conversion } },
            { FileType.Tiff, new List<SupportedFeatures> { SupportedFeatures.Conversion } }
        };

        public bool AutoDisposesStream
        {
            get
            {
                return false;
            }
        }

        public IFileContainer FileContainer { get; set; }

        public GDIFileConverter(Stream stream, FileType inputFileType, FileType defaultOutputFileType)
        {
            this.FileContainer = new LibtiffFileContainer(stream, inputFileType);
            this._image = (Bitmap)Image.FromStream(stream);
            this._defaultOutputFileType = defaultOutputFileType;
        }

        public int GetPageCount()
        {
            return this._image.GetFrameCount(new FrameDimension(this._image.FrameDimensionsList[0]));
        }

        public IPageMetadata GetPageMetadata(int index)
        {
            this.SelectPage(index);
            return new LibtiffPageMetadata
            {
                PixelWidth = this._image.Width,
                PixelHeight = this._image.Height
            };
        }

        public void ExtractPageAsImage(Stream output, int index, double? width = null, double? height = null, double? zoomFactor = null,
            FileType? outputFileType = null, IImageConvertOptions convertOptions = null)
        {
            if (outputFileType.HasValue && !Utility.IsSupportedExtractFileType(this.SupportedOutputFileTypes, outputFileType.Value))
            {
                throw new NotSupportedException(String.Format("ExtractPageAsImage is not supported for file type of {0}", outputFileType));
            }

            this.SelectPage(index);
            var size = Utility.GetScaledDimensions(this._image.Size, (int)this._image.HorizontalResolution, width, height, zoomFactor);
            Utility.TransformAndSaveImage(this._image, output, size.Width, size.Height, outputFileType ?? this._defaultOutputFileType, convertOptions);
            output.Position = 0;
        }

        private void SelectPage(int index)
        {
            if (index < 0 || index >= this.GetPageCount())
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }

            this._image.SelectActiveFrame(new FrameDimension(this._image.FrameDimensionsList[0]), index);
        }

        public void SaveTo(Stream output)
        {
            throw new NotSupportedException();
        }

        public void SaveTo(string fileName)
        {
            throw new NotSupportedException();
        }

        public void CloseStream(bool overrideAutoDispose = false)
        {
            if (!this.AutoDisposesStream || overrideAutoDispose)
            {
                this.FileContainer.ContainerStream.Close();
            }
        }

        public void DisposeStream(bool overrideAutoDispose = false)
        {
            if (!this.AutoDisposesStream || overrideAutoDispose)
            {
                this.FileContainer.ContainerStream.Dispose();
            }
        }

        public void Dispose()
        {
            if (this._image != null)
            {
                this._image.Dispose();
                this._image = null;
            }
        }
    }
}
