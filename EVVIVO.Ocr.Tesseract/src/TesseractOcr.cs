/*
 * Runs Tesseract OCR with the English model from a tessdata folder beside the executing assembly,
 * returning trimmed text and mean confidence as a word-level OcrContainer. Each call creates and
 * disposes its own engine, so calls share no state. The path overload deskews the loaded image
 * first, while the Image overload first converts unsupported pixel formats.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using EVVIVO.Pas.Ocr.Contracts;
using Tesseract;

namespace EVVIVO.Ocr.Tesseract
{
	public class TesseractOcr : IOcrProvider, IDisposable
	{
		public OcrContainer Ocr(string imageUrl)
		{
			using (var engine = new TesseractEngine(System.IO.Path.Combine(System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).FullName, "tessdata"), "eng", EngineMode.Default))
			using (var img = Pix.LoadFromFile(imageUrl))
			{
				// Deskew yields a new Pix, which is recognised instead of the loaded one and
				// disposed with the result.
				using (var deskewedImage = img.Deskew())
				using (var result = engine.Process(deskewedImage))
				{
					var confidence = result.GetMeanConfidence();
					var text = result.GetText().Trim();	//trim newline, space
					 
					return new OcrContainer(text, confidence, OcrContainer.IteratorLevel.Word);
				}
			}
		}

		public OcrContainer Ocr(Image image)
		{
			using (var engine = new TesseractEngine(System.IO.Path.Combine(System.IO.Directory.GetParent(System.Reflection.Assembly.GetExecutingAssembly().Location).FullName, "tessdata"), "eng", EngineMode.Default))
			{
				validatePixelFormat(ref image);

				using (var result = engine.Process((Bitmap)image))
				{
					var confidence = result.GetMeanConfidence();
					var text = result.GetText().Trim();	//trim newline, space
					 
					return new OcrContainer(text, confidence, OcrContainer.IteratorLevel.Word);
				}
			}
		}

		/// <summary>
		/// Images already in 32bpp ARGB, 24bpp RGB, 8bpp or 1bpp indexed pass unchanged; others are
		/// replaced through the ref parameter by an 8bpp indexed copy.
		/// </summary>
		private void validatePixelFormat(ref Image image)
		{
			if (image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format32bppArgb &&
				image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format24bppRgb &&
				image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format8bppIndexed &&
				image.PixelFormat != System.Drawing.Imaging.PixelFormat.Format1bppIndexed)
			{
				// The temporary Bitmap can be disposed because Clone returns a separate bitmap.
				using (var img = new Bitmap(image))
					image = img.Clone(new Rectangle(0, 0, img.Width, img.Height), System.Drawing.Imaging.PixelFormat.Format8bppIndexed);
			}
		}

		/// <summary>
		/// There is nothing to release, since each engine lives only within one Ocr call.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
