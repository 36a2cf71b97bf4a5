/*
 * Serializable rectangle with double-precision Top, Left, Width and Height, produced by
 * Utility.GetFieldRectangle.
 */
using System;

namespace EVVIVO.ImageProcessing.Barcode
{
	[Serializable]
	public class FieldRectangle
	{
		public FieldRectangle()
		{
			Height = 0;
			Width = 0;
			Top = 0;
			Left = 0;
		}

		/// <summary>
		/// Argument order is height, width, top, left, so callers must not pass them as x, y,
		/// width, height.
		/// </summary>
		public FieldRectangle(double height, double width, double top, double left)
		{
			Height = height;
			Width = width;
			Top = top;
			Left = left;
		}

		public double Height { get; set; }
		public double Width { get; set; }
		public double Top { get; set; }
		public double Left { get; set; }
	}
}
