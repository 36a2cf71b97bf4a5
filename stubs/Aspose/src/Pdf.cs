// Stands in for the paid Aspose.Pdf library (not served): only the members that the PDF converter calls.
// Its licence refuses, so no converter gets past its licence check; the members past it do no work.
using System;
using System.Collections.Generic;
using System.IO;

namespace Aspose.Pdf
{
    public class License : RefusingLicense
    {
    }

    public enum ColorType
    {
        Rgb,
        Grayscale,
        BlackAndWhite
    }

    public class DocumentInfo
    {
        public string Author { get; set; }
        public string Creator { get; set; }
        public string Keywords { get; set; }
        public string Producer { get; set; }
        public string Subject { get; set; }
        public string Title { get; set; }
    }

    public class MarginInfo
    {
        public double Top { get; set; }
        public double Bottom { get; set; }
        public double Left { get; set; }
        public double Right { get; set; }
    }

    public class PageInfo
    {
        public double Width { get; set; }
        public double Height { get; set; }
        public MarginInfo Margin { get; } = new MarginInfo();
    }

    public class Image
    {
        public bool IsBlackWhite { get; set; }
        public Stream ImageStream { get; set; }
    }

    public class Page
    {
        public PageInfo PageInfo { get; } = new PageInfo();
        public List<Image> Paragraphs { get; } = new List<Image>();
        public ColorType ColorType { get; }
        public int Number { get; }
    }

    public class PageCollection
    {
        public int Count { get; }

        public Page this[int number] => throw new NotSupportedException();

        public void Add(PageCollection pages) => throw new NotSupportedException();

        public void Add(Page page) => throw new NotSupportedException();

        public Page Insert(int number) => throw new NotSupportedException();

        public void Insert(int number, Page page) => throw new NotSupportedException();

        public void Delete(int number) => throw new NotSupportedException();

        public void Delete(int[] numbers) => throw new NotSupportedException();

        public void Accept(Text.TextFragmentAbsorber absorber) => throw new NotSupportedException();
    }

    public class Document : IDisposable
    {
        public Document() => throw new NotSupportedException();

        public Document(Stream stream) => throw new NotSupportedException();

        public Document(Stream stream, string password) => throw new NotSupportedException();

        public PageCollection Pages { get; }

        public DocumentInfo Info { get; }

        public void Save(Stream stream) => throw new NotSupportedException();

        public void Save(string fileName) => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }
}

namespace Aspose.Pdf.Text
{
    public class TextSearchOptions
    {
        public TextSearchOptions(bool isRegularExpressionUsed)
        {
        }
    }

    public class TextExtractionOptions
    {
        public enum TextFormattingMode
        {
            Raw
        }

        public TextFormattingMode FormattingMode { get; set; }
    }

    public class TextFragment
    {
        public Page Page { get; }
    }

    public class TextFragmentAbsorber
    {
        public TextFragmentAbsorber(string phrase)
        {
        }

        public TextSearchOptions TextSearchOptions { get; set; }
        public TextExtractionOptions ExtractionOptions { get; } = new TextExtractionOptions();
        public List<TextFragment> TextFragments { get; } = new List<TextFragment>();
    }
}

namespace Aspose.Pdf.Devices
{
    public enum CompressionType
    {
        LZW,
        CCITT4,
        CCITT3,
        RLE,
        None
    }

    public enum ColorDepth
    {
        Default,
        Format8bpp,
        Format1bpp
    }

    public class Resolution
    {
        public Resolution(int value)
        {
        }
    }

    public class Margins
    {
        public Margins(int left, int right, int top, int bottom)
        {
        }
    }

    public class TiffSettings
    {
        public TiffSettings(CompressionType compression, ColorDepth depth, Margins margins)
        {
        }
    }

    public abstract class Device
    {
        public void Process(Page page, Stream output) => throw new NotSupportedException();
    }

    public class PngDevice : Device
    {
        public PngDevice(Resolution resolution)
        {
        }
    }

    public class JpegDevice : Device
    {
        public JpegDevice(Resolution resolution)
        {
        }
    }

    public class BmpDevice : Device
    {
        public BmpDevice(Resolution resolution)
        {
        }
    }

    public class TiffDevice : Device
    {
        public TiffDevice(Resolution resolution)
        {
        }

        public TiffDevice(Resolution resolution, TiffSettings settings)
        {
        }
    }
}
