using System;
using System.Drawing;
using System.IO;

namespace EVVIVO.ImageProcessing.Barcode
{
	/// <summary>
	/// Maps a named page region onto a FieldRectangle in image pixel units. Both public image entry
	/// points first reject any extension other than .tif or .tiff, case-insensitively. They then
	/// read the image size with System.Drawing and pass it to GetFieldRectangle. That method can
	/// also be called directly with a known page size.
	/// </summary>
	[Serializable]
	public enum BarcodeLocationType { FullPage, TopHalf, BottomHalf, LeftSide, RightSide, Custom};

	public static class Utility
	{
		public static FieldRectangle GetRectangleFromImage(BarcodeLocationType locationType, string filePath)
		{
			VerifyFileExtension(Path.GetExtension(filePath));

			// The file is opened read-only and closed when the size has been read.
			using (FileStream fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read))
			{
				var imageSize = GetImageSizeFromStream(fileStream);

				return GetFieldRectangle(locationType, imageSize.Height, imageSize.Width);
			}
		}

		/// <summary>
		/// The caller owns fileStream. It is read here but not closed. Its extension is checked by
		/// the separate string, not by the stream.
		/// </summary>
		public static FieldRectangle GetRectangleFromImageByStream(BarcodeLocationType locationType, FileStream fileStream, string fileExtension)
		{
			VerifyFileExtension(fileExtension);

			var imageSize = GetImageSizeFromStream(fileStream);

			return GetFieldRectangle(locationType, imageSize.Height, imageSize.Width);
		}

		private static void VerifyFileExtension(string fileExtension)
		{
			if (!string.Equals(fileExtension, ".tiff", StringComparison.OrdinalIgnoreCase) && !string.Equals(fileExtension, ".tif", StringComparison.OrdinalIgnoreCase))
			{
				throw new NotSupportedException("Must be image/tiff");
			}
		}

		private static Size GetImageSizeFromStream(FileStream fileStream)
		{
			// Arguments are embedded colour management on and image-data validation off. Only the
			// size is kept before the image is disposed.
			using (Image image = Image.FromStream(fileStream, true, false))
			{
				return image.Size;
			}
		}

		/// <summary>
		/// Example: page height 1000 and width 800 with BottomHalf gives Top 500, Left 0, Width 800
		/// and Height 500. Odd sizes give fractional halves, because the maths is in doubles.
		/// </summary>
		public static FieldRectangle GetFieldRectangle(BarcodeLocationType locationType, double pageHeight, double pageWidth)
		{
			var fieldRect = new FieldRectangle();

			switch (locationType)
			{
				case BarcodeLocationType.FullPage:
					fieldRect.Width = pageWidth;
					fieldRect.Height = pageHeight;
					fieldRect.Top = 0;
					fieldRect.Left = 0;
					break;
				case BarcodeLocationType.TopHalf:
					fieldRect.Width = pageWidth;
					fieldRect.Height = pageHeight / 2;
					fieldRect.Top = 0;
					fieldRect.Left = 0;
					break;
				case BarcodeLocationType.BottomHalf:
					fieldRect.Width = pageWidth;
					fieldRect.Height = pageHeight / 2;
					fieldRect.Top = (pageHeight / 2);
					fieldRect.Left = 0;
					break;
				case BarcodeLocationType.LeftSide:
					fieldRect.Width = pageWidth / 2;
					fieldRect.Height = pageHeight;
					fieldRect.Top = 0;
					fieldRect.Left = 0;
					break;
				case BarcodeLocationType.RightSide:
					fieldRect.Width = pageWidth / 2;
					fieldRect.Height = pageHeight;
					fieldRect.Top = 0;
					fieldRect.Left = (pageWidth / 2);
					break;
				// Custom and any value not listed fall back to the full page, so a Custom region
				// must be set elsewhere.
				default:
				case BarcodeLocationType.Custom:
					fieldRect.Width = pageWidth;
					fieldRect.Height = pageHeight;
					fieldRect.Top = 0;
					fieldRect.Left = 0;
					break;
			}

			return fieldRect;
		}
	}
}
