using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;

namespace EVVIVO.Ocr.TesseractV4
{
    using EVVIVO.Pas.Ocr.Contracts;
    using Tesseract;

    /// <summary>
    /// Provider class for tesseract implementation. Works as a wrapper around tesseract functionality for the IOC, with added usability
    /// improvements as we wish to control certain portions of it ourselves.
    /// </summary>
	public class TesseractOcrV4 : IOcrProvider, IDisposable
    {
        private TesseractEngine engine;

        /// <summary>
        /// Default constructor for the Tesseract Engine. This always throws an exception if you give it a wrong path, so we just allow it
        /// to stay in place and pull it to the executing assembly's probing paths.
        /// </summary>
        public TesseractOcrV4()
        {
            engine = new TesseractEngine(
                Path.Combine(Directory.GetParent(Assembly.GetExecutingAssembly().Location).FullName, "tessdata"),
                "eng",
                EngineMode.LstmOnly
            );
        }

        public OcrContainer Ocr(string imageUrl)
        {
            using(var img = Pix.LoadFromFile(imageUrl))
            {
                using(var deskewImage = img.Deskew())
                using(var page = engine.Process(deskewImage))
                {
                    return new OcrContainer(
                        page.GetText().Trim(), 
                        page.GetMeanConfidence(), 
                        OcrContainer.IteratorLevel.Word);
                }
            }
        }

        public OcrContainer Ocr(Image image)
        {
            validatePixelFormat(ref image);
            
                using(var page = engine.Process((Bitmap)image))
                {
                    return new OcrContainer(
                        page.GetText().Trim(), 
                        page.GetMeanConfidence(), 
                        OcrContainer.IteratorLevel.Word);
                }

        }

        /// <summary>
        /// Gets the tesesract engine version.
        /// </summary>
        /// 
        /// <example>"4.0.0.2"</example>
        public string GetVersion()
        {
            return this.engine.Version;
        }
	
        /// <summary>
        /// This is basically to check if we pragmatically create a bitmap where it will not OCR it
        /// because the PixelFormat was Format16bppgrayscale then it will convert it to a supported PixelFormat
        /// and therefore be able to OCR the image.
        /// </summary>
        private void validatePixelFormat(ref Image image)
        {
            if(image.PixelFormat != PixelFormat.Format32bppArgb &&
               image.PixelFormat != PixelFormat.Format24bppRgb &&
               image.PixelFormat != PixelFormat.Format8bppIndexed &&
               image.PixelFormat != PixelFormat.Format1bppIndexed)
            {
                using(var copy = new Bitmap(image))
                    image = copy.Clone(new Rectangle(0, 0, copy.Width, copy.Height), PixelFormat.Format8bppIndexed); // Clone and convert to supported format
            }
        }
        #region -- IDisposable Implementation --	

        public void Dispose()
        {
            this.engine.Dispose();
        }
	
        #endregion      
    }
}
