// Stands in for the paid Aspose.Cells library (not served): only the members that the XLS converter calls.
// Its licence refuses, so no converter gets past its licence check; the members past it do no work.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Aspose.Cells
{
    public class License : RefusingLicense
    {
    }

    public enum SaveFormat
    {
        Xlsx
    }

    public class Worksheet
    {
        public void Copy(Worksheet source) => throw new NotSupportedException();
    }

    public class WorksheetCollection : List<Worksheet>
    {
        public int Add() => throw new NotSupportedException();
    }

    public class Workbook : IDisposable
    {
        public Workbook() => throw new NotSupportedException();

        public Workbook(Stream stream) => throw new NotSupportedException();

        public WorksheetCollection Worksheets { get; }

        public void Save(Stream stream, SaveFormat saveFormat) => throw new NotSupportedException();

        public void Save(string fileName, SaveFormat saveFormat) => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }
}

namespace Aspose.Cells.Rendering
{
    public class ImageOrPrintOptions
    {
        public ImageFormat ImageFormat { get; set; }
        public int HorizontalResolution { get; set; }
        public int VerticalResolution { get; set; }
    }

    public class SheetRender
    {
        public SheetRender(Worksheet worksheet, ImageOrPrintOptions options) => throw new NotSupportedException();

        public int PageCount { get; }

        public Bitmap ToImage(int pageIndex) => throw new NotSupportedException();

        public Size GetPageSize(int pageIndex) => throw new NotSupportedException();
    }
}
