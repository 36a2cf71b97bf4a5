// Stands in for the paid Aspose.Words library (not served): only the members that the DOC converter calls.
// Its licence refuses, so no converter gets past its licence check; the members past it do no work.
using System;
using System.Drawing;
using System.IO;

namespace Aspose.Words
{
    public class License : RefusingLicense
    {
    }

    public enum SaveFormat
    {
        Docx
    }

    public class PageInfo
    {
        public Size GetSizeInPixels(float scale, float dpi) => throw new NotSupportedException();
    }

    public class Document
    {
        public Document(Stream stream) => throw new NotSupportedException();

        public int PageCount { get; }

        public PageInfo GetPageInfo(int pageIndex) => throw new NotSupportedException();

        public void RenderToSize(int pageIndex, Graphics graphics, float x, float y, float width, float height) => throw new NotSupportedException();

        public void Save(Stream stream, SaveFormat saveFormat) => throw new NotSupportedException();

        public void Save(string fileName, SaveFormat saveFormat) => throw new NotSupportedException();
    }
}
