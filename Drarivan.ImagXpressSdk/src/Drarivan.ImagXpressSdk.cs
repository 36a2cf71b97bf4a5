namespace Drarivan.ImagXpressSdk
{
	using System;
	using System.Text;
	using System.Drawing;
	using System.Globalization;
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.ComponentModel.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Resources;
	using System.Windows.Forms;
	using System.Security.Permissions;
	using System.Runtime.InteropServices;

	public class LookupTable
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public LookupTable()
		{
			InitializeData();
		}

		/// <summary>
		/// Construct a lookup table attached to a view.
		/// </summary>
		/// <param name="viewPointer">The view the lookup table is attached to</param>
		/// <param name="tableType">The type of lookup table</param>
		internal LookupTable(IntPtr viewPointer, LookupTableType tableType)
		{
			_viewPointer = viewPointer;
			_tableType = tableType;
			InitializeData();
		}

		/// <summary>
		/// Initialize the data in the local copy of lookup table data.
		/// </summary>
		private void InitializeData()
		{
			_data.enabled = false;
			_data.numberOfBits = 8;
			_data.firstValueMapped = 0;
		}
	

		internal LookupTableData Data
		{
			get
			{
				return(_data);
			}
		}

		/// <summary>
		/// Enables or disables the lookup table.
		/// </summary>
		public bool Enabled
		{
			get
			{
				return _data.enabled;
			}
			set
			{
				_data.enabled = value;
				Flush();
			}
		}


		/// <summary>
		/// Gets and sets the lookup table's NumberOfBits value. 
		/// </summary>
		public int NumberOfBits
		{
			get
			{
				return _data.numberOfBits;
			}
			set
			{
				if ((value == 8) || (value == 16))
				{
					_data.numberOfBits = value;
					Flush();
				}
				else
				{
					string msg = String.Format(CultureInfo.CurrentUICulture,
						"NumberOfBits: {0}, must be either 8 or 16.", value);
					ArgumentOutOfRangeException outOfRangeExp = new ArgumentOutOfRangeException(msg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, msg, outOfRangeExp);
				}
			}
		}


		/// <summary>
		/// The index of the first value mapped from the input lookup 
		/// table to the output lookup table. Index is zero-based.
		/// </summary>
		public int FirstValueMapped
		{
			get
			{
				return _data.firstValueMapped;
			}
			set
			{
				_data.firstValueMapped = value;
				Flush();
			}
		}


		/// <summary>
		/// The lookup table for medical images. This property is a
		/// byte array.
		/// </summary>
		public byte[] Table
		{
			get
			{
				return _table;
			}
			set
			{
				_table = value;
				Flush();
			}
		}


		internal void Flush(IntPtr view, LookupTableType tableType)
		{
			if (_tableType != tableType)
			{
				_tableType = tableType;
			}
			Flush(view);
		}


		internal void Flush(IntPtr view)
		{
			if (_viewPointer != view)
			{
				_viewPointer = view;
			}
			Flush();
		}


		internal void Flush()
		{
			if (IsAttached && _table != null)
			{
				object tableBase = _table;
				int tableLength = _table.Length;
				if (_tableType == LookupTableType.ModalityType)
				{
					WorkerImports.PS_SetMEDModalityLUT(_viewPointer, ref tableBase, tableLength, _data.firstValueMapped, _data.numberOfBits);
					WorkerImports.PS_SetMEDModalityLUTEnabled(_viewPointer, _data.enabled);
					CheckError();
				}
				else if (_tableType == LookupTableType.ValuesOfInterestType)
				{
					WorkerImports.PS_SetMEDValuesOfInterestLUT(_viewPointer, ref tableBase, tableLength, _data.firstValueMapped, _data.numberOfBits);
					WorkerImports.PS_SetMEDValuesOfInterestLUTEnabled(_viewPointer, _data.enabled);
					CheckError();
				}
			}
		}


		/// <summary>
		/// Tests to see if the lookup table is attached to a view.
		/// </summary>
		internal bool IsAttached
		{
			get
			{
				return _viewPointer != IntPtr.Zero;
			}
		}


		/// <summary>
		/// Check for an error in the view associated with the lookup table.
		/// </summary>
		private void CheckError()
		{
			int ixError = 0;
			Result result = Result.Ok;

			if (IsAttached)
			{
				ixError = WorkerImports.PS_GetIXError(_viewPointer, false);
				if (ixError != 0)
				{
					if (ixError < 0)
					{
						ixError = -ixError;
					}
					result = (Result)ixError;
					ErrorHandler.HandleError(_viewPointer, result);
				}
			}
			else
			{
				ErrorHandler.HandleError(typeof(ImagXpress), Result.ErrorInternalFailure);
			}
			GC.KeepAlive(this);
		}


		internal LookupTableData _data;
		internal byte[] _table;
		IntPtr _viewPointer = IntPtr.Zero;
		LookupTableType _tableType;
	}


	public class Medical
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Medical()
		{
			InitializeData();
		}


		/// <summary>
		/// Construct a medical object attached to a view.
		/// </summary>
		/// <param name="viewPointer">The view the medical object is attached to</param>
		internal Medical(IntPtr viewPointer)
		{
			_viewPointer = viewPointer;
			InitializeData();
		}


		/// <summary>
		/// Initialize the data in the local copy of medical data.
		/// </summary>
		private void InitializeData()
		{
			_data.photometricInterpretation = MedicalPhotometricInterpretation.Monochrome1;
			_data.rescaleIntercept = (double)0.0;
			_data.rescaleSlope = (double)1.0;
			_data.windowCenter = (double)0.0;
			_data.windowWidth = (double)1.0;

			_modalityLookupTable = new LookupTable(_viewPointer, LookupTableType.ModalityType);
			_valuesOfInterestLookupTable = new LookupTable(_viewPointer, LookupTableType.ValuesOfInterestType);
		}


		/// <summary>
		/// Tests to see if the medical object is attached to a view.
		/// </summary>
		internal bool IsAttached
		{
			get
			{
				return _viewPointer != IntPtr.Zero;
			}
		}


		internal MedicalData Data
		{
			get
			{
				return _data;
			}
		}


		internal void Flush(IntPtr view)
		{
			if (_viewPointer != view)
			{
				_viewPointer = view;
			}

			Flush();
		}


		internal void Flush()
		{
			if (IsAttached)
			{
				//Do not retrieve values.  Assume values are set by property setter.
				WorkerImports.PS_SetMEDWindowWidth(_viewPointer, _data.windowWidth);
				CheckError();
				WorkerImports.PS_SetMEDWindowCenter(_viewPointer, _data.windowCenter);
				CheckError();
				WorkerImports.PS_SetMEDRescaleSlope(_viewPointer, _data.rescaleSlope);
				CheckError();
				WorkerImports.PS_SetMEDRescaleIntercept(_viewPointer, _data.rescaleIntercept);
				CheckError();
				WorkerImports.PS_SetMEDPhotometricInterpretation(_viewPointer, (short)_data.photometricInterpretation);
				CheckError();

				_modalityLookupTable.Flush(_viewPointer);
				_valuesOfInterestLookupTable.Flush(_viewPointer);
			}
		}


		/// <summary>
		/// Check for an error in the view associated with the medical object.
		/// </summary>
		private void CheckError()
		{
			int ixError = 0;
			Result result = Result.Ok;

			if (IsAttached)
			{
				ixError = WorkerImports.PS_GetIXError(_viewPointer, false);
				if (ixError != 0)
				{
					if (ixError < 0)
					{
						ixError = -ixError;
					}
					result = (Result)ixError;
					ErrorHandler.HandleError(_viewPointer, result);
				}
			}
			else
			{
				ErrorHandler.HandleError(typeof(ImagXpress), Result.ErrorInternalFailure);
			}
			GC.KeepAlive(this);
		}


		/// <summary>
		/// The lookup table for grayscale medical images.
		/// </summary>
		public LookupTable ModalityLookupTable
		{
			get
			{
				return _modalityLookupTable;
			}
			set
			{
				_modalityLookupTable = value;
				_modalityLookupTable.Flush(_viewPointer, LookupTableType.ModalityType);
			}
		}


		/// <summary>
		/// Gets or sets the photometric interpretation of the image.
		/// </summary>
		public MedicalPhotometricInterpretation PhotometricInterpretation
		{
			get
			{
				if (IsAttached)
				{
					_data.photometricInterpretation = (MedicalPhotometricInterpretation)WorkerImports.PS_GetMEDPhotometricInterpretation(_viewPointer);
					CheckError();
				}

				return _data.photometricInterpretation;
			}
			set
			{
				_data.photometricInterpretation = value;

				if (_viewPointer != IntPtr.Zero)
				{
					WorkerImports.PS_SetMEDPhotometricInterpretation(_viewPointer, (short)_data.photometricInterpretation);
					CheckError();
				}
			}
		}


		/// <summary>
		/// Gets or sets the rescale intercept value of the image.
		/// </summary>
		public double RescaleIntercept
		{
			get
			{
				if (IsAttached)
				{
					_data.rescaleIntercept = WorkerImports.PS_GetMEDRescaleIntercept(_viewPointer);
					CheckError();
				}

				return _data.rescaleIntercept;
			}
			set
			{
				_data.rescaleIntercept = value;

				if (IsAttached)
				{
					WorkerImports.PS_SetMEDRescaleIntercept(_viewPointer, _data.rescaleIntercept);
					CheckError();
				}
			}
		}


		/// <summary>
		/// Gets or sets the rescale slope value of the image.
		/// </summary>
		public double RescaleSlope
		{
			get
			{
				if (IsAttached)
				{
					_data.rescaleSlope = WorkerImports.PS_GetMEDRescaleSlope(_viewPointer);
					CheckError();
				}

				return _data.rescaleSlope;
			}
			set
			{
				_data.rescaleSlope = value;

				if (IsAttached)
				{
					WorkerImports.PS_SetMEDRescaleSlope(_viewPointer, _data.rescaleSlope);
					CheckError();
				}
			}
		}


		/// <summary>
		/// The lookup table for grayscale medical images.
		/// </summary>
		public LookupTable ValuesOfInterestLookupTable
		{
			get
			{
				return _valuesOfInterestLookupTable;
			}
			set
			{
				_valuesOfInterestLookupTable = value;
				_valuesOfInterestLookupTable.Flush(_viewPointer, LookupTableType.ValuesOfInterestType);
			}
		}


		/// <summary>
		/// Gets or sets the window center of the image. The
		/// window center determines the beginning of the 
		/// range of densities that occur in an image.
		/// </summary>
		public double WindowCenter
		{
			get
			{
				if (IsAttached)
				{
					_data.windowCenter = WorkerImports.PS_GetMEDWindowCenter(_viewPointer);
					CheckError();
				}

				return _data.windowCenter;
			}
			set
			{
				_data.windowCenter = value;

				if (IsAttached)
				{
					WorkerImports.PS_SetMEDWindowCenter(_viewPointer, _data.windowCenter);
					CheckError();
				}
			}
		}


		/// <summary>
		/// Gets or sets the window width of the image. 
		/// The window width determines the range of densities
		/// that occur in an image.
		/// </summary>
		public double WindowWidth
		{
			get
			{
				if (IsAttached)
				{
					_data.windowWidth = WorkerImports.PS_GetMEDWindowWidth(_viewPointer);
					CheckError();
				}

				return _data.windowWidth;
			}
			set
			{
				_data.windowWidth = value;

				if (IsAttached)
				{
					WorkerImports.PS_SetMEDWindowWidth(_viewPointer, _data.windowWidth);
					CheckError();
				}
			}
		}


		internal MedicalData _data;


		// Sets and gets a lookup table that maps input pixels into P-Values.
		internal LookupTable _modalityLookupTable;
		// Sets and gets a lookup table use to improve contrast.
		internal LookupTable _valuesOfInterestLookupTable;
		IntPtr _viewPointer = IntPtr.Zero;
	}

	public class LoadOptionsCameraRaw
	{
		//Constructor
		public LoadOptionsCameraRaw()
		{
			InitializeData();
		}

		// Initialize the data in the local copy of camera raw data.
		private void InitializeData()
		{
			_data.whiteBalanceMethod = 0;
			_data.redFactor = 0.0;
			_data.blueFactor = 0.0;
			_data.brightnessFactor = 0.0;
			_data.autoBrightnessAndContrast = true;
			_data.clipHighlightsToWhite = true;
			_data.convertTosRGB = true;
			_data.useFastInterpolationMethod = false;
			_data.gammaCorrection = 0.0;
			_data.useSecondaryPixels = false;
			_data.useHalfSizeImage = false;
			_data.removeRotation = true;
			_data.returnThumbnail = false;
		}

		internal LoadOptionsCameraRawData Data
		{
			get
			{
				return (_data);
			}
		}

		/// <summary>
		/// Gets and sets the setting for how to set white balance.
		/// </summary>
		public WhiteBalanceMethod WhiteBalanceMethod
		{
			get
			{
				return (WhiteBalanceMethod)_data.whiteBalanceMethod;
			}
			set
			{
				if ((int)value < 0 || (int)value > 2)
				{
					string msg = String.Format(CultureInfo.CurrentUICulture,
						"WhiteBalanceMethod: {0}. Legal values can range only from 0 to 2.", value);
					ArgumentOutOfRangeException outOfRangeExp = new ArgumentOutOfRangeException(msg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, msg, outOfRangeExp);
				}

				_data.whiteBalanceMethod = (int)value;
			}
		}

		/// <summary>
		/// Gets and sets an increase or decrease to the red pixel value by a percentage. 
		/// </summary>
		public double RedFactor
		{
			get
			{
				return _data.redFactor;
			}
			set
			{
				if (value != 0.0)
				{
					if (value < 0.01 || value > 100.0)
					{
						string msg = String.Format(CultureInfo.CurrentUICulture,
							"RedFactor: {0}. Legal values are 0.0 or range from 0.01 to 100.0.", value);
						ArgumentOutOfRangeException outOfRangeExp = new ArgumentOutOfRangeException(msg);
						ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, msg, outOfRangeExp);
					}
				}
				_data.redFactor = value;
			}
		}

		/// <summary>
		/// Gets and sets an increase or decrease to the blue pixel value by a percentage.
		/// </summary>
		public double BlueFactor
		{
			get
			{
				return _data.blueFactor;
			}
			set
			{
				if (value != 0.0)
				{
					if (value < 0.01 || value > 100.0)
					{
						string msg = String.Format(CultureInfo.CurrentUICulture,
							"BlueFactor: {0}. Legal values are 0.0 or range from 0.01 to 100.0.", value);
						ArgumentOutOfRangeException outOfRangeExp = new ArgumentOutOfRangeException(msg);
						ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, msg, outOfRangeExp);
					}
				}
				_data.blueFactor = value;
			}
		}

		/// <summary>
		/// Gets and sets an increase or decrease to the overall brightness by a percentage.
		/// </summary>
		public double BrightnessFactor
		{
			get
			{
				return _data.brightnessFactor;
			}
			set
			{
				if (value != 0.0)
				{
					if (value < 0.01 || value > 100.0)
					{
						string msg = String.Format(CultureInfo.CurrentUICulture,
							"BrightnessFactor: {0}. Legal values are 0.0 or range from 0.01 to 100.0.", value);
						ArgumentOutOfRangeException outOfRangeExp = new ArgumentOutOfRangeException(msg);
						ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, msg, outOfRangeExp);
					}
				}
				_data.brightnessFactor = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to optimize brightness and contrast for true color values.
		/// </summary>
		public bool AutoBrightnessAndContrast
		{
			get
			{
				return _data.autoBrightnessAndContrast;
			}
			set
			{
				_data.autoBrightnessAndContrast = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to clip highlights to white.
		/// </summary>
		public bool ClipHighlightsToWhite
		{
			get
			{
				return _data.clipHighlightsToWhite;
			}
			set
			{
				_data.clipHighlightsToWhite = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to convert the LibRaw-produced image's colorspace to sRGB colorspace
		/// </summary>
		public bool ConvertTosRGB
		{
			get
			{
				return _data.convertTosRGB;
			}
			set
			{
				_data.convertTosRGB = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to use the linear interpolation instead of AHD interpolation
		/// </summary>
		public bool UseFastInterpolationMethod
		{
			get
			{
				return _data.useFastInterpolationMethod;
			}
			set
			{
				_data.useFastInterpolationMethod = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to use an additional gamma correction to increase or decrease brightness.
		/// </summary>
		public double GammaCorrection
		{
			get
			{
				return _data.gammaCorrection;
			}
			set
			{
				if (value != 0.0)
				{
					if (value < 0.1 || value > 10.0)
					{
						string msg = String.Format(CultureInfo.CurrentUICulture,
							"GammaCorrection: {0}. Legal values are 0 or range from 0.1 to 10.0.", value);
						ArgumentOutOfRangeException outOfRangeExp = new ArgumentOutOfRangeException(msg);
						ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, msg, outOfRangeExp);
					}
				}
				_data.gammaCorrection = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to apply additional green pixel values if more than half of the color filter array are green
		/// </summary>
		public bool UseSecondaryPixels
		{
			get
			{
				return _data.useSecondaryPixels;
			}
			set
			{
				_data.useSecondaryPixels = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to output a half-sized image, resampled from the raw image
		/// </summary>
		public bool UseHalfSizeImage
		{
			get
			{
				return _data.useHalfSizeImage;
			}
			set
			{
				_data.useHalfSizeImage = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to perform the user_flips
		/// </summary>
		public bool RemoveRotation
		{
			get
			{
				return _data.removeRotation;
			}
			set
			{
				_data.removeRotation = value;
			}
		}

		/// <summary>
		/// Gets and sets whether or not to load the thumbnail from the raw image instead of the full image
		/// </summary>
		public bool ReturnThumbnail
		{
			get
			{
				return _data.returnThumbnail;
			}
			set
			{
				_data.returnThumbnail = value;
			}
		}

		internal LoadOptionsCameraRawData _data;
	}

	/// <summary>
	/// Event argument for status events.
	/// </summary>
	public class ImageStatusEventArgs : EventArgs
	{
		public ImageStatusEventArgs()
		{
			Initialize();
		}

		private void Initialize()
		{
			_image = null;
			_eventInfo.operation = Operation.None;
			_eventInfo.status = ImageStatus.Empty;
		}

		internal ImageStatusEventArgs(ImageX image, ImageStatusEventInfo eventInfo)
		{
			_image = image;
			_eventInfo = eventInfo;
		}

		/// <summary>
		/// Image generating event.
		/// </summary>
		public ImageX Image 
		{ 
			get { return _image; }
		}

		/// <summary>
		/// Operation generating event.
		/// </summary>
		public Operation Operation
		{
			get { return _eventInfo.operation; }
		}
		/// <summary>
		/// Image status for the event.
		/// </summary>
		public ImageStatus Status 
		{ 
			get { return _eventInfo.status; }
		}

		private ImageStatusEventInfo _eventInfo;
		private ImageX _image;
	}
}

/// <summary>
/// A Rect defines the coordinates of the upper-left and lower-right corners of a rectangle.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct Rect
{
	[System.Runtime.InteropServices.FieldOffset(0)]
	public int left;
	[System.Runtime.InteropServices.FieldOffset(4)]
	public int top;
	[System.Runtime.InteropServices.FieldOffset(8)]
	public int right;
	[System.Runtime.InteropServices.FieldOffset(12)]
	public int bottom;
}

/// <summary>
/// A RectF defines the coordinates of the upper-left and lower-right corners of a rectangle.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct RectF
{
	[System.Runtime.InteropServices.FieldOffset(0)]
	public float left;
	[System.Runtime.InteropServices.FieldOffset(4)]
	public float top;
	[System.Runtime.InteropServices.FieldOffset(8)]
	public float right;
	[System.Runtime.InteropServices.FieldOffset(12)]
	public float bottom;
}

/// <summary>
/// A SizeWin32 contains information specifying a 2-dimensional set of points.
/// </summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit)]
internal struct SizeWin32
{
	[System.Runtime.InteropServices.FieldOffset(0)]
	public int cx;
	[System.Runtime.InteropServices.FieldOffset(4)]
	public int cy;
}

namespace Drarivan.ImagXpressSdk
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// An AdjustType represents the coordinate measurement (units or a percent).
	/// </summary>
	public enum AdjustType
	{
		/// <summary>
		/// Percent.
		/// </summary>
		AsPercent,
		/// <summary>
		/// Units.
		/// </summary>
		InUnits,
	}

	/// <summary>
	/// Horizontal alignment.
	/// </summary>
	public enum AlignHorizontal
	{
		/// <summary>
		/// Align text to the left.
		/// </summary>
		Left,
		/// <summary>
		/// Align text to the center, both horizontally and vertically.
		/// </summary>
		Center,
		/// <summary>
		/// Align text to the right.
		/// </summary>
		Right
	}

	/// <summary>
	/// Vertical alignment.
	/// </summary>
	public enum AlignVertical
	{
		/// <summary>
		/// Align text to the top.
		/// </summary>
		Top,
		/// <summary>
		/// Align text to the center, both horizontally and vertically.
		/// </summary>
		Center,
		/// <summary>
		/// Align text to the bottom.
		/// </summary>
		Bottom
	}

	/// <summary>
	/// An AreaRegionOption is used to browse an image for defects.
	/// </summary>
	public enum AreaRegionOption
	{
		/// <summary>
		/// No area or region is found for defects.
		/// </summary>
		None,
		/// <summary>
		/// Browses the defined area for defects.
		/// </summary>
		Area,
		/// <summary>
		/// Browses the defined region for defects.
		/// </summary>
		Region
	}

	/// <summary>
	/// An AutoResizeType represents an automatic resize of the control.
	/// </summary>
	public enum AutoResizeType
	{
		/// <summary>
		/// Enables cropping of the image to the control's resize.
		/// </summary>
		CropImageToControl,
		/// <summary>
		/// Resizes the control to the image size.
		/// </summary>
		ResizeControl,
		/// <summary>
		/// Resizes the image to the control size.
		/// </summary>
		ResizeImage,
		/// <summary>
		/// Tiles the image on the screen.
		/// </summary>
		TileImage,
		/// <summary>
		/// Resizes images to the control size.
		/// </summary>
		BestFit,
		/// <summary>
		/// Enables smart cropping of the image to the control's resize.
		/// </summary>
		CropImage,
		/// <summary>
		/// Fit image to the control's width.
		/// </summary>
		FitWidth,
		/// <summary>
		/// Fit image to the control's height.
		/// </summary>
		FitHeight
	}

	internal struct AutoSizeChangedEventInfo
	{
		internal AutoResizeType newValue;
		internal AutoResizeType oldValue;
	}

	/// <summary>
	/// Mode for binarizing an image. Each mode uses a specific set of defaults.
	/// </summary>
	public enum BinarizeBlur
	{
		/// <summary>
		/// No blurring; all pixels have the same weight during pixel aggregation.
		/// </summary>
		NoBlur,
		/// <summary>
		/// Blurs the pixels using a guassian filter, which weights pixels from the areas 
		/// less and less towards the edges of the target area.
		/// </summary>
		Gaussian,
		/// <summary>
		/// Smart blurring method; smart filtering is more intensive computationally 
		/// than a Gaussian filter, but in some cases gives a better result because it
		/// attempts to remove the background of the image before it is added to the 
		/// aggregation sum.
		/// </summary>
		Smart
	}

	/// <summary>
	/// Mode to use when binarizing the image, normal or fax.
	/// </summary>
	public enum BinarizeMode
	{
		/// <summary>
		/// Binarization promoting clear definition of text pixels.  Use 
		/// to emphasize weak "on" pixels in an image.
		/// </summary>
		QuickText,
		/// <summary>
		/// Binarization suited to images containing photographic imagery 
		/// or dithering.  Use for removing dots in an image.
		/// </summary>
		PhotoHalftone,
		/// <summary>
		/// Converts an image to a grayscale.
		/// </summary>
		Gray
	}

	/// <summary>
	/// A BorderType represents the type of border around a thumbnail image.
	/// </summary>
	public enum BorderType
	{
		/// <summary>
		/// No border.
		/// </summary>
		None,
		/// <summary>
		/// Inset border style.
		/// </summary>
		Inset,
		/// <summary>
		/// Raised border style.
		/// </summary>
		Raised,
		/// <summary>
		/// Flat border style.
		/// </summary>
		Flat, 
		/// <summary>
		/// Displays a resizable raised border.
		/// </summary>
		RaisedResizer,
		/// <summary>
		/// Displays a resizable inset border border.
		/// </summary>
		InsetResizer,
		/// <summary>
		/// Displays a resizable thick inset border border.
		/// </summary>
		InsetThickResizer
	}

	/// <summary>
	/// A ButtonStyle represents the style of the click button.
	/// </summary>
	public enum ButtonStyle
	{
		/// <summary>
		/// Inset border style.
		/// </summary>
		Inset,
		/// <summary>
		/// Raised border style.
		/// </summary>
		Raised
	}

	/// <summary>
	/// A ByteOrder represents the order in which bytes are aligned in 
	/// memory for multi-byte data such as a 32-bit integer.
	/// </summary>
	public enum ByteOrder
	{
		/// <summary>
		/// Uses the default byte ordering of the local platform.
		/// </summary>
		Default,
		/// <summary>
		/// Uses Little-endian ordering.
		/// </summary>
		Intel,
		/// <summary>
		/// Uses Big-endian ordering.
		/// </summary>
		Motorola
	}

	public enum CadFileType
	{
		Filetype_Unknown = -1,
		FiletypeDwg,	/**<< \hideinitializer ReadOptionsCad file type options DWG (default) */
		FiletypeDxf,	/**<< \hideinitializer ReadOptionsCad file type options DXF */
		FiletypeDxb,	/**<< \hideinitializer ReadOptionsCad file type options DXB*/
		FiletypeDwf,	/**<< \hideinitializer ReadOptionsCad file type options DWF*/
	}

	public enum CadUnit
	{
		Undefined = 0,  /** eCadUnit::Undefined **/
		Inches = 1,  /** eCadUnit::Inches **/
		Feet, /** eCadUnit::Feet **/
		Miles, /** eCadUnit::Miles */
		Millimeters,  /** eCadUnit::Millimeters **/
		Centimeters,  /** eCadUnit::Centimeters **/
		Meters,  /** eCadUnit::Meters **/
		Kilometers,  /** eCadUnit::Kilometers **/
		Microinches,  /** eCadUnit::Microinches **/
		Mils, /** eCadUnit::Mils **/
		Yards,  /** eCadUnit::Yards **/
		Angstroms,  /** eCadUnit::Angstroms **/
		Nanometers,  /** eCadUnit::Nanometers **/
		Microns,  /** eCadUnit::Microns **/
		Decimeters,  /** eCadUnit::Decimeters **/
		Dekameters,  /** eCadUnit::Dekameters **/
		Hectometers,  /** eCadUnit::Hectometers **/
		Gigameters,  /** eCadUnit::Gigameters **/
		Astronomical,  /** eCadUnit::Astronomical **/
		LightYears,  /** eCadUnit::LightYears **/
		Parsecs /** eCadUnit::Parsecs **/
	}

	public enum CadVersion
	{
		Version0v0 = 0, /* !< Version0v0 */
		Version1v2,  /*!<  AC1.2, DXF only! does not apply to Dwg files */
		Version1v40,  /*!< Version1v40, DXF only! does not apply to Dwg files */
		Version1v50,  /*!< Version1v50, DXF only! does not apply to Dwg files */
		Version2v20,  /*!< Version2v20, DXF only! does not apply to Dwg files */
		Version2v10,  /*!< Version2v10, DXF only! does not apply to Dwg files */
		Version2v21,  /*!< Version2v21 */
		Version2v22,  /*!< Version2v22 */
		Version1001,  /*!< Version1001 */
		Version1002,  /*!< Version1002 */
		Version1003,  /*!< Version1003 */
		Version1004,  /*!< Version1004 */
		Version1005,  /*!< Version1005 */
		Version1006,  /*!< Version1006 */
		Version1007,  /*!< Version1007 */
		Version1008,  /*!< Version1008 */
		Version1009,  /*!< Version1009 */
		Version1010,  /*!< Version1010 */
		Version1011,  /*!< Version1011 */
		Version1012,  /*!< Version1012 */
		Version1013,  /*!< Version1013 */
		Version1014,  /*!< Version1014 */
		Version1500,  /*!< Version1500 */
		Version1015,  /*!< Version1015 */
		Version1800a,  /*!< Version1800a */
		Version1800,  /*!< Version1800 */
		Version2100a,  /*!< Version2100a */
		Version1021,  /*!< Version1021 (equivalent to Version2021) */
		VersionUnknown = 32766,  /*!< Unknown */
	}

	/// <summary>
	/// Private IPC constant for callback event identification.
	/// </summary>
	internal enum CallbackEventId
	{
		Open,
		Read,
		Close
	}

	/// <summary>
	/// Private IPC support for callback events.
	/// </summary>
	internal struct CallbackEventInfo
	{
		internal CallbackEventId id;
		internal bool async;
		internal int eventResponseThreadSyncEventHandle;
		internal int dataLength;
	};

	/// <summary>
	/// A ClipboardFormat is used to specifiy the formatting for works object being copied to the clipboard.
	/// </summary>
	public enum ClipboardFormat
	{
		/// <summary>
		/// Device Independent Bitmap (DIB)
		/// </summary>
		Dib,
		/// <summary>
		/// Device Dependent Bitmap (DDB)
		/// </summary>
		Bitmap,
		/// <summary>
		/// Saves as Dib and Bitmap
		/// </summary>
		All,
	}

	/// <summary>
	/// A ColorSpace represents the way color is represented.
	/// </summary>
	public enum ColorSpace
	{
		/// <summary>
		/// Red, Green, Blue
		/// </summary>
		Rgb,
		/// <summary>
		/// Cyan, Magenta, Yellow, Black
		/// </summary>
		Cmyk,
	}

	/// <summary>
	/// Specifies the set of known compression types used by ImageX objects.
	/// </summary>
	public enum Compression
	{
		/// <summary>
		/// ImageX object's compression type unknown.
		/// </summary>
		Unknown = -1,

		/// <summary>
		/// ImageX object does not have any compression.
		/// </summary>
		NoCompression = 0,
		/// <summary>
		/// ImageX object does not have any encoding.
		/// </summary>
		Native = 0,
		/// <summary>
		/// ImageX object's encoding compression is <em>Run-Length Encoding</em> (RLE).
		/// </summary>
		Rle = 1,
		/// <summary>
		/// ImageX object's encoding compression is <em>LZW</em>.
		/// </summary>
		Lzw = 2,
		/// <summary>
		/// ImageX object's encoding compression is <em>PackBits</em>.
		/// </summary>
		PackBits = 3,
		/// <summary>
		/// ImageX object's encoding compression is <em>Deflate</em>.
		/// </summary>
		Deflate = 4,
		/// <summary>
		/// ImageX object's encoding compression is <em>Group 3 Fax 1D</em>.
		/// </summary>
		Group3Fax1d = 5,
		/// <summary>
		/// ImageX object's encoding compression is <em>Group 3 Fax 2D</em>.
		/// </summary>
		Group3Fax2d = 6,
		/// <summary>
		/// ImageX object's encoding compression is <em>Group 4 Fax</em>.
		/// </summary>
		Group4 = 7,
		/// <summary>
		/// ImageX object's encoding compression is <em>Jpeg V6</em>.
		/// </summary>
		Jpeg = 8,
		/// <summary>
		/// ImageX object's encoding compression is <em>Jpeg V7</em>.
		/// </summary>
		/// <remarks><b>Note:</b> Most JPEG decoders ignore this setting in the bitmap header. 
		/// It is a throwback from the days when there were multiple implementations of
		/// the JPEG algorithm.</remarks>
		Jpeg7 = 9,
		/// <summary>
		/// ImageX object's encoding compression is <em>Jbig 2</em>.
		/// </summary>
		Jbig2 = 10,
		/// <summary>
		/// ImageX object's encoding compression is <em>Jpeg 2000</em>.
		/// </summary>
		Jpeg2000 = 11
	}

	/// <summary>
	/// A ContrastMethod is used to determine if the contrast color will affect the image space.
	/// </summary>
	public enum ContrastMethod
	{
		/// <summary>
		/// Contrast color will affect images applied using applyImage.
		/// </summary>
		DefaultContrast,
		/// <summary>
		/// Contrast color will not affect images applied using applyPhoto.
		/// </summary>
		ViewCompatibleContrast
	}

	/// <summary>
	/// Crop border types.
	/// </summary>
	public enum CropType
	{
		CropBorderBackgroundColor,
		CropBorderForegroundColor,
		CropBorderBlackColor,
		CropBorderWhiteColor
	}

	/// <summary>
	/// A DebugErrorLevel specifies the level of errors to be detected.
	/// </summary>
	public enum DebugErrorLevel
	{
		/// <summary>
		/// Recommended for use by end users of released vendor products.
		/// </summary>
		Production,
		/// <summary>
		/// Recommended for use for informative message errors using StatusMessageBox.
		/// </summary>
		Development,
		/// <summary>
		/// Recommended for use for detailed message errors using StatusMessageBox.
		/// </summary>
		Detailed
	}

	/// <summary>
	/// A DefectType specifies the type of defect to find when browsing an image.
	/// </summary>
	public enum DefectType
	{
		/// <summary>
		/// Detects light spots on a scanner.
		/// </summary>
		LightDefect,
		/// <summary>
		/// Detects dark spots on a scanner.
		/// </summary>
		DarkDefect
	}

	/// <summary>
	/// Deskew type, specifies how to use the control settings.
	/// </summary>
	public enum DeskewType
	{
		/// <summary>
		/// Uses the Crop, Resize, and Resample as specified by the control.
		/// </summary>
		Normal,
		/// <summary>
		/// Uses the Crop and Resize as specified by the control; the Resample value is 
		/// changed to produce the correct image aspect ratio.
		/// </summary>
		AdjustSize,
		/// <summary>
		/// Uses the Crop as specified by the control; the Resize and Resample values are 
		/// changed to preserve the image aspect ratio.
		/// </summary>
		PreserveCrop,
		/// <summary>
		/// Uses the Resize as specified by the control; the Resample value is
		/// changed to preserve the image aspect ratio.  The crop is not set.
		/// </summary>
		PreserveResize,
		/// <summary>
		/// Uses the Resample as specified by the control; the Resize values are
		/// changed to preserve the image aspect ratio.  The crop is not set.
		/// </summary>
		PreserveResample,
		/// <summary>
		/// Uses the Resize as specified by the control; the Resample value is
		/// changed to preserve the image aspect ratio.  The crop is not set.
		/// </summary>
		PreserveResizeQuality,
		/// <summary>
		/// Uses the data from the Crop property to determine the striaght or
		/// skewed line in the image.  After determining the skewed line, the
		/// image data is rotated, cropped and resampled to maximize the image
		/// quality.
		/// </summary>
		PhotoCrop
	}

	/// <summary>
	/// A DisplayMode specifies the type of display mode to be used, either relative
	/// to the current display or an absolute.
	/// </summary>
	public enum DisplayMode
	{
		/// <summary>
		/// Specifies 24 bit per pixel (bpp) format.
		/// </summary>
		TrueColor,
		/// <summary>
		/// Specifies 8 bit per pixel (bpp) format.
		/// </summary>
		PaletteColor,
		/// <summary>
		/// Specifies 4 bit per pixel (bpp) format.
		/// </summary>
		VgaColor
	}

	/// <summary>
	/// Type of dithering to be used during decoding and displaying.
	/// </summary>
	public enum DitherType
	{
		NoDither,
		Floyd,
		Ordered,
		Pegasus,
		Drarivan = Pegasus,
		BinarizeQuickText,
		BinarizePhotoHalftone
	}

	/// <summary>
	/// An EnhancementDirection is used as a profile for classifying pixels to which direction for an image.
	/// </summary>
	public enum EnhancementDirection
	{
		/// <summary>
		/// All directions.
		/// </summary>
		All,
		/// <summary>
		/// Left direction.
		/// </summary>
		Left,
		/// <summary>
		/// Right direction.
		/// </summary>
		Right,
		/// <summary>
		/// Up direction.
		/// </summary>
		Up,
		/// <summary>
		/// Down direction.
		/// </summary>
		Down,
		/// <summary>
		/// Up and left directions.
		/// </summary>
		LeftUp,
		/// <summary>
		/// Down and left directions.
		/// </summary>
		LeftDown,
		/// <summary>
		/// Up and right directions.
		/// </summary>
		RightUp,
		/// <summary>
		/// Right and down directions.
		/// </summary>
		RightDown,
		/// <summary>
		/// Up and left, and up and right directions.
		/// </summary>
		LeftUpBoth,
		/// <summary>
		/// Up and left, and down and left directions.
		/// </summary>
		LeftDownBoth,
		/// <summary>
		/// Up and right, and right and down directions.
		/// </summary>
		RightUpBoth,
		/// <summary>
		/// Right and down, and down and left directions.
		/// </summary>
		RightDownBoth
	}

	/// <summary>
	/// Type of evaluation to perform with respect to trial expiration 
	/// and watermarking of output.
	/// </summary>
	public enum EvaluationMode
	{
		/// <summary>
		/// Detects if the CDK expired if a valid license hasn't been purchased yet. 
		/// Default is Automatic.
		/// </summary>
		Automatic,
		/// <summary>
		/// Indicates an evaluation of the ImagXpress and watermarks the output.
		/// </summary>
		Watermark
	}

	/// <summary>
	/// Private IPC to support control to instance server events protocol.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	internal struct EventData
	{
		[FieldOffset(0)]
		internal int lockCount;

		[FieldOffset(4)]
		internal IxEventId Id;

		[FieldOffset(8)]
		internal IxEventInterface reservedInterfacePointer;

		[FieldOffset(40)]
		internal int ImageId;

		[FieldOffset(44)]
		internal int Dummy44;

		/// <summary>
		/// The following assumes the layout of the struct as stated above (ImageId is offset
		/// by four bytes!), if you change this, you've got to change it in the server as well!!!
		/// </summary>
		[FieldOffset(48)]
		internal ProgressEventInfo progress;

		[FieldOffset(48)]
		internal CallbackEventInfo callback;

		[FieldOffset(48)]
		internal ImageStatusEventInfo imageStatus;

		[FieldOffset(48)]
		internal ViewStatusEventInfo viewStatus;

		[FieldOffset(48)]
		internal MenuEventInfo menu;

		[FieldOffset(48)]
		internal ToolbarEventInfo toolbar;

		[FieldOffset(48)]
		internal ToolbarOpenEventInfo toolbarOpen;

		[FieldOffset(48)]
		internal ToolbarCloseEventInfo toolbarClose;

		[FieldOffset(48)]
		internal ToolUseEventInfo tooluse;

		[FieldOffset(48)]
		internal ScrollEventInfo scroll;

		[FieldOffset(48)]
		internal PaintImageEventInfo paintImage;

		[FieldOffset(48)]
		internal PrintImageEventInfo printImage;

		[FieldOffset(48)]
		internal AutoSizeChangedEventInfo autoSizeChanged;

		[FieldOffset(48)]
		internal ResizedEventInfo resized;

		[FieldOffset(48)]
		internal ScrollbarVisibleChangedEventInfo scrollbarVisibleChanged;

		[FieldOffset(48)]
		internal ZoomFactorChangedEventInfo zoomFactorChanged;

		[FieldOffset(48)]
		internal TouchPanEventInfo touchPan;

		[FieldOffset(48)]
		internal TouchZoomEventInfo touchZoom;

		[FieldOffset(48)]
		internal TouchRotateEventInfo touchRotate;

		[FieldOffset(48)]
		internal TouchPressAndTapEventInfo touchPressAndTap;

		[FieldOffset(48)]
		internal TouchPressAndHoldEventInfo touchPressAndHold;

		[FieldOffset(48)]
		internal TouchTwoFingerTapEventInfo touchTwoFingerTap;

		[FieldOffset(48)]
		internal TouchFlickEventInfo touchFlick;

		[FieldOffset(48)]
		internal InternalEventInfo reserved;
	};

	/// <summary>
	/// Private IPC constant for indicating events from ImageX object.
	/// </summary>
	internal enum EventId
	{
		Click = 1,
		DoubleClick,
		KeyDown,
		KeyPress,
		KeyUp,
		MouseDown,
		MouseMove,
		MouseUp,
		Notify,
		OleDragDrop,
		OleDragOver,
		Progress,
		Scroll,
		PaintBackground,
		PaintImage,
		Paint,
		PrintImage,
		AutoSizeChanged,
		Resized,
		ScrollbarVisibleChanged,
		ZoomFactorChanged,
		ToolUse,
		MenuSelect,
		ToolbarOpen,
		Toolbar,
		ToolbarClose,
		ImageStatus,
		PanGestureOccurring,
		PanGestureOccurred,
		ZoomGestureOccurring,
		ZoomGestureOccurred,
		RotationGestureOccurring,
		RotationGestureOccurred,
		PressAndTap,
		PressAndHold,
		TwoFingerTap,
		Flick
	}

	/// <summary>
	/// When the control raises the PanGestureOccurring, ZoomGestureOccurring and
	/// RotationGestureOccurring events.
	/// </summary>
	public enum FireGestureOccurringEvent
	{
		/// <summary>
		/// Only fires when a user has put their fingers back on the screen or the
		/// interia has started (meaning their fingers have lifted from the screen).
		/// </summary>
		OnlyWhenThereIsFingerMovement,
		/// <summary>
		/// Always fires for every gesture (when the user first touches the screen).
		/// </summary>
		ContinuouslyThroughoutTheLifetimeOfTheGesture	
	}

	/// <summary>
	/// The direction in which a finger flicked on the screen.
	/// </summary>
	public enum FlickDirection
	{
		Right,
		UpRight,
		Up,
		UpLeft,
		Left,
		DownLeft,
		Down,
		DownRight
	}

	/// <summary>
	/// An FtpMode represents the mode to use when connected to an FTP server.
	/// </summary>
	public enum FtpMode
	{
		/// <summary>
		/// Active FTP mode.
		/// </summary>
		Active,
		/// <summary>
		/// Passive FTP mode.
		/// </summary>
		Passive,
	}

	/// <summary>
	/// Defines the type of GIF file being loaded -- GIF 89a with transparency, or GIF 87a.
	/// A GIF 87a has black or white background.
	/// </summary>
	public enum GifType
	{
		/// <summary>
		/// The file is a GIF89a, which may have transparency.
		/// </summary>
		Gif89a,
		/// <summary>
		/// The file is a GIF87a, which may have a solid background.
		/// </summary>
		Gif87a
	}

	/// <summary>
	/// Gray mode to use when converting the image to gray, either standard or medical.
	/// </summary>
	public enum GrayMode
	{
		Standard,
		Medical
	}

	/// <summary>
	/// An ImageStatus represents the current state of the image.
	/// </summary>
	/// <remarks><b>Note:</b> Currently this enumeration implements a bitmask of
	/// state values, the upper two bytes (other than bits 30 and 31, which are
	/// errors on Win32) are reserved for future use as flags, so do not create
	/// conditional branches that evaluate against specific values of this 
	/// bitmask, instead create conditional branches that evaluate against the
	/// presence or absence of the specific flags that you are interested in.</remarks>
	/// <example>C#
	/// These examples assume that xpressImage is the name of the ImageXPress instance.
	/// <code>
	///  if (xpressImage.ImageX.Status == ImageStatus.Defined)
	///     xpressImage.ImageX.Wash();
	/// 
	///  if ((xpressImage.ImageX.Status &amp; ImageStatus.Defined) == ImageStatus.Defined)
	///     xpressImage.ImageX.Wash();
	/// </code>
	/// 
	/// Visual Basic
	/// 
	/// <code>
	///  If xpressImage.ImageX.Status = ImageStatus.Defined Then
	///     xpressImage.ImageX.Wash()
	/// End If
	/// 
	/// If (xpressImage.ImageX.Status AND ImageStatus.Defined) = ImageStatus.Defined Then
	///     xpressImage.ImageX.Wash()
	/// End If
	/// </code>
	/// </example>
	[Flags]
	public enum ImageStatus
	{
		/// <summary>
		/// The image is empty.
		/// </summary>
		Empty = 0,
		/// <summary>
		/// The image has been defined, it has one or more parmaeters that are set.
		/// </summary>
		Defined = 1,
		/// <summary>
		/// The image is currently opened.
		/// </summary>
		Opened = 2,
		/// <summary>
		/// The image is currently decoded.
		/// </summary>
		Decoded = 4,
		/// <summary>
		/// The image is currently in the process of decoding.  The process
		/// of decoding results in <code>ImageStatus.Decoded</code>.
		/// </summary>
		Decoding = 8,
		/// <summary>
		/// There has been an error on the control.  See the error code for
		/// more information.
		/// </summary>
		Error = 0x10000000,
		/// <summary>
		/// The image is currently in a wait state, disallowing additional 
		/// operations until the wait state ends.
		/// </summary>
		Wait = 16,
		/// <summary>
		/// The process that make the image proceed from one state to another 
		/// was sucessfully canceled.  For example, if a process is starting
		/// to decoding the image data, the decoding process can be cancelled,
		/// leaving the image in a nondecoded state.
		/// </summary>
		Canceled = 32,
		/// <summary>
		/// The image is in the process of being shutdown.
		/// </summary>
		Shutdown = 64,
		/// <summary>
		/// The image is currently in the process of image processing.  The 
		/// process of image processing results in <code>ImageStatus.ImageProcessed</code>.
		/// </summary>
		ImageProcessing = 256,
		/// <summary>
		/// The image is currently image processed.
		/// </summary>
		ImageProcessed = 512,
		/// <summary>
		/// The image is currently in the process of saving.  The process
		/// of saving results in <code>ImageStatus.Saved</code>.
		/// </summary>
		Saving = 1024,
		/// <summary>
		/// The image is currently saved.
		/// </summary>
		Saved = 2048
	}

	/// <summary>
	/// Private IPC usage for image status events.
	/// </summary>
	internal struct ImageStatusEventInfo
	{
		internal Operation operation;
		internal ImageStatus status;
	}

	/// <summary>
	/// Private IPC for ImageXData objects.
	/// </summary>
	internal struct ImageXDataStructure
	{
		internal int width;
		internal int height;
		internal int stride;
		internal int size;

		internal int bitsPerPixel;
		internal ImageXFormat format;
		internal Compression compression;
		internal ColorSpace colorSpace;
		internal bool progressive;
		internal ResolutionData resolution;
	}

	/// <summary>
	/// Defines the format used for an ImageX object. This is file format used when
	/// an ImageX object is saved or loaded. The format value are used for both
	/// saveFileXx classes and SaveOptionXxx classes.
	/// </summary>
	public enum ImageXFormat
	{
		/// <summary>
		/// Provides limited decoding.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// Default format.
		/// </summary>
		Default = 0,
		/// <summary>
		/// Windows or OS/2 Bitmap.
		/// </summary>
		Bmp = 1,
		/// <summary>
		/// Tagged Image File Format.
		/// </summary>
		Tiff = 2,
		/// <summary>
		/// Adobe Portable Document Format. 
		/// </summary>
		/// <remarks>
		/// Note: The PDF Xpress 1.0 component extends the functionality of ImagXpress .Net and Ocx for Adobe PDF support.
		/// </remarks>
		[Obsolete("PDF support is deprecated in ImagXpress, please use PDF Xpress instead for PDF support.")]
		Pdf = 3,
		/// <summary>
		/// Format from the Joint Photographic Experts Group (JPEG).
		/// </summary>
		Jpeg = 4,
		Exif = 5,
		/// <summary>
		/// IBM Modca-P object container.
		/// </summary>
		Modca = 6,
		/// <summary>
		/// CALS Raster defined by CALS Type 1 or Type 2.
		/// </summary>
		Cals = 7,
		/// <summary>
		/// Lossless Joint Photographic Experts Group.
		/// </summary>
		LosslessJpeg = 8,
		/// <summary>
		/// Lossless JPEG Standard.
		/// </summary>
		JpegLs = 9,
		/// <summary>
		/// Macintosh picture.
		/// </summary>
		Pic = 10,
		/// <summary>
		/// ENCAPSULATED POSTSCRIPT.
		/// </summary>
		Epic = 11,
		/// <summary>
		/// Graphics Device Interface (GDI) Graphics Interchange Format. GIF saves the first
		/// playback of the animated GIF.
		/// </summary>
		Gif = 12,
		/// <summary>
		/// Portable Network Graphics.
		/// </summary>
		Png = 13,
		/// <summary>
		/// TrueVision Advanced Raster Graphics Adapter.
		/// </summary>
		Tga = 14,
		/// <summary>
		/// ZSoft Paintbrush for Windows. 
		/// </summary>
		Pcx = 15,
		/// <summary>
		/// ZSoft PCX multiple page format
		/// </summary>
		Dcx = 16,
		/// <summary>
		/// Device Independent Bitmap.
		/// </summary>
		Dib = 17,
		/// <summary>
		/// Windows Meta File.
		/// </summary>
		Wmf = 19,
		/// <summary>
		/// Enhanced Meta File Format.
		/// </summary>
		Emf = 20,
		Jpeg2000 = 21,
		Jpeg2000Headless = 22,
		/// <summary>
		/// Wireless Bitmap Type 0 (WBMP).
		/// </summary>
		WirelessBmp = 23,
		/// <summary>
		/// Windows Icon.
		/// </summary>
		Ico = 24,
		/// <summary>
		/// Portable Pixelmap (ASCII) format used by the Netpbm.
		/// </summary>
		Ppm = 25,
		/// <summary>
		/// Portable Graymap (ASCII) format used by the Netpbm.
		/// </summary>
		Pgm = 26,
		/// <summary>
		/// Portable Bitmap format used by the Netpmb.
		/// </summary>
		Pbm = 27,
		/// <summary>
		/// FBI Wavelet Scalar Quantization, proprietary image format for storing gray
		/// scale fingerprint card images to storage media. Must be compressed.
		/// </summary>
		Wsq = 30,
		/// <summary>
		/// LibRaw-based raw image format
		/// </summary>
		Raw = 32,
		/// <summary>
		/// Joint Bi-level Image Experts Group.
		/// </summary>
		Jbig2 = 33,
		/// <summary>
		/// LibRaw-based camera raw image format.
		/// </summary>
		CameraRaw = 34,
		/// <summary>
		/// Raw CAD format that contains Drawing Exchange Format (*.DXF), AutoCAD (*.DWG), and AutoCAD WHIP (*.DWF).
		/// </summary>
		Cad = 35,
		/// <summary>
		/// Image readable by the IBM IO Concept FormatWare Programming Interface.
		/// </summary>
		Ioca = 37,
		/// <summary>
		/// Format from Itn. Telecom Union.
		/// </summary>
		C4 = 38,
		/// <summary>
		/// Jpeg XR format
		/// </summary>
		JpegXR = 39,
	}

	/// <summary>
	/// A ImageXPixelFormat represents the format of the pixel data.
	/// </summary>
	[Serializable]
	[Flags]
	public enum ImageXPixelFormat
	{
		/// <summary>
		/// Pixel data is in ImagXpress DIB format.
		/// </summary>
		Dib = 1,
		/// <summary>
		/// Pixel data is in raw format.
		/// </summary>
		Raw = 2,
		/// <summary>
		/// Multi-byte data (such as a 32-bit integer) is aligned in the "Big-endian" byte order.
		/// </summary>
		/// <remarks>See <b>byteOrder</b> for information about <b>Big-endian</b> and <b>Little-endian</b> byte ordering.</remarks>
		BigEndian = 4,
		/// <summary>
		/// Raster lines are ordered from top to bottom.
		/// </summary>
		TopDown = 8,
		/// <summary>
		/// Pixel data is signed.
		/// </summary>
		Signed = 16,
		/// <summary>
		/// Pixel data is in gray.
		/// </summary>
		Gray = 32,
		/// <summary>
		/// Pixel data is in high gray (16 bits per pixel).
		/// </summary>
		HighGray = 64,
		/// <summary>
		/// Pixel data contanins alpha data.
		/// </summary>
		Alpha = 128,
		/// <summary>
		/// Pixel data is contains red, green and blue and at least a bit per pixel.
		/// </summary>
		Rgb = 256,
		/// <summary>
		/// Pixel data contains 15 bits per pixel using the standard DIB layout.
		/// </summary>
		Rgb555 = 1024,
		/// <summary>
		/// Pixel data contains 16 bits per pixel using the standard DIB layout.
		/// </summary>
		Rgb565 = 2048,
		/// <summary>
		/// Pixel data contains alpha, red, green, and blue, with Alpha as the
		/// higher order value in the pixel.
		/// </summary>
		Argb = 4096,
		/// <summary>
		/// Pixel data is mapped through the ImageX object's palette. The palette 
		/// is extracted from the pixel data; the palette is created from extracted palette. 
		/// An extraction is possible from loading a file.
		/// </summary>
		ColorMapped = 65536,
		/// <summary>
		/// Pixel data contains cyan, magenta, yellow, and black.
		/// </summary>
		Cmyk = 131072,
		Compressed = 1048576,
		/// <summary>
		/// In multi-sample image formats, the sample rasters are contained in separate raster 
		/// panes with this pane containing all of the sample data within it.
		/// </summary>
		NonInterleaved = 2097152,
		NoDibPad = 4194304
	}

	/// <summary>
	/// An ImageXViewBorderStyle represents the style of the display window.
	/// </summary>
	public enum ImageXViewBorderStyle
	{
		/// <summary>
		/// The view has a solid, black border.
		/// </summary>
		None,
		/// <summary>
		/// Thin, no black border.
		/// </summary>
		FixedSingle,
		/// <summary>
		/// View is a fixed 3D style.
		/// </summary>
		Fixed3D,
		/// <summary>
		/// View is a raised fixed 3D style.
		/// </summary>
		Fixed3DRaised,
		/// <summary>
		/// Thin, no black border, slightly larger than <code>FixedSingle</code>. 
		/// </summary>
		Size3D,
		/// <summary>
		/// Border style is a raised size 3D.
		/// </summary>
		Size3DRaised,
		/// <summary>
		/// Thicker version of Size 3D.
		/// </summary>
		Size3DThick
	}

	/// <summary>
	/// Private IPC unknown event storage.
	/// </summary>
	internal struct InternalEventInfo
	{
		internal int Reserved0;
		internal int Reserved1;
		internal int Reserved2;
		internal int Reserved3;
		internal int Reserved4;
		internal int Reserved5;
		internal int Reserved6;
		internal int Reserved7;
		internal int Reserved8;
		internal int Reserved9;
		internal int Reserved10;
		internal int Reserved11;
		internal int Reserved12;
		internal int Reserved13;
		internal int Reserved14;
		internal int Reserved15;
	}

	/// <summary>
	/// Private IPC storage for internet options.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal struct InternetOptionsData
	{
		internal FtpMode ftpMode;
		internal string proxyServer;
		internal string userName;
		internal string password;
	}

	/// <summary>
	/// Private IPC constant.
	/// </summary>
	internal enum IxControlType
	{
		DotNet,
		ActiveX
	}
}
