// Stands in for the paid Aspose.Slides library (not served): only the members that the PPT converter calls.
// Its licence refuses, so no converter gets past its licence check; the members past it do no work.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Aspose.Slides
{
    public class License : RefusingLicense
    {
    }

    public class Slide
    {
        public Bitmap GetThumbnail(Size imageSize) => throw new NotSupportedException();
    }

    public class SlideSize
    {
        public SizeF Size { get; }
    }

    public class Presentation : IDisposable
    {
        public Presentation(Stream stream) => throw new NotSupportedException();

        public List<Slide> Slides { get; }

        public SlideSize SlideSize { get; }

        public void Save(Stream stream, Export.SaveFormat saveFormat) => throw new NotSupportedException();

        public void Save(string fileName, Export.SaveFormat saveFormat) => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }
}

namespace Aspose.Slides.Export
{
    public enum SaveFormat
    {
        Pptx
    }
}
