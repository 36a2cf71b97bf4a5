using System;
using System.Drawing;

namespace Drarivan.ImagXpressSdk
{
	/// <summary>
	/// PrintImageEventArgs provides the information passed from any element of ImagXpress when
	/// it sends a PrintImage event.
	/// </summary>
	/// <remarks>
	/// Use Graphics to draw something on the page to print.
    /// <para></para>
    /// Please see Advanced Printing (Drarivan.Net Edition) topic for more information.
	/// </remarks>
	/// <seealso cref="ImageXView"/>
	/// <seealso cref="PrintImageEventHandler"/>
	/// <seealso cref="M:ImageXView.Print(ImageXPrintAdvOptions,Graphics)"/>
	/// <seealso cref="M:ImageX.Print(ImageXPrintAdvOptions,Graphics)"/>
	public class PrintImageEventArgs : EventArgs
	{
		Graphics _graphics;
		PrintType _printType;
		Rectangle _printRectangle = new Rectangle(0, 0, 0, 0);
		GraphicsUnit _graphicsUnit = GraphicsUnit.Pixel;
		Rectangle _imageRectangle = new Rectangle(0, 0, 0, 0);

		/// <summary>
		/// Initializes a new instance of the PrintImageEventArgs class.
		/// </summary>
		public PrintImageEventArgs()
            : base()
		{}

		/// <summary>
		/// Initializes a new instance of the PrintImageEventArgs class.
		/// </summary>
		internal PrintImageEventArgs(Graphics g, Rectangle printRectangle, GraphicsUnit graphicsUnit, Rectangle imageRectangle, PrintType printType)
		{
			_graphics = g;
			_printRectangle = printRectangle;
			_graphicsUnit = graphicsUnit;
			_imageRectangle = imageRectangle;
			_printType = printType;
		}

		/// <summary>
		/// Gets the Graphics object used to print the image
		/// </summary>
		public Graphics Graphics
		{
			get { return _graphics; }
		}

		/// <summary>
		/// Gets the Printing rectangle as specified by the user
		/// </summary>
		public Rectangle PrintRectangle
		{
			get { return _printRectangle; }
		}

		/// <summary>
		/// Gets the Graphics Unit type that the graphics object supplies
		/// </summary>
		public GraphicsUnit GraphicsUnit
		{
			get { return _graphicsUnit; }
		}

		/// <summary>
		/// Gets the image rectangle that will be printed
		/// </summary>
		public Rectangle ImageRectangle
		{
			get { return _imageRectangle; }
		}

		/// <summary>
		/// Gets the PrintType of what will be printed.
		/// </summary>
		public PrintType PrintType
		{
			get { return _printType; }
		}
	}
}
