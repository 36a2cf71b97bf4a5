namespace Drarivan.ImagXpressSdk
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Globalization;
	using System.Resources;
	using System.Security.Permissions;
	using System.Security;







	/// <summary>
	/// The Processor component allows you to perform a variety of image processing tasks on 
	/// an image, including color correction, resizing, rotating, blending, dithering and more.
	/// </summary>
	[ToolboxBitmap(typeof(Processor), "ImagXpress.ico")] 
	
	public class Processor : Component
	{
		#region Processor Variables
		
		private const ContrastMethod DefaultContrastMethodValue = ContrastMethod.DefaultContrast;
		private const int DefaultProgressPercentValue = 10;
		private const bool DefaultAreaEnabledValue = false;
		private const bool DefaultRgnEnabledValue = false;
		private ImagXpress _workspace;
		private bool _initialized;
		private ImageX _image;
		private int ProcessorId;
		private bool disposed;

        private Result _error = Result.Ok;

        private BinarizeMode _mode = BinarizeMode.QuickText;
		private int _lowThreshold;
		private int _highThreshold = 1;
        private int _gridAngle = 0; 
		private int _gridPitch = 1;
		private int _eccentricity = 0;
		private int _lceFactor = 0;
        private BinarizeBlur _blur = BinarizeBlur.NoBlur; 
		private RedeyeCollection _redeyes = null;
        private ContrastMethod _contrastMethod = ContrastMethod.DefaultContrast;
		private System.Drawing.Color DefaultBkgroundColorValue = Color.Black;
		private System.Drawing.Color _bkgroundColor = Color.Black;
		private int _progressPercent = 10;
		private bool _bAreaEnabled = false;
		private bool  _bRgnEnabled = false;
		private System.Drawing.Rectangle _area = new System.Drawing.Rectangle(0,0,0,0);
		private System.Drawing.Drawing2D.GraphicsPath _region;
		/// <summary>
		/// Gets or sets the ImagXpress workspace component.
		/// </summary>
		[Browsable(false), Description("Gets or sets the ImagXpress workspace component."), DefaultValue(null), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImagXpress Workspace
		{
			get {return _workspace;}
			set
			{
				if (_workspace == null)
					DelayedInitialize(null, value, true);
			}
		}
		private void InitialUpdateProperties()
		{
			if (_bkgroundColor != DefaultBkgroundColorValue )
				this.BackgroundColor = _bkgroundColor;
		
			if( _contrastMethod != DefaultContrastMethodValue)
				this.ContrastMethod = _contrastMethod;
		
			if(_progressPercent != DefaultProgressPercentValue)
				this.ProgressPercent = _progressPercent;
	
			if (_bRgnEnabled != DefaultRgnEnabledValue)
				this.EnableRegion = _bRgnEnabled;
	
			if (_region != null)
				this.SetRegion(_region);
	
			if (_bAreaEnabled != DefaultAreaEnabledValue)
				this.EnableArea = _bAreaEnabled;

			if (_area.IsEmpty == false)
				this.SetArea(_area);
	
			if (this._logPalette != DefaultLogPaletteValue)
				this.LogPalette = _logPalette;
		}
		#endregion
	
		#region Processor - Events
		
		/// <summary>
		/// Occurs during a variety of situations - when transferring data to and from a device,
		/// dithering an image, when the StepCount event condition is satisfied, and when reading or writing an image.
		/// </summary>
		public event ProgressEventHandler ProgressEvent
		{
			add
			{
				progressEventHandlerDelegate += value;
				bool enable = (progressEventHandlerDelegate != null);
				Result error = Result.Ok;
				if ((error = WorkerImports.IX_SetProcessorProgressEnabled(this.ProcessorId, enable)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
			}
			remove
			{
				progressEventHandlerDelegate -= value;
				bool enable = (progressEventHandlerDelegate != null);
				Result error = Result.Ok;
				if ((error = WorkerImports.IX_SetProcessorProgressEnabled(this.ProcessorId, enable)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
			}
		}
		#endregion

		#region Processor Constructors/Descructors
		
		/// <summary>
		/// Constructor for the Processor class.
		/// </summary>
		public Processor() 
		{
		}

		/// <summary>
		/// Constructor using an existing container for the Processor class.
		/// </summary>
		/// <param name="container">The System.ComponentModel.IContainer to associate this component with.</param>
		public Processor(IContainer container)
		{
			Initialize(container, null, false);
		}

		/// <summary>
		/// Constructor using an existing Imagxpress object for the Processor class.
		/// </summary>
		/// <param name="imagXpress">The Imagxpress object to associate this component with.</param>
		public Processor(ImagXpress imagXpress)
		{
			Initialize(null, imagXpress, true);
		}

		/// <summary>
		/// Constructor using an existing Imagxpress and Image object for the Processor class.
		/// </summary>
		/// <param name="imagXpress">The Imagxpress object to associate this component with.</param>
		/// <param name="image">The Image object to associate this component with.</param>
		public Processor(ImagXpress imagXpress, ImageX image)
		{
			Initialize(null, imagXpress, true);
			_image = image;
		}

		/// <summary>
		/// Constructor using an existing container and Imagxpress object for the Processor class.
		/// </summary>
		/// <param name="container">The System.ComponentModel.IContainer to associate this component with.</param>
		/// <param name="imagXpress">The Imagxpress object to associate this component with.</param>
		public Processor(IContainer container, ImagXpress imagXpress)
		{
			Initialize(container, imagXpress, false);
		}

		/// <summary>
		/// Constructor using an existing container, Imagxpress object and Image object for the Processor class.
		/// </summary>
		/// <param name="container">The System.ComponentModel.IContainer to associate this component with.</param>
		/// <param name="imagXpress">The Imagxpress object to associate this component with.</param>
		/// <param name="image">The Image object to associate this component with.</param>
		public Processor(IContainer container, ImagXpress imagXpress, ImageX Image)
		{
			Initialize(container, imagXpress, false);
			_image = Image;
		}

		/// <summary>
		/// Destructor for the Processor object.
		/// </summary>
		~Processor()
		{
			Dispose(false);
		}

		private void Initialize(IContainer container, ImagXpress workspace, bool bFinalCheck)
		{
			lock (dllProtector)
			{
				if (this._initialized == false)
				{
					Result error = Result.Ok;
					bool bWorkspaceSet = false;

					if (workspace != null)
						bWorkspaceSet = (workspace != null);

					if (container != null)
					{
						container.Add(this);

						if (bWorkspaceSet == false)
						{

							foreach (IComponent component in container.Components)
							{
								if (component is ImagXpress)
								{
									workspace = (ImagXpress)component;
									bWorkspaceSet = true;
									break;
								}
							}
						}
					}

					if (bWorkspaceSet)
					{
						_workspace = workspace;
						_workspace.Add(this);
					}
					else if (bFinalCheck)
					{
						if (container != null)
						{
							bool bDesigner = false;

							if (this.Site != null)
							{
								System.Type designerHostType = null;
								designerHostType = this.Site.GetType();
								if (designerHostType.FullName == "System.ComponentModel.Design.DesignerHost+Site")
									bDesigner = true;
							}

							container.Remove(this);

							if (bDesigner)
								System.Windows.Forms.MessageBox.Show("Please drop an ImagXpress component on the form first!");
						}
						
						throw new ProcessorException("A valid ImagXpress component must be dropped onto the form first or call the proper constructor with a valid ImagXpress component when creating the Processor component dynamically.");
					}
		
					if (_workspace != null)
					{
						if ((error = WorkerImports.IX_ProcessorInit(out this.ProcessorId, _workspace.Worker)) != Result.Ok)
						{
							ErrorHandler.HandleError(this, error);
						}
						_eventsDelegate = new ProcessorEventsDelegate(OnProcessorWorkerEvent);
						if ((error = WorkerImports.IX_RegisterProcessorEventDelegate(this.ProcessorId, _eventsDelegate)) != Result.Ok)
						{
							ErrorHandler.HandleError(this, error);
						}
						_initialized = true;
					}
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Initializes a new instance of Processor.
		/// </summary>
		/// <param name="container">A container to add this component to.</param>
		/// <param name="workspace">An ImagXpress object to associate this component with.</param>
		/// <param name="bFinalCheck">Indicates if it is final initialization check
		/// and exception will be thrown if ImagXpress object is null.</param>
		private void DelayedInitialize(IContainer container, ImagXpress workspace, bool bFinalCheck)
		{
			Initialize(container, workspace, bFinalCheck);
			InitialUpdateProperties();
		}
		#endregion

		#region Processor Methods
		
		/// <summary>
		/// Gets or sets the System.ComponentModel.ISite of the System.ComponentModel.Component.
		/// </summary>
		public override ISite Site
		{
			get
			{
				return base.Site;
			}
			set
			{
				base.Site = value;
			}
		}
		
		
		/// <summary>
		/// Releases all resources used by the component
		/// </summary>
		/// <param name="disposing">true if the method is called directly or indirectly from user code.</param>
		protected override void Dispose(bool disposing)
		{
			
			lock (dllProtector)
			{
				if (!disposed)
				{
					try
					{
						if (disposing)
							ReleaseManagedResources();
						
						ReleaseUnmanagedResources();
					}
					finally
					{
						base.Dispose(disposing);
						disposed = true;
					}
				}
			}
		}

		private void ReleaseManagedResources()
		{
			// Make sure all other references to the Region are
			// removed from this class, before calling Dispose().
			if (_region != null)
			{
				_region.Dispose();
				_region = null;
			}
			
			if (_redeyes != null)
			{
				_redeyes.Dispose();
				_redeyes = null;
			}

			_image = null;

			EventHelper.RemoveAllEventHandlers(this);
			
			if (_workspace != null)
			{
				_workspace.Remove(this);
				_workspace = null;
			}
		}

		private void ReleaseUnmanagedResources()
		{
			if (WorkerImports.IsWorkerDllLoaded() && IsAttached)
			{
				if (_eventsDelegate != null)
					WorkerImports.IX_ReleaseProcessorEventDelegate(this.ProcessorId);
				
				WorkerImports.IX_ProcessorDelete(this.ProcessorId);
			}

			this.ProcessorId = 0;
		}

		internal bool IsAttached
		{
			get
			{
				return (this.ProcessorId != 0);
			}
		}

		internal bool HasValidWorkspace
		{
			get
			{
				return (_workspace != null);
			}
		}
		
		private void SafetyChecks()
		{
			CheckForWorkspace();
			CheckForImage();
		}
		
		private void CheckForWorkspace()
		{
			if (!HasValidWorkspace)
			{
				if ( (this.Site != null) )
					DelayedInitialize(this.Site.Container, null, true);
				else
					throw new ProcessorException("A valid ImagXpress workspace component must be attached to this component before calling any properties or methods.");

			}
			
		}
		
		private void OnProcessorWorkerEvent(ref EventData eventData)
		{
			IxEventId id = (IxEventId)eventData.Id;
			switch (id)
			{
				case IxEventId.ProgressEvent:
				{
					if (progressEventHandlerDelegate != null)
					{
						ProgressEventArgs progressEventArgs = new ProgressEventArgs(Image, eventData.progress);
						progressEventHandlerDelegate(this, progressEventArgs);
					}
					break;
				}
				default:
					break;
			}
		}

		/// <summary>
		/// Gets and sets the ProgressEvent frequency.
		/// </summary>
		[DefaultValue(DefaultProgressPercentValue), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), Description("Gets and sets the ProgressEvent frequency.")]
		public int ProgressPercent
		{
			get
			{
				if (this.IsAttached)
				{
					Result error = Result.Ok;
					if ( (error = WorkerImports.IX_GetProcessorProgressPercent(ProcessorId, out _progressPercent)) != Result.Ok)
					{
						ErrorHandler.HandleError(this, error);	
					}
				}
				return this._progressPercent;
			}
			set
			{
				Result error = Result.Ok;
				if (value < 1 || value > 100)
				{
					string errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid percent: {0}, range is 1 to 100", value);
					ArgumentOutOfRangeException argex = new ArgumentOutOfRangeException(errmsg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption, errmsg, argex);
				}
				if (this.IsAttached)
				{
					if ( (error = WorkerImports.IX_SetProcessorProgressPercent(ProcessorId, value)) != Result.Ok)
						ErrorHandler.HandleError(this, error);	
				}
				_progressPercent = value;
				GC.KeepAlive(this);
			}

		}
	
		/// <summary>
		/// Calls all image processing methods with the correct Image parameter set.
		/// </summary>
		private void CheckForImage()
		{
			if (_image == null)
			{
				ErrorHandler.HandleError(this, Result.ErrorNoCurrentBuffer);
			}
		}
		
		/// <summary>
		/// Sets the Image to use for all processing methods.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ImageX Image
		{
			set
			{
				CheckForWorkspace();
				_image = value;
			}
			get
			{
				return _image;
			}
		}



		/// <summary>	
		/// Expands (or contracts) the range of gray in an image so that you achieve maximum contrast.
		/// </summary>
		public void AutoContrast()
		{			
			SafetyChecks();
			
			if ( (_error = (WorkerImports.IX_AutoContrast(_image._imagePointer, this.ProcessorId))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>	
		/// Expands (or contracts) the range of colors in an image so that you achieve maximum contrast.
		/// The contrast across each of the three 8-bit color planes is adjusted independently.
		/// For 24-bit color, the red, green, and blue data is treated as three independent 8-bit color planes.
		/// </summary>
		public void AutoLevel()
		{
			SafetyChecks();
			
			if ( (_error = (WorkerImports.IX_AutoLevel(_image._imagePointer, this.ProcessorId))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts the overall lightness or darkness of an image.</summary>
		/// <param name="intensity">Brightness adjustment value (in range of -100 to 100).</param>
		public void Brightness(short intensity)
		{
			SafetyChecks();
			if (intensity < -100 || intensity > 100)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is -100 to 100", intensity);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = (WorkerImports.IX_Brightness(_image._imagePointer, this.ProcessorId, intensity))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts the contrast between the dark and light parts of an image.</summary>
		/// <param name="intensity">Contrast adjustment value (-100 to 100).</param>
		public void Contrast(short intensity)
		{
			SafetyChecks();
			if (intensity < -100 || intensity > 100)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is -100 to 100", intensity);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = (WorkerImports.IX_Contrast(_image._imagePointer, this.ProcessorId, intensity))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts the gamma of an image.</summary>
		/// <param name="gamma">Gamma adjustment value (0.1 to 10).</param>
		public void Gamma(float gamma)
		{
			SafetyChecks();
			if (gamma < 0.1 || gamma > 10.0)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid gamma: {0}, range is 0.1 to 10.0", gamma);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = (WorkerImports.IX_Gamma(_image._imagePointer, this.ProcessorId, gamma))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Expands or reduces the colors in a color or gray-scale image.</summary>
		/// <param name="bitsPerPixel">Number of bits per pixel (must be 1, 4, 8, or 24).</param>
		/// <param name="paletteType">Type of palette to use for the color reduction.</param>
		/// <param name="ditherType">Type of dither to apply during color reduction.</param>
		public void ColorDepth(int bitsPerPixel, PaletteType paletteType, DitherType ditherType)
		{
			SafetyChecks();
			if (!(bitsPerPixel == 1 || bitsPerPixel == 4 || bitsPerPixel == 8 || bitsPerPixel == 24))
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Bits: {0}, bits must be 1, 4, 8, or 24", bitsPerPixel);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ( (_error = (WorkerImports.IX_ColorDepth(_image._imagePointer, this.ProcessorId, bitsPerPixel, paletteType, ditherType))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts the hue, saturation, and luminance of an image.</summary>
		/// <param name="adjustType">Adjust mode type.</param>
		/// <param name="hue">Hue value - changes the tint of the colors in an image (range is -100 to 100 for AdjustType.Percent and -360 to 360 for AdjustType.Absolute).</param>
		/// <param name="saturation">Saturation value - changes the amount of color in an image or the difference between the hues in an image (range is -100 to 100 for AdjustType.Percent and -360 to 360 for AdjustType.Absolute).</param>
		/// <param name="luminance">Luminance value - changes the brightness or the weight of the white in the colors of an image (range is -100 to 100 for AdjustType.Percent and -360 to 360 for AdjustType.Absolute).</param>
		public void AdjustHSL(AdjustType adjustType, int hue, int saturation, int luminance)
		{
			SafetyChecks();
			int max = 0, min = 0;
			
			if (adjustType == AdjustType.AsPercent)
			{
				max = 100; 
				min = -100;
			}
			else
			{
				max = 360;
				min = -360;
			}

			if ( hue > max || hue < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid hue: {0}, range is {1} to {2}", hue, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (saturation > max || saturation < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid saturation: {0}, range is {1} to {2}", saturation, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (luminance > max || luminance < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid luminance: {0}, range is {1} to {2}", luminance, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = WorkerImports.IX_AdjustHSL(_image._imagePointer, this.ProcessorId, adjustType, hue, saturation, luminance)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts the red, green, and blue values of an image.</summary>
		/// <param name="adjustType">Adjust mode type.</param>
		/// <param name="red">Red change intensity (in range of -100 to 100 for AdjustType.Percent and -255 to 255 for AdjustType.Absolute).</param>
		/// <param name="green">Green change intensity (in range of -100 to 100 for AdjustType.Percent and -255 to 255 for AdjustType.Absolute).</param>
		/// <param name="blue">Blue change intensity (in range of -100 to 100 for AdjustType.Percent and -255 to 255 for AdjustType.Absolute).</param>
		public void AdjustRGB(AdjustType adjustType, int red, int green, int blue)
		{
			SafetyChecks();
			
			int max = 100;
			int min = 0;
			
			if (adjustType == AdjustType.AsPercent)
			{
				max = 100; 
				min = -100;
			}
			else
			{
				max = 255;
				min = -255;
			}

			if (red > max || red < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid red: {0}, range is {1} to {2}", red, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (green > max || green < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid green: {0}, range is {1} to {2}", green, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (blue > max || blue < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid blue: {0}, range is {1} to {2}", blue, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = WorkerImports.IX_AdjustRGB(_image._imagePointer, this.ProcessorId, adjustType, red, green, blue)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>Apply grayscale Transform on grayscale image by modifying image attributes 
		/// </summary>
		/// <param name="brightness">adjustment value for image brightness (-100 to 100)</param>
		/// <param name="contrast">adjustment value for image contrast (-100 to 100)</param>
		public void ApplyGrayscaleTransform(int brightness, int contrast)
		{
			SafetyChecks();
			if ( (_error = WorkerImports.IX_ApplyGrayscaleStandard(_image._imagePointer, this.ProcessorId, brightness, contrast)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Apply grayscale Transform on grayscale image by modifying image attributes
		/// </summary>
		/// <param name="medical">Medical</param>
		public void ApplyGrayscaleTransform(Medical medical)
		{
			SafetyChecks();

			object modality_table = medical._modalityLookupTable._table;
			int  modality_table_size = 0;
			object voi_table = medical._valuesOfInterestLookupTable._table;
			int  voi_table_size = 0;
			if (medical._modalityLookupTable._table != null)
				modality_table_size =  medical._modalityLookupTable._table.Length;
			if (medical._valuesOfInterestLookupTable._table != null)
				voi_table_size =  medical._valuesOfInterestLookupTable._table.Length;

			if ((_error = (WorkerImports.IX_ApplyGrayscaleMedical(_image._imagePointer, this.ProcessorId, ref medical._data, ref medical._modalityLookupTable._data, ref modality_table, modality_table_size, 
				ref medical._valuesOfInterestLookupTable._data, ref voi_table, voi_table_size))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Use Color distributions in an image to count number of times a color occurs within an image</summary>
		/// <param name="color">color to search</param>
		/// <returns>count of the number of times a given color is present</returns>
		public System.Int64 ColorCount(System.Drawing.Color color)
		{
			SafetyChecks();
			UInt32 pColorCount = 0;
			System.Int64 result = 0;

			if ( (_error = (WorkerImports.IX_ColorCount(_image._imagePointer, this.ProcessorId, ColorTranslator.ToWin32(color), ref pColorCount))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}

			result = ((System.Int64)pColorCount) & 0xFFFFFFFFL;

			GC.KeepAlive(this);
			return result;
		}
		
		/// <summary>Use Color distributions in an image to count number of unique colors in an image</summary>
		/// <returns>count of unique colors in an image</returns>
		public System.Int64 UniqueColors()
		{
			SafetyChecks();
			UInt32 pColorsUnique = 0;
			System.Int64 result = 0;

			if ( (_error = (WorkerImports.IX_UniqueColors(_image._imagePointer, this.ProcessorId, ref pColorsUnique))) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			result = ((System.Int64)pColorsUnique) & 0xFFFFFFFFL;
			GC.KeepAlive(this);
			return result;
		}
	
		/// <summary>Replaces a color or color range in an image with a specified color
		/// </summary>
		///<param name="fromColor">from color to replace</param>
		///<param name="toColor">to color to replace</param>
		///<param name="replacementColor">replacement color</param>
		public void ReplaceColors(System.Drawing.Color fromColor, System.Drawing.Color toColor, System.Drawing.Color replacementColor)
		{
			SafetyChecks();

			int fromClr = ColorTranslator.ToWin32(fromColor);
			int toClr = ColorTranslator.ToWin32(toColor);
			int replacementClr = ColorTranslator.ToWin32(replacementColor);
			
			if ((_error = (WorkerImports.IX_ReplaceColors(_image._imagePointer, this.ProcessorId, fromClr, toClr, replacementClr))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		///	Use Color distributions in an image to count RGB color components
		/// </summary>
		///<param name="redCounts">the red counts</param>
		///<param name="greenCounts">the green counts</param>
		///<param name="blueCounts">the blue counts</param>
		public void RGBColorCount(out int[] redCounts, out int[] greenCounts, out int[] blueCounts)
		{
			SafetyChecks();
			
			redCounts = new int[256];
			greenCounts = new int[256];
			blueCounts = new int[256];
			
			if ((_error = (WorkerImports.IX_RGBColorCount(_image._imagePointer, this.ProcessorId, redCounts, greenCounts, blueCounts))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}

			GC.KeepAlive(redCounts);
			GC.KeepAlive(greenCounts);
			GC.KeepAlive(blueCounts);
			GC.KeepAlive(this);
		}

		/// <summary>Automatically crops superfluous parts of an image -  deletes edges from image if its color was modified through resizing.
		/// </summary>
		/// <param name="percentCrop">specifies the minimum percentage (0% to 100%) of the original image that must remain after cropping.</param>
		/// <param name="border">defines the amount of border space (in pixels) that must remain around the cropped image</param>
		public void AutoCrop(float percentCrop, Point border)
		{
			int max = int.MaxValue; 
			int min = 0;
			float floatMax = 1.0f;
			float floatMin = 0.0f;
			
			SafetyChecks();
			
			if (percentCrop > floatMax || percentCrop < floatMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid percentCrop: {0}, range is {1} to {2}", percentCrop, floatMin, floatMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (border.X > max || border.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid border.X: {0}, range is {1} to {2}", border.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (border.Y > max || border.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid border.Y: {0}, range is {1} to {2}", border.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = (WorkerImports.IX_AutoCrop(_image._imagePointer, this.ProcessorId, percentCrop, border))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>Crops selected borders (top, bottom, left and right) from an image.
		/// </summary>
		/// <param name="percentToCrop">specifies the percentage to crop.</param>
		/// <param name="cropType">specifies the borders to crop.</param>
		public void CropBorder(float percentToCrop, CropType cropType)
		{
			float floatMax = 1.0f;
			float floatMin = 0.0f;

			SafetyChecks();

			if (percentToCrop > floatMax || percentToCrop < floatMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid percentToCrop: {0}, range is {1} to {2}", percentToCrop, floatMin, floatMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ( (_error = WorkerImports.IX_CropBorder(_image._imagePointer, this.ProcessorId, percentToCrop, cropType)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>Crops an image to the specified rectangle.</summary>
		/// <param name="cropRectangle">Rectangle area to be cropped.</param>
		public void Crop(System.Drawing.Rectangle cropRectangle)
		{
			int max = int.MaxValue; 
			int min = 0;
			int minSize = 1; // 1 is the smallest valid width or height
			int minProcessorSize = 1; // 1 is the smallest valid height or width

			ProcessorRect rect;

			rect.x = cropRectangle.X;
			rect.y = cropRectangle.Y;
			rect.width = cropRectangle.Width;
			rect.height = cropRectangle.Height;

			SafetyChecks();

			if ( rect.width < minSize|| rect.width > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid cropRectangle.Width: {0}, valid range is from {1} to {2}", cropRectangle.Width, minSize, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if ( rect.height < minProcessorSize || rect.height > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid cropRectangle.Height: {0}, valid range is from {1} to {2}", cropRectangle.Height, minProcessorSize, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if ( (rect.x + rect.width) > max || rect.x < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid cropRectangle.X: {0} and/or cropRectangle.Width: {1} - valid range is from {2} to {3} for X to (X + Width)", cropRectangle.X, cropRectangle.Width, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if ((rect.y + rect.height) > max || rect.y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid cropRectangle.Y: {0 } and/or cropRectangle.Height: {1} - valid range is from {2} to {3} for Y to (Y + Height)", cropRectangle.Y, cropRectangle.Height, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = (WorkerImports.IX_Crop(_image._imagePointer, this.ProcessorId, rect))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Flips an image horizontally (left to right).</summary>
		public void Flip()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Flip(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Mirrors an image vertically.</summary>
		public void Mirror()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Mirror(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Negates an image.</summary>
		public void Negate()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Negate(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>Rotates an image.</summary>
		/// <param name="rotationAngle">Angle of rotation (in degrees).</param>
		public void Rotate(double rotationAngle)
		{
			double max = 360.0f; 
			double min = -360.0f;

			SafetyChecks();

			if (rotationAngle > max || rotationAngle < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid rotationAngle: {0}, range is {1} to {2}", rotationAngle, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorBadAngle, this.errmsg, argex);
			}

			if ( (_error = WorkerImports.IX_Rotate(_image._imagePointer, this.ProcessorId, rotationAngle)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Resizes an image.</summary>
		/// <param name="newSize">New size for image (in pixels).</param>
		/// <param name="resizeType">Type of resize used.</param>
		public void Resize(Size newSize, ResizeType resizeType)
		{
			// call with scaleResize flags defaulting to false
			this.Resize(newSize, resizeType, false , false );
		}

		/// <summary>Resizes an image.</summary>
		/// <param name="newSize">New size for image (in pixels).</param>
		/// <param name="resizeType">Type of resize used.</param>
		/// <param name="scaleResizeToGray">flag to scale-resize to gray or not</param>
		/// <param name="scaleResizePreserveBlack">flag to preserve black in scale-resize or not</param>
		public void Resize(Size newSize, ResizeType resizeType, bool scaleResizeToGray, bool scaleResizePreserveBlack)
		{
			int max = int.MaxValue; 
			int min = 0;
			SafetyChecks();

			if (newSize.Width > max || newSize.Width < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid newSize.Width: {0}, range is {1} to {2}", newSize.Width, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (newSize.Height > max || newSize.Height < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid newSize.Height: {0}, range is {1} to {2}", newSize.Height, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = WorkerImports.IX_Resize(_image._imagePointer, this.ProcessorId, newSize, resizeType, scaleResizeToGray , scaleResizePreserveBlack)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Feathers the edges of an image.</summary>
		/// <param name="blendPercent">How much the image should be feathered on each edge (range of 0 to 100).</param>
		public void Blend(int blendPercent)
		{
			int max = 100; 
			int min = 0;

			SafetyChecks();

			if (blendPercent > max || blendPercent < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid blendPercent: {0}, range is {1} to {2}", blendPercent, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ( (_error = WorkerImports.IX_Blend(_image._imagePointer, this.ProcessorId, blendPercent)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Create a simulated button with interactive states.</summary>
		/// <param name="style">Type of button style.</param>
		/// <param name="bevelWidth">Width of button bevel (for a pushbutton only).</param>
		/// <param name="bevelIntensity">Intensity of button bevel (for a pushbutton only).</param>
		public void Buttonize(ButtonStyle style, int bevelWidth, int bevelIntensity)
		{
			int max = 100; 
			int min = 1;
			SafetyChecks();

			if (bevelIntensity > max || bevelIntensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid bevelIntensity: {0}, range is {1} to {2}", bevelIntensity, min, max);

				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = WorkerImports.IX_Buttonize(_image._imagePointer, this.ProcessorId, style, bevelWidth, bevelIntensity)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Blurs an image.</summary>
		public void Blur()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Blur(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Softens and smooths an image.</summary>
		public void Diffuse()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Diffuse(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Thickens a gray or color image.</summary>
		public void Dilate()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Dilate(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Removes imperfections or spots in an image.</summary>
		public void Despeckle()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Despeckle(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts an image so it appears square.</summary>
		/// <param name="deskewType">Type of deskew.</param>
		public void Deskew(DeskewType deskewType)
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Deskew(_image._imagePointer, this.ProcessorId, deskewType))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts an image so it appears square.</summary> 
		public void Deskew()
		{
			SafetyChecks();
			DeskewType deskewType = DeskewType.Normal;
			if ((_error = (WorkerImports.IX_Deskew(_image._imagePointer, this.ProcessorId, deskewType))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Creates a 3-D effect by outlining the edges of an image in gray.</summary>
		public void Emboss()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Emboss(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Colorizes an image by distributing the color values in an image.</summary>
		public void Equalize()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Equalize(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Thins a gray or color image.</summary>
		public void Erode()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Erode(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Merges a source image into the current image.
		/// </summary>
		/// <param name="sourceImage">imagex image to merge with</param>
		/// <param name="mergeSize">merge size class</param>
		/// <param name="mergeStyle">merging style</param>
		/// <param name="transparent">transparency setting</param>
		/// <param name="transparentColor">color of transparency</param>
		/// <param name="mergePercentHigh">Maximum amount of Blending (how lighter the two images will blend)</param>
		/// <param name="mergePercentLow">minimum amount of blending (how darker the two images will blend)</param>
		public void Merge(ref ImageX sourceImage, MergeSize mergeSize, MergeStyle mergeStyle, bool transparent, System.Drawing.Color transparentColor, int mergePercentHigh, int mergePercentLow)
		{
			int max = 100; 
			int min = 0;
			
			SafetyChecks();

			if (mergePercentHigh < min || mergePercentHigh > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid mergePercentHigh: {0}, range is {1} to {2}", mergePercentHigh, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (mergePercentLow < min || mergePercentLow > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid mergePercentLow: {0}, range is {1} to {2}", mergePercentLow, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = (WorkerImports.IX_Merge(_image._imagePointer, sourceImage._imagePointer, this.ProcessorId, mergeSize, mergeStyle, transparent, ColorTranslator.ToOle(transparentColor), mergePercentHigh, mergePercentLow))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Produces an image that appears as though it is moving.</summary>
		/// <param name="intensity">Intensity of the motion effect (1 to 25).</param>
		/// <param name="velocityX">the x-axis motion speed</param>
		/// <param name="velocityY">the y-axis motion speed</param>
		public void MotionBlur(int intensity, int velocityX, int velocityY)
		{
			int max = 25; 
			int min = 1;

			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			max = 10;
			min = -10;
			if (velocityX > max || velocityX < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", velocityX, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (velocityY > max || velocityY < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", velocityY, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ( (_error = WorkerImports.IX_MotionBlur(_image._imagePointer, this.ProcessorId, intensity, velocityX, velocityY)) != Result.Ok )
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Smooths an image by eliminating specks.</summary>
		public void Median()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Median(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Produces an image that appears mottled or like stained glass, where the image consists
		/// of various patchy regions of flat colors.
		/// </summary>
		/// <param name="blockSize">Block size of mosaic effect - range is 1 to 63.</param>
		public void Mosaic(int blockSize)
		{
			int max = 63; 
			int min = 1;
			
			SafetyChecks();

			if (blockSize > max || blockSize < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid blockSize: {0}, range is {1} to {2}", blockSize, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = (WorkerImports.IX_Mosaic(_image._imagePointer, this.ProcessorId, blockSize))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adds static to an image.</summary>
		/// <param name="frequency">Frequency of noise in the image (1 to 20).</param>
		/// <param name="intensity">Intensity of noise in the image (1 to 255).</param>
		public void Noise(int frequency, int intensity)
		{
			int max = 255; 
			int min = 1;

			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			max = 20;
			min = 1;
			
			if (frequency > max || frequency < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid frequency: {0}, range is {1} to {2}", frequency, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = (WorkerImports.IX_Noise(_image._imagePointer, this.ProcessorId, frequency, intensity))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Draws an artist's sketch of an image, using black lines in front of a white background.</summary>
		public void Outline()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Outline(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Inverts an image <c>(ParabolicType.Inverting)</c> or <c>(create a band of ghost image
		/// around the objects in an image) (ParabolicType.Solarizing).</c>
		/// </summary>
		/// <param name="type">Type of effect used.</param>
		public void Parabolic(ParabolicType type)
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_Parabolic(_image._imagePointer, this.ProcessorId, type))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Makes an image appear like it is being viewed at an angle.</summary>
		/// <param name="perspectiveType">Type of perspective.</param> 
		/// <param name="percent">Amount to alter the perspective of an image (range is 0 to 100).</param>
		public void Perspective(PerspectiveType perspectiveType, int percent)
		{
			int max = 100; 
			int min = 0;

			SafetyChecks();


			if (percent > max || percent < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid percent: {0}, range is {1} to {2}", percent, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = (WorkerImports.IX_Perspective(_image._imagePointer, this.ProcessorId, perspectiveType, percent))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Distorts an image by pulling the pixels toward or away from the center.</summary>
		/// <param name="intensity">The intensity of the affect - a range of -100 to 100.</param>
		public void Pinch(int intensity)
		{
			int max = 100; 
			int min = -100;
			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
		
			if ((_error = (WorkerImports.IX_Pinch(_image._imagePointer, this.ProcessorId, intensity))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Creates an alternate, high impact image from a photo.</summary>
		/// <param name="numberOfLevels">number of posterization levels</param>
		public void Posterize(int numberOfLevels)
		{
			int max = 255; 
			int min = 2;
			SafetyChecks();

			if (numberOfLevels > max || numberOfLevels < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid numberOfLevels: {0}, range is {1} to {2}", numberOfLevels, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = (WorkerImports.IX_Posterize(_image._imagePointer, this.ProcessorId, numberOfLevels))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Warps an image using four bounding points.</summary>
		/// <param name="boundingPoint1">First point to perform the polynomial warp.</param>
		/// <param name="boundingPoint2">Second point to perform the polynomial warp.</param> 
		/// <param name="boundingPoint3">Third point to perform the polynomial warp.</param>
		/// <param name="boundingPoint4">Fourth point to perform the polynomial warp.</param>
		public void PolynomialWarp
			(System.Drawing.Point boundingPoint1, 
			System.Drawing.Point boundingPoint2, 
			System.Drawing.Point boundingPoint3, 
			System.Drawing.Point boundingPoint4)
		{
			int max = int.MaxValue; 
			int min = 0;
			SafetyChecks();

			if (boundingPoint1.X > max || boundingPoint1.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint1.X: {0}, range is {1} to {2}", boundingPoint1.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint1.Y > max || boundingPoint1.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint1.Y: {0}, range is {1} to {2}", boundingPoint1.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint2.X > max || boundingPoint2.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint2.X: {0}, range is {1} to {2}", boundingPoint2.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint2.Y > max || boundingPoint2.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint2.Y: {0}, range is {1} to {2}", boundingPoint2.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint2.X > max || boundingPoint2.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint2.X: {0}, range is {1} to {2}", boundingPoint2.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint2.Y > max || boundingPoint2.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint2.Y: {0}, range is {1} to {2}", boundingPoint2.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint3.X > max || boundingPoint3.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint3.X: {0}, range is {1} to {2}", boundingPoint3.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint3.Y > max || boundingPoint3.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint3.Y: {0}, range is {1} to {2}", boundingPoint3.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint4.X > max || boundingPoint4.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint4.X: {0}, range is {1} to {2}", boundingPoint4.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (boundingPoint4.Y > max || boundingPoint4.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid boundingPoint4.Y: {0}, range is {1} to {2}", boundingPoint4.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = (WorkerImports.IX_PolynomialWarp(_image._imagePointer, this.ProcessorId, boundingPoint1, boundingPoint2, boundingPoint3, boundingPoint4))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>Removes the dust defect in the image.</summary>
		/// <param name="defectThreshold">If the RemoveDefectType.Dust is selected, this param specifies
		/// the dust filter threshold (-255 to 255; use 12-25 as a starting point).</param>
		/// <param name="defectFilterAdjustment">If the RemoveDefectType.Dust is selected, this param 
		/// specifies the dust filter adjustment (-6 to 2; use 0 as a starting point).</param>
		/// <param name="defectSmoothingAdjustment">If the RemoveDefectType.Dust is selected, this param
		/// specifies the smoothing adjustment (-5 to 100; see smoothing table under remarks).</param>
		/// <param name="defectType">Type of defect.</param>
		public void RemoveDust(int defectThreshold, int defectFilterAdjustment, int defectSmoothingAdjustment, DefectType defectType)
		{
			int max = 255; 
			int min = -255;

			SafetyChecks();

			if (defectThreshold > max || defectThreshold < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid defectThreshold: {0}, range is {1} to {2}", defectThreshold, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			max = 2; 
			min = -6;
			if (defectFilterAdjustment > max || defectFilterAdjustment < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid defectFilterAdjustment: {0}, range is {1} to {2}", defectFilterAdjustment, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			max = 100; 
			min = -5;
			if (defectSmoothingAdjustment > max || defectSmoothingAdjustment < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid defectSmoothingAdjustment: {0}, range is {1} to {2}", defectSmoothingAdjustment, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = (WorkerImports.IX_RemoveDust(_image._imagePointer, this.ProcessorId, defectThreshold, defectFilterAdjustment, defectSmoothingAdjustment, defectType))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Removes the scratches defect in an image.</summary>
		/// <param name="scratchStartingPoint">Point in the image indicating the starting point of the
		/// scratch (RemoveDefectType.ScratchesPreview and RemoveDefectType.Scratches only).</param>
		/// <param name="scratchEndingPoint">Point in the image indicating the ending point of the
		/// scratch (RemoveDefectType.ScratchesPreview and RemoveDefectType.Scratches only).</param>
		/// <param name="scratchLineWidth">If the RemoveDefectType.Scratches option is selected, this param
		/// specifies the scratch line width (1 to 255).</param>
		/// <param name="scratchThreshold">If the RemoveDefectType.Scratches option is selected, this param
		/// specifies the scratch threshold (-255 to 255; use 12-25 as a starting point).</param>
		/// <param name="scratchFilterAdjustment">If the RemoveDefectType.Scratches option is selected, this param 
		/// specifies the scratch filter adjustment (-6 to 2; use 0 as a starting point).</param>
		/// <param name="scratchSmoothingAdjustment">If the RemoveDefectType.Scratches option is selected, this param 
		/// specifies the scratch smoothing adjustment (-5 to 100; see smoothing table under remarks).</param>
		/// <param name="scratchType">Type of scratch defect.</param>
		public void RemoveScratches(System.Drawing.Point scratchStartingPoint,
			System.Drawing.Point scratchEndingPoint,
			int scratchLineWidth,
			int scratchThreshold,
			int scratchFilterAdjustment,
			int scratchSmoothingAdjustment,
			DefectType scratchType)
		{
			int max = int.MaxValue;
			int min = 0;

			SafetyChecks();

			if (scratchStartingPoint.X > max || scratchStartingPoint.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchStartingPoint.X: {0}, range is {1} to {2}", scratchStartingPoint.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (scratchStartingPoint.Y > max || scratchStartingPoint.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchStartingPoint.Y: {0}, range is {1} to {2}", scratchStartingPoint.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (scratchEndingPoint.X > max || scratchEndingPoint.X < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchEndingPoint.X: {0}, range is {1} to {2}", scratchEndingPoint.X, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (scratchEndingPoint.Y > max || scratchEndingPoint.Y < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchEndingPoint.Y: {0}, range is {1} to {2}", scratchEndingPoint.Y, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (scratchStartingPoint == scratchEndingPoint)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Scratch starting and ending points can't be the same.");
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			min = 1;
			if (scratchLineWidth > max || scratchLineWidth < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchLineWidth: {0}, range is {1} to {2}", scratchLineWidth, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			max = 255; 
			min = -255;
			if (scratchThreshold > max || scratchThreshold < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchThreshold: {0}, range is {1} to {2}", scratchThreshold, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			max = 2;
			min = -6;
			if (scratchFilterAdjustment > max || scratchFilterAdjustment < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchFilterAdjustment: {0}, range is {1} to {2}", scratchFilterAdjustment, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			max = 100; 
			min = -5;
			if (scratchSmoothingAdjustment > max || scratchSmoothingAdjustment < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid scratchSmoothingAdjustment: {0}, range is {1} to {2}", scratchSmoothingAdjustment, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = (WorkerImports.IX_RemoveScratches(_image._imagePointer, this.ProcessorId, scratchStartingPoint, scratchEndingPoint, scratchLineWidth, scratchThreshold, scratchFilterAdjustment, scratchSmoothingAdjustment, scratchType))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Removes red eye effect in an image.</summary>
		/// <param name="precision">Defines the level of precision when matching a human eye.</param>
		/// <param name="eyeShade">Hue variations of the red eye color.</param>
		/// <param name="eyeGlare">Defines the level of glare in the pupil.</param>
		public void RemoveRedeye(RedeyePrecision precision, RedeyeShade eyeShade, RedeyeGlare eyeGlare)
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_RemoveRedeye(_image._imagePointer, this.ProcessorId, precision, eyeShade, eyeGlare))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}


		/// <summary>Automatically removes red eye effect in an image.</summary> 
		/// <param name="eyeShade">Hue variations of the red eye color.</param>
		/// <param name="eyeGlare">Defines the level of glare in the pupil.</param>
		/// <param name="bUseRedeyeRectangles">Allow the LEAD to use previously found regions or to re-search the image</param>
		public void AutoRemoveRedeye(RedeyeShade eyeShade, RedeyeGlare eyeGlare, bool bUseRedeyeRectangles)
		{
			SafetyChecks();
			int i;
			int num;
			int left;
			int top;
			int width;
			int height;
			int confidence;
			if (bUseRedeyeRectangles)
			{
				if (_redeyes!=null)
				{
					num=_redeyes.Count;
					if (num==0)
						ErrorHandler.HandleError(this, Result.ErrorInvalidOption);

					for (i=0; i<num; i++)
					{
						RedeyeRectangle redeye=(RedeyeRectangle)_redeyes[i];
						left=redeye.Xposition;
						top=redeye.Yposition;
						width=redeye.Width;
						height=redeye.Height;
						confidence=redeye.Confidence;

						if ((_error = (WorkerImports.IX_AddRedeyeRectangle(_image._imagePointer, this.ProcessorId, out left, left, top, width, height, confidence))) != Result.Ok)
						{
							ErrorHandler.HandleError(this, this._error);
						}
					}
				}
				else
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption);
			}

			if ((_error = (WorkerImports.IX_AutoRemoveRedeye(_image._imagePointer, this.ProcessorId, eyeShade, eyeGlare, bUseRedeyeRectangles))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}

			if (bUseRedeyeRectangles==false)
			{
				if (_redeyes!=null)
				{
					while (_redeyes.Count>0)
						_redeyes.RemoveRectangle(0);
				}
				else
					_redeyes = new RedeyeCollection();

				if ((_error = (WorkerImports.IX_GetRedeyeTotalCount(_image._imagePointer, this.ProcessorId, out num))) != Result.Ok)
				{
					ErrorHandler.HandleError(this, this._error);
				}
				for (i=0; i<num; i++)
				{
					RedeyeRectangle redeye=new RedeyeRectangle();

					if ((_error = (WorkerImports.IX_GetRedeyeRectangle(_image._imagePointer, this.ProcessorId, i, out left, out top, out width, out height, out confidence))) != Result.Ok)
					{
						ErrorHandler.HandleError(this, this._error);
					}
					redeye.Xposition=left;
					redeye.Yposition=top;
					redeye.Width=width;
					redeye.Height=height;
					redeye.Confidence=confidence;
					_redeyes.Add(redeye);
				}
				if ((_error = (WorkerImports.IX_DeleteAllRedeyeRectangles(_image._imagePointer, this.ProcessorId))) != Result.Ok)
				{
					ErrorHandler.HandleError(this, this._error);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>Get and set the eye collection</summary>
		[Browsable(false),DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RedeyeCollection Redeyes
		{
			get
			{
				return _redeyes;
			}
			set
			{
				_redeyes=value;
			}
		}

		/// <summary>Creates an image that appears as though it is viewed through an uneven or corrugated
		/// glass that distorts the pixels in the image.
		/// </summary>
		/// <param name="frequency">Frequency of the ripple (range is 1 to 100).</param>
		/// <param name="intensity">Intensity of ripple (range is -100 to 100).</param>
		/// <param name="direction">Direction of ripple.</param>
		public void Ripple(int frequency, int intensity, RippleDirection direction)
		{
			int max = 100; 
			int min = 1;
			SafetyChecks();

			if (frequency > max || frequency < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid frequency: {0}, range is {1} to {2}", frequency, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			max = 100; 
			min = -100;
			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = (WorkerImports.IX_Ripple(_image._imagePointer, this.ProcessorId, frequency, intensity, direction))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Sharpens an image by increasing contrast between the pixels.</summary>
		/// <param name="intensity">Intensity - 1 to 10.</param>
		public void Sharpen(int intensity)
		{
			SharpenFilter filter = SharpenFilter.SharpenFilter1;
			int max = DefaultProgressPercentValue; 
			int min = 1;
			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = (WorkerImports.IX_Sharpen(_image._imagePointer, this.ProcessorId, intensity, filter))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Sharpens an image by increasing contrast between the pixels.</summary>
		/// <param name="intensity">Intensity - 1 to 10.</param>
		/// <param name="filter">Filter type.</param>
		public void Sharpen(int intensity, SharpenFilter filter)
		{
			int max = DefaultProgressPercentValue; 
			int min = 1;

			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
	
			if ((_error = (WorkerImports.IX_Sharpen(_image._imagePointer, this.ProcessorId, intensity, filter))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Softens or blurs an image.</summary>
		/// <param name="intensity">Intensity of soften effect (1 to 10).</param>
		public void Soften(int intensity)
		{
			SoftenFilter filter = SoftenFilter.SoftenFilter0;
			int max = DefaultProgressPercentValue; 
			int min = 1;
			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = (WorkerImports.IX_Soften(_image._imagePointer, this.ProcessorId, intensity, filter))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Softens or blurs an image.</summary>
		/// <param name="intensity">Intensity of soften effect (1 to 10).</param> 
		/// <param name="filter">Filter type.</param> 
		public void Soften(int intensity, SoftenFilter filter)
		{
			int max = DefaultProgressPercentValue; 
			int min = 1;

			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = (WorkerImports.IX_Soften(_image._imagePointer, this.ProcessorId, intensity, filter))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Produces an outline image where the colored objects are replaced with white areas with black outlines.</summary>
		/// <param name="threshold">Defines the level of variation for the outline effect (range is 0 to 255).</param>
		public void Solarize(int threshold)
		{
			int max = 255; 
			int min = 0;
			SafetyChecks();

			if (threshold > max || threshold < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid threshold: {0}, range is {1} to {2}", threshold, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = (WorkerImports.IX_Solarize(_image._imagePointer, this.ProcessorId, threshold))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Creates a tornado or funnel effect on an image by swirling the pixels around the
		/// center of an image.
		/// </summary> 
		/// <param name="degrees">Degree of swirl.</param>
		public void Swirl(double degrees)
		{
			double max = 360.0f; 
			double min = 0.0f;
			SafetyChecks();

			if (degrees > max || degrees < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid degrees: {0}, range is {1} to {2}", degrees, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = (WorkerImports.IX_Swirl(_image._imagePointer, this.ProcessorId, degrees))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Produces a tiled image.</summary>
		/// <param name="tileSize">Size to tile image (in pixels).</param>
		public void Tile(Size tileSize)
		{
			int max = int.MaxValue;
			int min = 1;
			SafetyChecks();

			if (tileSize.Width > max || tileSize.Width < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid tileSize.Width: {0}, range is {1} to {2}", tileSize.Width, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			else if (tileSize.Height > max || tileSize.Height < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid  tileSize.Height: {0}, range is {1} to {2}", tileSize.Height, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = (WorkerImports.IX_Tile(_image._imagePointer, this.ProcessorId, tileSize))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Creates a twisting effect by making adjacent sections of the image appear to rotate.</summary>
		/// <param name="blockSize">Width of the square that defines the twisting effect for each section
		/// (range of 2 to 63).
		/// </param>
		/// <param name="rotation">Direction of rotation.</param>
		public void Twist(int blockSize, TwistRotation rotation)
		{
			int max = 63; 
			int min = 2;
			SafetyChecks();

			if (blockSize > max || blockSize < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid blockSize: {0}, range is {1} to {2}", blockSize, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = (WorkerImports.IX_Twist(_image._imagePointer, this.ProcessorId, blockSize, rotation))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

			
		
		/// <summary>Creates an image that appears to be increase in focus.</summary>
		/// <param name="intensity">Unsharpen intensity (1 to 10).</param>
		public void Unsharpen(int intensity)
		{
			UnsharpenFilter filter = UnsharpenFilter.UnsharpenFilter1;
			int max = DefaultProgressPercentValue; 
			int min = 1;

			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = (WorkerImports.IX_Unsharpen(_image._imagePointer, this.ProcessorId, intensity, filter))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Creates an image that appears to be increase in focus.</summary>
		/// <param name="intensity">Unsharpen intensity (1 to 10).</param> 
		/// <param name="filter">Filter type.</param> 
		public void Unsharpen(int intensity, UnsharpenFilter filter)
		{
			int max = DefaultProgressPercentValue; 
			int min = 1;

			SafetyChecks();

			if (intensity > max || intensity < min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid intensity: {0}, range is {1} to {2}", intensity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = (WorkerImports.IX_Unsharpen(_image._imagePointer, this.ProcessorId, intensity, filter))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>Sets or disables the region.</summary>
		/// <param name="region">Region to set or null to delete the current region. The region is copied 
		/// to an internal buffer so it is the responsibility of the caller to dispose of the passed region.</param>
		public void SetRegion(System.Drawing.Drawing2D.GraphicsPath region)
		{
			SafetyChecks();
			
			if (region != null)
			{
				System.Drawing.Drawing2D.GraphicsPath oldRegion = _region;
				_region = new System.Drawing.Drawing2D.GraphicsPath(region.PathPoints, region.PathTypes);
				if (oldRegion != null)
					oldRegion.Dispose();
				_region.CloseFigure();
				_region.Flatten();
				System.Drawing.Point point = new Point();
				System.Drawing.PointF[] points = _region.PathPoints;
	
				foreach (System.Drawing.PointF p in points)
				{
					point.X = (int)p.X;
					point.Y = (int)p.Y;

					WorkerImports.IX_RgnAddPoint(this.ProcessorId, point.X, point.Y);
				}
					
				this._bRgnEnabled = true;
				WorkerImports.IX_RgnCreate(this.ProcessorId);
					
			}
			else
			{
				if (_region != null)
					_region.Dispose();
				_region = region;
				this._bRgnEnabled = false;
				WorkerImports.IX_RgnDelete(this.ProcessorId);
			}


			WorkerImports.IX_GetIPArea(this.ProcessorId, out _bAreaEnabled);
			GC.KeepAlive(this);
		}

		/// <summary>Deletes the current region.</summary> 
		public void DeleteRegion()
		{
			Result error = Result.Ok;
			if ((error = WorkerImports.IX_RgnDelete(ProcessorId)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, error);
			}
			GC.KeepAlive(this);
		}
	
		/// <summary>Sets or disables the area.</summary> 
		/// <param name="boundingArea">A RectangleF structure specifying the area or [0,0,0,0] to disable the area.</param>
		public void SetArea(RectangleF boundingArea)
		{   
			if(boundingArea.X < 0 || boundingArea.Y < 0 || boundingArea.Width < 0 || boundingArea.Height < 0)
			{
				throw new ArgumentException("Please specify a rectangle with positive coordinates.");
			}
			_area = new Rectangle((int)boundingArea.X, (int)boundingArea.Y, (int) boundingArea.Width, (int) boundingArea.Height);
			if(_area.Width != 0 && _area.Height != 0)
			{
				_bAreaEnabled = true;
				WorkerImports.IX_Area(this.ProcessorId,_bAreaEnabled, _area.X, _area.Y , _area.Width, _area.Height);
			}
			else
			{
				_bAreaEnabled = false;
				WorkerImports.IX_SetIPArea(this.ProcessorId, _bAreaEnabled);
			}
			WorkerImports.IX_GetRgnEnabled(this.ProcessorId, out _bRgnEnabled);
			GC.KeepAlive(this);
		}

		
		/// <summary>Gets and sets whether the region is enabled.</summary>
		[DefaultValue(DefaultRgnEnabledValue), 
			Browsable(false), 
			Description("Gets and sets whether the region is enabled."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableRegion
		{
			get
			{
				return _bRgnEnabled;
			}
			set
			{
				this._bRgnEnabled = value;
				WorkerImports.IX_SetRgnEnabled(this.ProcessorId, value);
				WorkerImports.IX_GetIPArea(this.ProcessorId, out _bAreaEnabled);
				GC.KeepAlive(this);
			}
		}


		/// <summary>
		/// Gets and sets whether the area is enabled.
		/// </summary>
		[DefaultValue(DefaultAreaEnabledValue), 
			Browsable(false), 
			Description("Gets and sets whether the area is enabled."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool EnableArea
		{
			get
			{
				return _bAreaEnabled;
			}
			set
			{
				this._bAreaEnabled = value;
				WorkerImports.IX_SetIPArea(this.ProcessorId,value);
				WorkerImports.IX_GetRgnEnabled(this.ProcessorId, out _bRgnEnabled);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Gets and sets the contrast method to use.
		/// </summary>
		[DefaultValue(DefaultContrastMethodValue), 
			Description("Gets and sets the contrast method to use."),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), 
			Browsable(true), ]
		public ContrastMethod ContrastMethod
		{
			get
			{
				return this._contrastMethod;
			}
			set
			{
				this._contrastMethod = value;
				if(this.IsAttached)
				{
					WorkerImports.IX_SetContrastMethod(this.ProcessorId, value);
				}
				GC.KeepAlive(this);
			}
		}
		private IntPtr DefaultLogPaletteValue = IntPtr.Zero;
		private IntPtr _logPalette = IntPtr.Zero;

		/// <summary>
		/// Gets and sets the palette for use when the ColorDepth method is called.
		/// </summary>
		[Description("Gets and sets the palette for use when the ColorDepth method is called."), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(typeof(IntPtr), "Zero")]
		public IntPtr LogPalette
		{
			get 
			{
				return this._logPalette; 
			}
			set 
			{ 
				this._logPalette = value; 
				if (IsAttached)
					WorkerImports.IX_SetLogPaletteFile(ProcessorId, _logPalette);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Sets or disables the rectangular region.
		/// </summary>
		/// <param name="boundingArea">A RectangleF structure specifying the area or [0,0,0,0] to disable the area</param>
		/// <param name="regionType">Region_type specifies whether to use an inclusive or exclusive region</param>
		public void SetRegion(RectangleF boundingArea, RegionType regionType)
		{
			// Convert from Rectagle to ProcessorRect
			ProcessorRect rcBoundingArea;
			rcBoundingArea.x = (int)boundingArea.X;
			rcBoundingArea.y = (int)boundingArea.Y;
			rcBoundingArea.width = (int)boundingArea.Right;
			rcBoundingArea.height = (int)boundingArea.Bottom;

			WorkerImports.IX_RgnCreateFromRect(this.ProcessorId, rcBoundingArea, regionType);
			WorkerImports.IX_GetRgnEnabled(this.ProcessorId, out _bRgnEnabled);
			WorkerImports.IX_GetIPArea(this.ProcessorId, out _bAreaEnabled);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Gets and sets the background color.
		/// </summary>
		[
			Description("Gets and sets the background color."), 
			Browsable(true), 
			DesignerSerializationVisibility(DesignerSerializationVisibility.Visible) , 
			DefaultValue(typeof(System.Drawing.Color), "Black")
		]
		public System.Drawing.Color BackgroundColor
		{
			get
			{
				return this._bkgroundColor;
			}
			set
			{
				this._bkgroundColor = value;
				if (IsAttached)
					WorkerImports.IX_SetBackGroundColor(ProcessorId, ColorTranslator.ToWin32(value));
				GC.KeepAlive(this);
			}
		}

		/// <summary>Convolves an image with a user-defined matrix.</summary>
		/// <param name="nIPMatrixV">The array containing the elements of a 3 by 3 convolution matrix.</param>
		/// <param name="nIPMatrixD">The value by which the sum of the matrix multiplication is divided.</param>
		/// <param name="nIPMatrixI">The value added to the sum of the matrix multiplication.</param>
		public void Matrix(short[] nIPMatrixV, short nIPMatrixD, short nIPMatrixI)
		{ 
			int max = nIPMatrixV.GetLowerBound(0); 
			int min = nIPMatrixV.GetUpperBound(0); 

			SafetyChecks();

			if (max != 0 || min != 8)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Array Bounds: {0} to {1}, range is 0 to 8", max, min);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (nIPMatrixD < -999 || nIPMatrixD > 999 || nIPMatrixD == 0)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid nIPMatrixD parameter: {0}, range is -999 to 999, excluding 0.", nIPMatrixD);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (nIPMatrixI < 0 || nIPMatrixI > DefaultProgressPercentValue)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid nIPMatrixI parameter: {0}, range is from 0 to 10.", nIPMatrixI);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = (WorkerImports.IX_Matrix(_image._imagePointer, this.ProcessorId, nIPMatrixV, nIPMatrixD, nIPMatrixI))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
	
		internal void CheckParameter(string propertyName, int value, int minValue, int maxValue) 
		{
			if (value < minValue || value > maxValue) 
			{
				string error = string.Format( CultureInfo.CurrentUICulture,"Value should be greater than or equal to {0} and less than or equal to {1}", minValue, maxValue);
				throw new System.ArgumentOutOfRangeException(propertyName, error);
			}
		}

		/// <summary>Converts the current image to monochrome (black and white).</summary>
		/// <param name="mode">Binarization mode.</param>
		/// <param name="lowThreshold">The low threshold value</param>
		/// <param name="highThreshold">The high threshold value</param>
		/// <param name="gridAngle">The angle of rotation to use when in GridMask mode (0 to 360)</param>
		/// <param name="gridPitch">The pitch of lines to use when in GridMask mode (1 to 32)</param>
		/// <param name="eccentricity">The eccentricity to use when in Fixed mode (-256 to 256)</param>
		/// <param name="lceFactor">The local contrast enhancement factor (0 to 255)</param>
		/// <param name="blur">Blur</param>
		public void Binarize(BinarizeMode mode, int lowThreshold, int highThreshold, int gridAngle, int gridPitch, int eccentricity, int lceFactor, BinarizeBlur blur)
		{
			int max = 255; 
			int min = 0;
			SafetyChecks();

			this._mode = mode;
			this._blur = blur;

			if (lowThreshold < min || lowThreshold > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid lowThreshold: {0}, range is {1} to {2}", lowThreshold, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			this._lowThreshold = lowThreshold;
			if (highThreshold < lowThreshold || highThreshold > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid highThreshold: {0}, range is {1} to {2}", highThreshold, lowThreshold, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			this._highThreshold = highThreshold;
			if (lceFactor < min || lceFactor > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid lceFactor: {0}, range is {1} to {2}", lceFactor, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			this._lceFactor = lceFactor;

			max = 360; 
			if (gridAngle < min || gridAngle > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid gridAngle: {0}, range is {1} to {2}", gridAngle, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			this._gridAngle = gridAngle;

			max = 32; 
			min = 1;
			if (gridPitch < min || gridPitch > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid gridPitch: {0}, range is {1} to {2}", gridPitch, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			this._gridPitch = gridPitch;

			max = 256; 
			min = -256;
			if (eccentricity < min || eccentricity > max)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid eccentricity: {0}, range is {1} to {2}", eccentricity, min, max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			this._eccentricity = eccentricity;
			
			if ((_error = WorkerImports.IX_Binarize(_image._imagePointer, this.ProcessorId, mode, lowThreshold, highThreshold, gridAngle, gridPitch, eccentricity, lceFactor, blur)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Performs a best fit threshold of an image.</summary>
		public void AutoBinarize()
		{
			SafetyChecks();

			if ((_error = WorkerImports.IX_AutoBinarize(_image._imagePointer, this.ProcessorId, out this._mode, out this._lowThreshold, out this._highThreshold, out this._gridAngle, out this._gridPitch, out this._eccentricity, out this._lceFactor, out this._blur)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Performs a best fit threshold of an image, using an experimental algorithm.</summary>
		public void AutoBinarize2()
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AutoBinarize2(_image._imagePointer, this.ProcessorId)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Gets the binarize mode used in AutoBinarize or Binarize.</summary>
		[Browsable(false), Description("Gets the binarize mode used in AutoBinarize or Binarize.")]
		public BinarizeMode BinarizeMode 
		{
			get {return _mode;}
		}

		/// <summary>Gets the low threshold value set by the AutoBinarize or Binarize methods.</summary>
		[Browsable(false), Description("Gets the low threshold value set by the AutoBinarize or Binarize methods.")]
		public int BinarizeLowThreshold
		{
			get {return _lowThreshold;}
		}

		/// <summary>Gets the high threshold value set by the AutoBinarize or Binarize methods.</summary>
		[Browsable(false), Description("Gets the high threshold value set by the AutoBinarize or Binarize methods.")]
		public int BinarizeHighThreshold
		{
			get {return _highThreshold;}
		}

		/// <summary>Gets the grid angle value set by the AutoBinarize or Binarize methods.</summary>
		[Browsable(false), Description("Gets the grid angle value set by the AutoBinarize or Binarize methods.")]
		public int BinarizeGridAngle
		{
			get {return _gridAngle;}
		}

		/// <summary>Gets the grid pitch value set by the AutoBinarize or Binarize methods.</summary>
		[Browsable(false), Description("Gets the grid pitch value set by the AutoBinarize or Binarize methods.")]
		public int BinarizeGridPitch
		{
			get {return _gridPitch;}
		}

		/// <summary>Gets the eccentricity value set by the AutoBinarize or Binarize methods.</summary>
		[Browsable(false), Description("Gets the eccentricity value set by the AutoBinarize or Binarize methods.")]
		public int BinarizeEccentricity
		{
			get {return _eccentricity;}
		}

		/// <summary>Gets the local contrast enhancement factor set by AutoBinarize or Binarize methods.</summary>
		[Browsable(false), Description("Gets the local contrast enhancement factor set by AutoBinarize or Binarize methods.")]
		public int BinarizeLceFactor
		{
			get {return _lceFactor;}
		}

		/// <summary>Gets the blur value set by the AutoBinarize or Binarize methods.</summary>
		[Browsable(false), Description("Gets the blur value set by the AutoBinarize or Binarize methods.")]
		public BinarizeBlur BinarizeBlur
		{
			get {return _blur;}
		}

		/// <summary>Splits up an image into individual pieces.</summary>
		/// <remarks>
		/// <para>This method allocates 4 handles in hPlane1 through hPlane4 that must be deallocated by the user
		/// with the Win32 DeleteObject() API.</para>
		/// </remarks>
		/// <param name="enumIPSeparationType">Type of separation process to use.</param>
		/// <param name="hPlane1">From enumIP_Separation_Type, this property determines the following:
		/// Rgb - First color plane (Red).
		/// Cmyk - First color plane (Cyan).
		/// Lab - Luminance channel.
		/// Yuv - Y channel.
		/// </param>
		/// <param name="hPlane2">From enumIP_Separation_Type, this property determines the following:
		/// Rgb - Second color plane (Green).
		/// Cmyk - Second color plane (Magenta).
		/// Lab - a channel.
		/// Yuv - U channel.
		/// </param>
		/// <param name="hPlane3">From enumIP_Separation_Type, this property determines the following:
		/// Rgb - Third color plane (Blue).
		/// Cmyk - Third color plane(Yellow).
		/// Lab - b channel.
		/// Yuv - V channel.
		/// </param>
		/// <param name="hPlane4">From enumIP_Separation_Type, this property determines the following:
		/// Cmyk - Fourth color plane(Black).
		/// Rgba - Fourth color plane(Alpha).
		/// </param>
		public void ColorSeparation(SeparationType enumIPSeparationType, out IntPtr hPlane1, out IntPtr hPlane2, out IntPtr hPlane3, out IntPtr hPlane4)
		{
			SafetyChecks();
			// Note, interop converts SeparationType enumeration value to IP_SEPARATION_TYPE type.
			if ((_error = WorkerImports.IX_ColorSeparation(_image._imagePointer, this.ProcessorId, 
				enumIPSeparationType, out hPlane1, out hPlane2, out hPlane3, out hPlane4)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

	
		/// <summary>Splits up an image into individual pieces.</summary>
		/// <remarks>The results are stored in four grayscale System.Drawing.Bitmaps. Any
		/// existing objects that are presented with this interface will be disposed.
		/// </remarks>
		/// <param name="enumIPSeparationType">Type of separation process to use.</param>
		/// <param name="bitmap1">From enumIP_Separation_Type, this property determines the following:
		/// Rgb - First color plane (Red).
		/// Cmyk - First color plane (Cyan).
		/// Lab - Luminance channel.
		/// Yuv - Y channel.
		/// </param>
		/// <param name="bitmap2">From enumIP_Separation_Type, this property determines the following:
		/// Rgb - Second color plane (Green).
		/// Cmyk - Second color plane (Magenta).
		/// Lab - a channel.
		/// Yuv - U channel.
		/// </param>
		/// <param name="bitmap3">From enumIP_Separation_Type, this property determines the following:
		/// Rgb - Third color plane (Blue).
		/// Cmyk - Third color plane(Yellow).
		/// Lab - b channel.
		/// Yuv - V channel.
		/// </param>
		/// <param name="bitmap4">From enumIP_Separation_Type, this property determines the following:
		/// Cmyk - Fourth color plane(Black).
		/// Rgba - Fourth color plane(Alpha).
		/// </param>
		public void ColorSeparation(SeparationType enumIPSeparationType, out Bitmap bitmap1, out Bitmap bitmap2, 
			out Bitmap bitmap3, out Bitmap bitmap4)
		{
			IntPtr hPlane1;
			IntPtr hPlane2;
			IntPtr hPlane3;
			IntPtr hPlane4;
			ColorSeparation(enumIPSeparationType, out hPlane1, out hPlane2, out hPlane3, out hPlane4);
			bitmap1 = System.Drawing.Image.FromHbitmap(hPlane1);
			WorkerImports.IX_DisposeGDIResource(hPlane1);
			bitmap2 = System.Drawing.Image.FromHbitmap(hPlane2);
			WorkerImports.IX_DisposeGDIResource(hPlane2);
			bitmap3 = System.Drawing.Image.FromHbitmap(hPlane3);
			WorkerImports.IX_DisposeGDIResource(hPlane3);
			if (enumIPSeparationType == SeparationType.Rgba || enumIPSeparationType == SeparationType.Cmyk)
			{
				bitmap4 = System.Drawing.Image.FromHbitmap(hPlane4);
				WorkerImports.IX_DisposeGDIResource(hPlane4);
			}
			else
			{
				bitmap4 = null;
			}
			GC.KeepAlive(this);
		}

		/// <summary>Takes each of the component color planes and puts them together into an 
		/// image of the specified type and stores them in the Image
		/// </summary>
		/// <param name="nJoinType">Type of join operation.</param>
		/// <param name="hPlane1">Handle to color plane for first color plane. <para>RGB - First color plane (Red).</para>
		/// <para>CMYK - First color plane (Cyan).</para>
		/// <para>LAB  - Luminance channel.</para>
		/// <para>YUV  - Y channel.</para>
		/// </param>
		/// <param name="hPlane2">Handle to color plane for second color plane. <para>RGB - Second color plane (Green).</para>
		/// <para> CMYK - Second color plane (Magenta).</para>
		/// <para> LAB  - a channel.</para>
		/// <para>YUV  - U channel.</para>
		/// </param>
		/// <param name="hPlane3">Handle to color plane for third color plane. <para> RGB - Third color plane (Blue).</para>
		/// <para> CMYK - Third color plane(Yellow).</para>
		/// <para> LAB  - b channel.</para>
		/// <para> YUV  - V channel.</para>
		/// </param>
		/// <param name="hPlane4">Handle to color plane for fourth color plane. <para>CMYK - Fourth color plane(Black). Ignored for LAB and YUV modes.</para>
		/// <para>RGBA - Fourth color plane(Alpha).</para>
		/// </param>
		public void ColorJoin(JoinType nJoinType, IntPtr hPlane1, IntPtr hPlane2, IntPtr hPlane3, IntPtr hPlane4)
		{
			SafetyChecks();
			
			if (hPlane1 == (IntPtr)0)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid parameter hPlane1: {0}", hPlane1);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (hPlane2 == (IntPtr)0)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid parameter hPlane2: {0}", hPlane2);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (hPlane3 == (IntPtr)0)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid parameter hPlane3: {0}", hPlane3);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (hPlane4 == (IntPtr)0)
			{
				if (nJoinType == JoinType.Cmyk || nJoinType == JoinType.Argb)
				{
					this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid parameter hPlane4: {0}", hPlane4);
					ArgumentException argex = new ArgumentException(this.errmsg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
				}
			}
			
			if ((_error = WorkerImports.IX_ColorJoinHandle(_image._imagePointer, this.ProcessorId, 
				nJoinType, hPlane1, hPlane2, hPlane3, hPlane4)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}


		/// <summary>Takes each of the component color planes and puts them together into an 
		/// the specified bitmaps.
		/// </summary>
		/// <param name="nJoinType">Type of join operation.</param>
		/// <param name="bitmap1">RGB - First color plane (Red).
		/// <para>CMYK - First color plane (Cyan).</para>
		/// <para>LAB  - Luminance channel.</para>
		/// <para>YUV  - Y channel.</para>
		/// </param>
		/// <param name="bitmap2">RGB - Second color plane (Green).
		/// <para> CMYK - Second color plane (Magenta).</para>
		/// <para> LAB  - a channel.</para>
		/// <para>YUV  - U channel.</para>
		/// </param>
		/// <param name="bitmap3">RGB - Third color plane (Blue).
		/// <para> CMYK - Third color plane(Yellow).</para>
		/// <para> LAB  - b channel.</para>
		/// <para> YUV  - V channel.</para>
		/// </param>
		/// <param name="bitmap4">CMYK - Fourth color plane(Black). Ignored for LAB and YUV modes.
		/// <para>RGBA - Fourth color plane(Alpha).</para>
		/// </param>
		public void ColorJoin(JoinType nJoinType, Bitmap bitmap1, Bitmap bitmap2, Bitmap bitmap3, Bitmap bitmap4)
		{
			IntPtr ptr1 = IntPtr.Zero;
			IntPtr ptr2 = IntPtr.Zero;
			IntPtr ptr3 = IntPtr.Zero;
			IntPtr ptr4 = IntPtr.Zero;
	
			SafetyChecks();
			if (bitmap1.PixelFormat != PixelFormat.Format8bppIndexed)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid bitmap1 PixelFormat: {0}, should be: {1}", bitmap1.PixelFormat, PixelFormat.Format8bppIndexed);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (bitmap2.PixelFormat != PixelFormat.Format8bppIndexed)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid bitmap2 PixelFormat: {0}, should be: {1}", bitmap2.PixelFormat, PixelFormat.Format8bppIndexed);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (bitmap3.PixelFormat != PixelFormat.Format8bppIndexed)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid bitmap3 PixelFormat: {0}, should be: {1}", bitmap3.PixelFormat, PixelFormat.Format8bppIndexed);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (bitmap1.Width != bitmap2.Width || bitmap2.Width != bitmap3.Width)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid,  Widths are not equal: {0}, {1}, {2}", bitmap1.Width, bitmap2.Width, bitmap3.Width);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (bitmap1.Height != bitmap2.Height || bitmap2.Height != bitmap3.Height)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid,  Heights are not equal: {0}, {1}, {2}", bitmap1.Height, bitmap2.Height, bitmap3.Height);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if (nJoinType == JoinType.Argb || nJoinType == JoinType.Cmyk )
			{
				if (bitmap4.PixelFormat != PixelFormat.Format8bppIndexed)
				{
					this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid bitmap4 PixelFormat: {0}, should be: {1}", bitmap4.PixelFormat, PixelFormat.Format8bppIndexed);
					ArgumentException argex = new ArgumentException(this.errmsg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
				}
				if (bitmap1.Width != bitmap4.Width || bitmap1.Height != bitmap4.Height)
				{
					this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid,  Width or Heights are not equal: {0}, {1}, {2}, {3}", bitmap1.Width, bitmap4.Width, bitmap1.Height, bitmap4.Height);
					ArgumentException argex = new ArgumentException(this.errmsg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
				}
			}
			
			BitmapData bitmapData4 = null;
			Rectangle rect= new Rectangle (0, 0, bitmap1.Width, bitmap1.Height);
			BitmapData bitmapData1 = bitmap1.LockBits (rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
			ptr1 = bitmapData1.Scan0;
			BitmapData bitmapData2 = bitmap2.LockBits (rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
			ptr2 = bitmapData2.Scan0;
			BitmapData bitmapData3 = bitmap3.LockBits (rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
			ptr3 = bitmapData3.Scan0;
			if (nJoinType == JoinType.Argb || nJoinType == JoinType.Cmyk )
			{
				bitmapData4 = bitmap4.LockBits (rect, ImageLockMode.ReadWrite, PixelFormat.Format8bppIndexed);
				ptr4 = bitmapData4.Scan0;
			}
			
			if ((_error = WorkerImports.IX_ColorJoin(_image._imagePointer, this.ProcessorId, 
				nJoinType, bitmapData1.Width, bitmapData1.Height, bitmapData1.Stride, ptr1, ptr2, ptr3, ptr4)) != Result.Ok)
			{
				bitmap1.UnlockBits(bitmapData1);
				bitmap2.UnlockBits(bitmapData2);
				bitmap3.UnlockBits(bitmapData3);
				if (nJoinType == JoinType.Argb || nJoinType == JoinType.Cmyk )
				{
					bitmap4.UnlockBits(bitmapData4);
				}
				ErrorHandler.HandleError(this, this._error);
			}

			bitmap1.UnlockBits(bitmapData1);
			bitmap2.UnlockBits(bitmapData2);
			bitmap3.UnlockBits(bitmapData3);
			if (nJoinType == JoinType.Argb || nJoinType == JoinType.Cmyk )
			{
				bitmap4.UnlockBits(bitmapData4);
			}
			GC.KeepAlive(this);

		}

		#endregion

		#region The following properties are not in the interface.
		[Browsable(false)]
		public double RotationAngle
		{
			get
			{
				double actualRotationAngle;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPRotationAngle(_image._imagePointer, ProcessorId, out actualRotationAngle)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return actualRotationAngle;
			}
		}
		[Browsable(false)]
		public System.Int16 Confidence
		{
			get
			{
				System.Int16 pConfidence;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPConfidence(_image._imagePointer, ProcessorId, out pConfidence)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return pConfidence;
			}
		}
		[Browsable(false)]
		public System.Int16 Variation
		{
			get
			{
				System.Int16 pVariation;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPVariation(_image._imagePointer, ProcessorId, out pVariation)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return pVariation;
			}
		}
		[Browsable(false)]
		public bool ImageWasModified
		{
			get
			{
				bool imageModified;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPImageWasModified(_image._imagePointer, ProcessorId, out imageModified)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return imageModified;
			}
		}
		[Browsable(false)]
		public int CountOfLinesFound
		{
			get
			{
				int lines;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPCountOfLinesFound(_image._imagePointer, ProcessorId, out lines)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return lines;
			}
		}
		[Browsable(false)]
		public int CountOfObjectsFound
		{
			get
			{
				int objects;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPCountOfObjectsFound(_image._imagePointer, ProcessorId, out objects)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return objects;
			}
		}
		[Browsable(false)]
		public int CountOfSpecsFound
		{
			get
			{
				int specs;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPCountOfSpecsFound(_image._imagePointer, ProcessorId, out specs)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return specs;
			}
		}
		[Browsable(false)]
		public bool BlankPageDetected
		{
			get
			{
				bool blank;
				Result error = Result.Ok;
				SafetyChecks();
				if ((error = WorkerImports.IX_GetIPBlankPageDetected(_image._imagePointer, ProcessorId, out blank)) != Result.Ok)
				{
					ErrorHandler.HandleError(this, error);
				}
				GC.KeepAlive(this);
				return blank;
			}
		}
			
		/// <summary>
		/// This method will deskew a document with angles ranging from -5 degrees to +5 degrees.  Using a higher MinimumAngle and Confidence may produces unwanted results.
		/// </summary>
		/// <param name="MinimumAngle">MinimumAngle to deskew the document. max is 5.0, min is 0.0</param>
		/// <param name="MinimumConfidence">Minimum confidence to allow the deskew operation to take place</param>
		/// <param name="PadColor">Background color to use when the image is rotated and the image size changes.  Color cannot be anything other then Color.White and Color.Black.</param>
		/// <param name="MaintainOriginalSize">Maintains original image size, trims data that extends past the original size</param>
		/// <param name="Quality">Levels of multisampling for clarity on the rotated image. 1 = anti-aliasing off, 100 = Max quality</param>
		public void DocumentDeskew(double MinimumAngle, Int16 MinimumConfidence, System.Drawing.Color PadColor, bool MaintainOriginalSize, Int16 Quality)
		{ 
			double doubleMax = 5.0; 
			double doubleMin = 0.0;
			Int16 int16Max = 100;
			Int16 int16Min = 0;
			Int16 qualityMin = 1;

			SafetyChecks();
			
			if (MinimumAngle < doubleMin || MinimumAngle > doubleMax)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MinimumAngle: {0}, range is {1} to {2}", MinimumAngle, doubleMin, doubleMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (MinimumConfidence > int16Max || MinimumConfidence < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MinimumConfidence: {0}, range is {1} to {2}", MinimumConfidence, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (PadColor != Color.White && PadColor != Color.Black)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Color: {0}, valid values are only {1} and {2}", PadColor.ToString(), Color.White.ToString(), Color.Black.ToString());
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (Quality > int16Max || Quality < qualityMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Quality: {0}, range is {1} to {2}", Quality, qualityMin, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			int iPadColor = 0;
			if (PadColor == Color.White)
				iPadColor = int.MaxValue;

			if ((_error = WorkerImports.IX_DocumentDeskew(_image._imagePointer, this.ProcessorId, 
				MinimumAngle, MinimumConfidence, iPadColor, MaintainOriginalSize, Quality)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>
		/// This method will remove bits of data that exists in a document.
		/// </summary>
		/// <param name="SpeckWidth">Width of speck to use, a higher number may delete character data as well</param>
		/// <param name="SpeckHeight">Height of speck to use, a higher number may delete character data as well</param>
		public void DocumentDespeckle(Int16 SpeckWidth = 2, Int16 SpeckHeight = 2)
		{
			Int16 int16Max = 100;
			Int16 int16Min = 1;
			
			SafetyChecks();
			
			if (SpeckWidth > int16Max || SpeckWidth < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid SpeckWidth: {0}, range is {1} to {2}", SpeckWidth, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (SpeckHeight > int16Max || SpeckHeight < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid SpeckHeight: {0}, range is {1} to {2}", SpeckHeight, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			
			if ((_error = WorkerImports.IX_DocumentDespeckle(_image._imagePointer, this.ProcessorId, 
				SpeckWidth, SpeckHeight)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method reads lines from a document and attempts to remove them, it does not remove partial lines.
		/// </summary>
		/// <param name="MinLength">Minimum length of a line to be considered a line and removed.</param>
		/// <param name="MaxThickness">Maximum thickness of a line to be considered a line and removed.</param>
		/// <param name="MinAspectRatio">Minimum aspect ratio for a line to be console considered a line and removed.  The aspect ratio is (line length / line width).  For example: Aspect Ratio = ((390 - 50) / (63 - 53)) = 34.</param>
		/// <param name="MaxGap">Maximum gap in a line to be removed.</param>
		/// <param name="MaxCharRepairSize">Maximum char size to be repaired after the removal of line.  Character repair can be removed by setting this to 0</param>
		public void DocumentLineRemoval(int MinLength = 50, Int16 MaxThickness = 20, double MinAspectRatio = 10, Int16 MaxGap = 1, Int16 MaxCharRepairSize = 20)
		{
			Int32 int32Max = 20000;
			Int32 int32Min = 26;
			SafetyChecks();
			
			double doubleMax = 1000; 
			double doubleMin = 1;

			if (MinLength > int32Max || MinLength < int32Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MinLength: {0}, range is {1} to {2}", MinLength, int32Min, int32Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			int32Max = 50;
			int32Min = 1;
			if (MaxThickness > int32Max || MaxThickness < int32Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MaxThickness: {0}, range is {1} to {2}", MaxThickness, int32Min, int32Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			int32Max = 20;
			int32Min = 0;
			if (MaxGap > int32Max || MaxGap < int32Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MaxGap: {0}, range is {1} to {2}", MaxGap, int32Min, int32Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			int32Max = 100;
			int32Min = 0;
			if (MaxCharRepairSize > int32Max || MaxCharRepairSize < int32Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MaxCharRepairSize: {0}, range is {1} to {2}", MaxCharRepairSize, int32Min, int32Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (MinAspectRatio < doubleMin || MinAspectRatio > doubleMax)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MinAspectRatio: {0}, range is {1} to {2}", MinAspectRatio, doubleMin, doubleMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = WorkerImports.IX_DocumentLineRemoval(_image._imagePointer, this.ProcessorId, 
				(int)MinLength, MaxThickness, MinAspectRatio, MaxGap, MaxCharRepairSize)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method will dilate a document.
		/// </summary>
		/// <param name="Amount">How much dilation to perform on the document.</param>
		/// <param name="Direction">Which directions the dilation occurs.</param>
		public void DocumentDilate(Int16 Amount = 1, EnhancementDirection Direction = EnhancementDirection.All)
		{
			Int16 int16Max = 500;
			Int16 int16Min = 1;

			SafetyChecks();

			if (Amount > int16Max || Amount < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Amount: {0}, range is {1} to {2}", Amount, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = WorkerImports.IX_DocumentDilate(_image._imagePointer, this.ProcessorId, 
				Amount, Direction)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method will erode a document.
		/// </summary>
		/// <param name="Amount">How much erosion to perform on the document.</param>
		/// <param name="Direction">Which directions the erosion will produce the effect of thinning the image.</param>
		public void DocumentErode(Int16 Amount = 1, EnhancementDirection Direction = EnhancementDirection.All)
		{
			Int16 int16Max = 500;
			Int16 int16Min = 1;
			SafetyChecks();
			
			if (Amount > int16Max || Amount < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Amount: {0}, range is {1} to {2}", Amount, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = WorkerImports.IX_DocumentErode(_image._imagePointer, this.ProcessorId, 
				Amount, Direction)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method applies smoothing to the inside of an image after a document is zoomed
		/// </summary>
		public void DocumentZoomSmooth()
		{
			SafetyChecks();
			if ((_error = (WorkerImports.IX_DocumentZoomSmooth(_image._imagePointer, this.ProcessorId))) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method will slant a document between -70 and 70 degrees, it will expand the image by the sin(ShearAngle) * ImageHeight.
		/// </summary>
		/// <param name="ShearAngle">The slant of the document must be between -70 and 70.</param>
		/// <param name="PadColor">The background color to use when the image has to be resized.</param>
		/// <param name="ShearType">SOme shears work better then others, please refer to the Shear Type.</param>
		public void DocumentShear(double ShearAngle, System.Drawing.Color PadColor, ShearType ShearType)
		{
			double doubleMax = 70;
			double doubleMin = -70;
			SafetyChecks();
			if (ShearAngle < doubleMin || ShearAngle > doubleMax)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid ShearAngle: {0}, range is {1} to {2}", ShearAngle, doubleMin, doubleMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((_error = WorkerImports.IX_DocumentShear(_image._imagePointer, this.ProcessorId, ShearAngle, ColorTranslator.ToWin32(PadColor), ShearType)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method will remove specks from the document it does it by a creating a density map of the image, then getting pixel density on pixel and removing it if the density is below the MinDensity.
		/// </summary>
		/// <param name="Area">The portion of the document to attempt to despeck.</param>
		/// <param name="MinPixelCount">The minimum number of pixels for an object within the rectangle area to be considered a speck and deleted.</param>
		/// <param name="MaxPixelCount">The maximum number of pixels to decide if a object is a speck or not.</param>
		/// <param name="MinDensity">The minimum density percentage for general, non-rectangular specks to be removed, speck removal is primarily affected by MinPixelCount and MaxPixelCount.</param>
		public void DocumentBlobRemoval(Rectangle Area, Int32 MinPixelCount = 300, Int32 MaxPixelCount = 10000, Int16 MinDensity = 50)
		{
			Int32 int32Max = int.MaxValue; 
			Int32 int32Min = 1;
			SafetyChecks();
			
			if (MinPixelCount > int32Max || MinPixelCount < int32Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MinPixelCount: {0}, range is {1} to {2}", MinPixelCount, int32Min, int32Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (MaxPixelCount > int32Max || MaxPixelCount < int32Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MaxPixelCount: {0}, range is {1} to {2}", MaxPixelCount, int32Min, int32Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			Int32 int16Max = 100; 
			Int32 int16Min = 0;
			if (MinDensity > int16Max || MinDensity < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MinDensity: {0}, range is {1} to {2}", MinDensity, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if ((Area.Left != 0) || (Area.Top != 0))
			{
				if ((Area.Width == 0) || (Area.Height == 0))
				{
					this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Area, width and height must be greater than 0.");
					ArgumentException argex = new ArgumentException(this.errmsg);
					ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
				}
			}

			if ((_error = WorkerImports.IX_DocumentBlobRemoval(_image._imagePointer, this.ProcessorId, 
				Area, MinPixelCount, MaxPixelCount, MinDensity)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method will attempt to detect if a document is blank.
		/// </summary>
		/// <param name="Margin">The TopMargin, BottomMargin, LeftMargin and RightMargin to use when looking for blank space.</param>
		/// <param name="MinObjectDimension">The minimum number of pixels needed in a direction of an object to be considered an object, such as the width and the height.</param>
		/// <param name="GapFill">Removes the space between number and letter objects by looking at a GapFill number of pixels to the left and to the right of the current pixel to determine if there are more objects.</param>
		/// <param name="IgnoreBorder">If true, images with a border on all sides that are not cut off on the edges, will not be declared blank.</param>
		public void DocumentBlankPageDetect(Int32 Margin, Int32 MinObjectDimension, Int32 GapFill, Boolean IgnoreBorder)
		{
			Int32 marginMax = int.MaxValue; 
			Int32 marginMin = 0;
			SafetyChecks();
			
			if (Margin > marginMax || Margin < marginMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Margin: {0}, range is {1} to {2}", Margin, marginMin, marginMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (GapFill > marginMax || GapFill < marginMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid GapFill: {0}, range is {1} to {2}", GapFill, marginMin, marginMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			Int32 objectDimensionMax = int.MaxValue; 
			Int32 objectDimensionMin = 1;
			if (MinObjectDimension > objectDimensionMax || MinObjectDimension < objectDimensionMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid MinObjectDimension: {0}, range is {1} to {2}", MinObjectDimension, objectDimensionMin, objectDimensionMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = WorkerImports.IX_DocumentBlankPageDetect(_image._imagePointer, this.ProcessorId, 
				Margin, Margin, Margin, Margin, MinObjectDimension, GapFill, IgnoreBorder)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method will attempt to detect if a document is blank.
		/// </summary>
		/// <param name="LeftMargin">The number of pixels from the left to start looking for black pixels.</param>
		/// <param name="TopMargin">The number of pixels from the top to start looking for black pixels.</param>
		/// <param name="RightMargin">The number of pixels from the right to start looking for black pixels.</param>
		/// <param name="BottomMargin">The number of pixels from the bottom to start looking for black pixels.</param>
		/// <param name="MinObjectDimension">The minimum number of pixels needed in a direction of an object to be considered an object, such as the width and the height.</param>
		/// <param name="GapFill">Removes the space between number and letter objects by looking at a GapFill number of pixels to the left and to the right of the current pixel to determine if there are more objects. Default is 5.</param>
		/// <param name="IgnoreBorder">If true, images with a border on all sides that are not cut off on the edges, will not be declared black. Default is false.</param>
		public void DocumentBlankPageDetect(Int32 LeftMargin = 0, Int32 TopMargin = 0, Int32 RightMargin = 0, Int32 BottomMargin = 0, Int32 MinObjectDimension = 10, Int32 GapFill = 5, Boolean IgnoreBorder = false)
		{
			Int32 marginMax = int.MaxValue; 
			Int32 marginMin = 0;
			SafetyChecks();
			
			if (LeftMargin > marginMax || LeftMargin < marginMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Left Margin: {0}, range is {1} to {2}", LeftMargin, marginMin, marginMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (TopMargin > marginMax || TopMargin < marginMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Top Margin: {0}, range is {1} to {2}", TopMargin, marginMin, marginMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (RightMargin > marginMax || RightMargin < marginMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Right Margin: {0}, range is {1} to {2}", RightMargin, marginMin, marginMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (BottomMargin > marginMax || BottomMargin < marginMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid Bottom Margin: {0}, range is {1} to {2}", BottomMargin, marginMin, marginMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (GapFill > marginMax || GapFill < marginMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid GapFill: {0}, range is {1} to {2}", GapFill, marginMin, marginMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			Int32 objectDimensionMax = int.MaxValue; 
			Int32 objectDimensionMin = 1;
			if (MinObjectDimension > objectDimensionMax || MinObjectDimension < objectDimensionMin)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture, "Invalid MinObjectDimension: {0}, range is {1} to {2}", MinObjectDimension, objectDimensionMin, objectDimensionMax);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = WorkerImports.IX_DocumentBlankPageDetect(_image._imagePointer, this.ProcessorId, 
				LeftMargin, TopMargin, RightMargin, BottomMargin, MinObjectDimension, GapFill, IgnoreBorder)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		/// <summary>
		/// This method will Border Crop a document, this method is called LooseCrop in other methods.
		/// </summary>
		[System.Obsolete("This method is deprecated, use DocumentBorderCrop(bool) instead.")]
		public void DocumentBorderCrop()
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_DocumentBorderCrop(_image._imagePointer, this.ProcessorId, true)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// This method will Border Crop a document, this method is called LooseCrop in other methods.
		/// </summary>
		/// <param name="deskewBorder">The border to crop document(if true)</param>
		public void DocumentBorderCrop(bool deskewBorder = true)
		{
			SafetyChecks();

			if ((_error = WorkerImports.IX_DocumentBorderCrop(_image._imagePointer, this.ProcessorId, deskewBorder)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adjusts the colors in an image towards cyan, magenta, yellow or black.</summary>
		/// <param name="color">Value of specified color - in range of 0 (light) to 100 (dark).</param>
		/// <param name="red">Value of the red adjustment - in range of 0 (dark) to 100 (light).</param>
		/// <param name="green">Value of the green adjustment - in range of 0 (dark) to 100 (light).</param>
		/// <param name="blue">Value of the blue adjustment - in range of 0 (dark) to 100 (light).</param>
		public void AdjustColorBalance(Int16 color, Int16 red, Int16 green, Int16 blue)
		{ 
			SafetyChecks();
			Int16 int16Max = 100; 
			Int16 int16Min = 0;
			if (color > int16Max || color < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid color: {0}, range is {1} to {2}", color, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			int16Min = -100;
			if (red > int16Max || red < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid red: {0}, range is {1} to {2}", red, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (green > int16Max || green < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid green: {0}, range is {1} to {2}", green, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (blue > int16Max || blue < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid blue: {0}, range is {1} to {2}", blue, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = WorkerImports.IX_AdjustColorBalance(_image._imagePointer, this.ProcessorId, 
				color, red, green, blue)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Changes an image so the darkest and lightest portions - or extremes of an image - are 
		/// less drastic.
		/// </summary>
		/// <param name="shadows">Value of the shadows for the lightness adjustment - in range of 0 (dark) to 100 (light).</param>
		/// <param name="highlights">Value of the highlights for the lightness adjustment - in range of 0 (dark) to 100 (light).</param>
		public void AdjustLightness(Int16 shadows, Int16 highlights)
		{
			SafetyChecks();
			Int16 int16Max = 100; 
			Int16 int16Min = 0;
			if (shadows > int16Max || shadows < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid shadows: {0}, range is {1} to {2}", shadows, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}
			if (highlights > int16Max || highlights < int16Min)
			{
				this.errmsg = string.Format( CultureInfo.CurrentUICulture,"Invalid highlights: {0}, range is {1} to {2}", highlights, int16Min, int16Max);
				ArgumentException argex = new ArgumentException(this.errmsg);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, this.errmsg, argex);
			}

			if ((_error = WorkerImports.IX_AdjustLightness(_image._imagePointer, this.ProcessorId, 
				shadows, highlights)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
	

		/// <summary>Balances colors in an image.</summary>
		public void AutoColorBalance()
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AutoColorBalance(_image._imagePointer, this.ProcessorId)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Automatically lightens the shadows and solid colors in an image to improve contrast
		/// and brightness.
		/// </summary>
		public void AutoLightness()
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AutoLightness(_image._imagePointer, this.ProcessorId)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		/// <summary>Adds an external alpha channel to a non-alpha image.</summary>
		/// <param name="hPlane">Handle to alpha channel bitmap.</param>
		public void AlphaAdd(IntPtr hPlane) 
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AlphaAddHandle(_image._imagePointer, this.ProcessorId, hPlane)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Adds an external alpha channel to a non-alpha image.</summary>
		/// <param name="Plane">Alpha channel bitmap.</param> 
		public void AlphaAdd(Bitmap Plane) 
		{
			SafetyChecks();
			if(Plane.PixelFormat != PixelFormat.Format8bppIndexed)
			{
				ErrorHandler.HandleError(this, Result.ErrorInvalidFormat);
			}
			else
			{
				System.Drawing.Rectangle rect= new System.Drawing.Rectangle (0, 0, Plane.Width, Plane.Height);
				System.Drawing.Imaging.BitmapData bitmapData = Plane.LockBits (rect, ImageLockMode.ReadWrite, Plane.PixelFormat );
				
				if ((_error = WorkerImports.IX_AlphaAdd(_image._imagePointer, this.ProcessorId, 
					Plane.Width, Plane.Height, bitmapData.Stride, bitmapData.Scan0)) != Result.Ok)
				{
					Plane.UnlockBits(bitmapData);
					ErrorHandler.HandleError(this, this._error);
				}
				Plane.UnlockBits(bitmapData);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Splits an alpha channel from an alpha image.
		/// Before calling this method, you need to dispose of the image.
		/// </summary>
		/// <param name="hPlane">Handle to the alpha channel bitmap.</param>
		[System.Obsolete("This method is deprecated, use GetAlphaChannelAsHBitmap() instead.")]
		public void AlphaBitmapReturn(out IntPtr hPlane)
		{
			SafetyChecks();
			IntPtr unusedTransparentColor;
			if ((_error = WorkerImports.IX_AlphaBitmapReturn(this._image._imagePointer, this.ProcessorId, out hPlane, out unusedTransparentColor)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			// Don't free the hPlane parameter passed to this function.  That's newly created.
			WorkerImports.IX_DisposeGDIResource(unusedTransparentColor);
			GC.KeepAlive(this);
		}

		/// <summary>Splits an alpha channel from an alpha image.
		/// Before calling this method, you need to dispose of the image.
		/// </summary>
		/// <returns>Handle to the alpha channel bitmap.</returns>
		public IntPtr GetAlphaChannelAsHBitmap()
		{
			SafetyChecks();
			IntPtr unusedTransparentColor;
			IntPtr hPlaneResult;

			if ((_error = WorkerImports.IX_AlphaBitmapReturn(this._image._imagePointer, this.ProcessorId, out hPlaneResult, out unusedTransparentColor)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			// Don't free the hPlane parameter passed to this function.  That's newly created.
			WorkerImports.IX_DisposeGDIResource(unusedTransparentColor);

			GC.KeepAlive(this);
			return hPlaneResult;
		}

		/// <summary>Splits an alpha channel from an alpha image.</summary>
		/// <param name="ReturnBitmap">Alpha channel </param>
		[System.Obsolete("This method is deprecated, please use GetAlphaChannelAsBitmap() instead.")]
		public void AlphaBitmapReturn(out Bitmap ReturnBitmap) 
		{
			SafetyChecks();
			IntPtr hPlane;
			IntPtr hPal;
			
			if ((_error = WorkerImports.IX_AlphaBitmapReturn(this._image._imagePointer,
				this.ProcessorId, out hPlane, out hPal)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}

			ReturnBitmap = System.Drawing.Image.FromHbitmap(hPlane, hPal);

			WorkerImports.IX_DisposeGDIResource(hPlane);
			WorkerImports.IX_DisposeGDIResource(hPal);
			GC.KeepAlive(this);
		}

		/// <summary>Splits an alpha channel from an alpha image.</summary>
		/// <returns>Alpha channel </returns>
		public Bitmap GetAlphaChannelAsBitmap()
		{
			SafetyChecks();
			IntPtr hPlane;
			IntPtr hPal;
			
			if ((_error = WorkerImports.IX_AlphaBitmapReturn(this._image._imagePointer,
				this.ProcessorId, out hPlane, out hPal)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}

			Bitmap ReturnBitmap = System.Drawing.Image.FromHbitmap(hPlane, hPal);

			WorkerImports.IX_DisposeGDIResource(hPlane);
			WorkerImports.IX_DisposeGDIResource(hPal);
			GC.KeepAlive(this);
			return ReturnBitmap;
		}

		/// <summary>Removes an alpha channel from an alpha image.</summary>
		public void AlphaRemove() 
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AlphaRemove(_image._imagePointer, this.ProcessorId)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Sets the alpha value of a desired pixel.</summary>
		/// <param name="x">x position of the pixel.</param> 
		/// <param name="y">y position of the pixel.</param> 
		/// <param name="AlphaValue">Alpha value to set to a desired pixel.</param>
		public void AlphaSet(int x, int y, byte AlphaValue) 
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AlphaSet(_image._imagePointer, this.ProcessorId, x, y, AlphaValue)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Retrieves the current alpha value of a desired pixel.
		/// <para>This method has been deprecated.  Please call the AlphaGet(Int32, Int32) overload method which returns Byte.</para>
		/// </summary> 
		/// <param name="x">x position of mouse in client coordinates.</param> 
		/// <param name="y">y position of mouse in client coordinates.</param>
		/// <param name="pAlphaValue">Alpha value retrieved at the current mouse position.</param>
		[System.Obsolete("This method is deprecated, use the other AlphaGet(Int32, Int32) method instead.")]
		public void AlphaGet(int x, int y, out byte pAlphaValue) 
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AlphaGet(_image._imagePointer, this.ProcessorId, x, y, out pAlphaValue)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Retrieves the current alpha value of a desired pixel.</summary>
		/// <param name="x">x position of mouse in client coordinates.</param>
		/// <param name="y">y position of mouse in client coordinates.</param>
		/// <returns>Alpha value retrieved at the current mouse position.</returns>
		public byte AlphaGet(int x, int y)
		{
			SafetyChecks();

			byte temp;
			if ((_error = WorkerImports.IX_AlphaGet(_image._imagePointer, this.ProcessorId, x, y, out temp)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
			return temp;
		}

		/// <summary>Inverts an alpha channel.</summary>
		public void AlphaInvert() 
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AlphaInvert(_image._imagePointer, this.ProcessorId)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Floods an alpha channel.</summary>
		/// <param name="AlphaValue">Alpha value to flood with.</param> 
		public void AlphaFill(byte AlphaValue) 
		{
			SafetyChecks();
			
			if ((_error = WorkerImports.IX_AlphaFill(_image._imagePointer, this.ProcessorId, AlphaValue)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}

		/// <summary>Flattens an alpha channel.</summary>
		/// <param name="color">Flatten color.</param>
		public void AlphaFlatten(System.Drawing.Color color) 
		{
			SafetyChecks();

			int nColor = ColorTranslator.ToOle(color);
			
			if ((_error = WorkerImports.IX_AlphaFlatten(_image._imagePointer, this.ProcessorId, nColor)) != Result.Ok)
			{
				ErrorHandler.HandleError(this, this._error);
			}
			GC.KeepAlive(this);
		}
		
		#endregion

		#region Processor fields
		internal delegate void ProcessorEventsDelegate(ref EventData eventData);
		private string errmsg  =  string.Empty;
		/// <summary>
		/// Represents the method that will handle the ProgressEvent event.
		/// </summary>
		public delegate void ProgressEventHandler(object sender, ProgressEventArgs e);
		private ProcessorEventsDelegate _eventsDelegate = null;
		private ProgressEventHandler progressEventHandlerDelegate;
		private static object dllProtector = new object();
		#endregion
	}
}
