/*
 * Describes one loaded image to callers and carries its CAD layout and layer data between the
 * native worker and managed code. While a native image pointer is attached, each size, format or
 * colour property fetches a fresh description from the worker before returning; once detached, the
 * properties return the blank values set by InitializeData. CAD data moves in two directions.
 * UpdateFromQuery copies every layout and layer out of the native CAD object into managed lists
 * and then closes that object. AssembleCadDataforWorker later builds a new native object from
 * those lists, which CloseCadDataHandle or Dispose closes again through SafeCadHandle.
 */
using System;
using System.Collections;
using System.Security;
using System.Security.Permissions;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using Microsoft.Win32.SafeHandles;

namespace Drarivan.ImagXpressSdk
{
	/// <summary>
	///	**Summary**
	///	Safe handle wrapping the native CAD data object.
	///	</summary>
	[SecurityPermission(SecurityAction.Demand, UnmanagedCode = true)]
	[SecurityPermission(SecurityAction.InheritanceDemand, UnmanagedCode = true)]
	internal class SafeCadHandle : SafeHandleZeroOrMinusOneIsInvalid
	{
		/// <summary>
		/// Counts logical holders on top of the SafeHandle's own count. Only the step from 0 to 1
		/// calls DangerousAddRef, and only the step back to 0 calls DangerousRelease, so the
		/// runtime sees a single reference however many holders there are.
		/// </summary>
		private int _refCount;

		/// <summary>
		/// Owns its handle but starts with none; the base class treats a zero or minus-one value as
		/// invalid, so IsInvalid is true until a value is set.
		/// </summary>
		internal SafeCadHandle() : base(true)
		{
		}

		/// <summary>
		/// Ownership is claimed only for a non-zero pointer, and a zero pointer is never stored, so
		/// in that case the handle stays invalid.
		/// </summary>
		internal SafeCadHandle(IntPtr newHandle) : base(newHandle != IntPtr.Zero)
		{
			if(newHandle != IntPtr.Zero)
			{
				this.SetHandle(newHandle);
			}
		}

		[ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
		protected override bool ReleaseHandle()
		{
			bool released = false;
			if(!this.IsInvalid)
			{
				// Any exception from the native close is swallowed and reported as a false result.
				// Whether or not the close succeeded, the handle then goes through
				// SetHandleAsInvalid and the holder count is reset to 0.
				try
				{
					IntPtr cadData = this.DangerousGetHandle();
					released = WorkerImports.IX_CloseCadData(cadData);
				}
				catch
				{
				}
			}
			this.SetHandleAsInvalid();
			_refCount = 0;
			return released;
		}

		internal IntPtr CadHandle
		{
			get
			{
				// Both zero and minus-one come out as IntPtr.Zero, so callers need only compare
				// against zero.
				if(!this.IsInvalid)
				{
					return this.DangerousGetHandle();
				}
				return IntPtr.Zero;
			}
			set
			{
				// Any open native object is closed through ReleaseHandle before the new pointer is
				// stored; ImageXData assigns IntPtr.Zero to close its CAD data.
				if(!this.IsInvalid)
				{
					ReleaseHandle();
				}
				this.SetHandle(value);
			}
		}

		public int AddRefCount(ref bool success)
		{
			// Example on a valid handle: the first call runs DangerousAddRef and, if that
			// succeeds, takes the count from 0 to 1; the next two calls only confirm validity and
			// take it to 3. On an invalid handle that already has holders, success is false and
			// the count is unchanged.
			if(_refCount == 0)
			{
				this.DangerousAddRef(ref success);
			}
			else if(this.IsInvalid)
			{
				success = false;
			}
			else
			{
				success = true;
			}
			if(success)
			{
				_refCount++;
			}
			return _refCount;
		}

		public int DecrementRefCount()
		{
			// Decrementing from 0 is a no-op that returns 0. Otherwise, for example, 3 goes to 2
			// with no runtime call, and only the final step from 1 to 0 releases the single
			// DangerousAddRef reference, provided the handle is still valid.
			if(_refCount > 0)
			{
				_refCount--;
				if(!this.IsInvalid && _refCount == 0)
				{
					this.DangerousRelease();
				}
			}
			return _refCount;
		}
	}

	/// <summary>
	///	**Summary**
	///	The ImageXData object contains image data.
	///	</summary>
	///	<remarks>The ImageXData object contains image data such as height, width, byte depth, etc.
	///	Internally, a pointer is hold to the native DVC object that was allocated by the iWorks
	///	worker process.  Some information is valid after manual serialization.
	///	
	///	Properties of this object can be limited after calling various methods within the ImageX
	///	object such as <see cref="Decompress"/>, <see cref="ChangeColorDepth"/>.
	///	The ColorSpace property in particular can sometimes change after calling ChangeColorDepth,
	///	but it will not change after Decompress.
	///	</remarks>
	///	<example>
	///	Use the width and height properties from the ImageX object to create an appropriately sized PictureBox.
	///	<code lang="CS">
	///	imagX.Resolution = new Drarivan.ImagXpressSdk.Resolution(300, 300);
	///	PictureBox pBox = new PictureBox();
	///	this.Controls.Add(pBox);
	///	pBox.Width = imagX.ImageXData.Width;
	///	pBox.Height = imagX.ImageXData.Height;
	///	</code>
	///	</example>
	public class ImageXData : IDisposable
	{

		#region Internal Members
		/// <summary>
		/// Filled in place by IX_GetImageDescription through a ref argument on every attached
		/// property read, and reset by InitializeData.
		/// </summary>
		internal ImageXDataStructure _data;
		
		#endregion

		#region Private Members
		private bool disposed = false;
		private object lockThis = new object();
		private int _imageId;
		/// <summary>
		/// Non-zero means attached: RefreshData and PhotometricInterpretation call the worker only
		/// while this is set, and Release clears it.
		/// </summary>
		private IntPtr _imagePointer = IntPtr.Zero;
		/// <summary>
		/// The open native CAD object. _CadHandleValid is true while this class has one open that
		/// it must later close through CloseCadDataHandle or Dispose.
		/// </summary>
		internal SafeCadHandle _handle;
		internal int _layoutcount;
		internal int _layercount;
		internal int _cadFileType;
		internal int _cadVersion;
		internal int _currentLayout;
		internal int _currentLayer;
		internal CadUnit _cadUnit;
		internal bool _CadHandleValid;
		/// <summary>
		/// Becomes true once a query has copied at least one layout or layer;
		/// AssembleCadDataforWorker rebuilds native CAD data only when it is set.
		/// </summary>
		internal bool _HaveCadData;
		/// <summary>
		/// Managed copies indexed from 0 to the matching count minus one. They stay null when that
		/// count is zero, and Release clears and nulls them.
		/// </summary>
		private ArrayList _cadlayers;
		private ArrayList _cadlayouts;
		private Resolution resolution = new Resolution();

		#endregion

		/// <summary>
		///	**Summary**
		///	Default constructor.
		///	</summary>
		///	<remarks>The default constructor for ImageXData initializes an empty ImageXData object.
		///	</remarks>
		public ImageXData()
		{
			// Only this constructor creates a SafeCadHandle. The pointer-taking one leaves _handle
			// null, which UpdateFromQuery and AssembleCadDataforWorker cover by creating one on
			// demand.
			_handle = new SafeCadHandle();
			InitializeData();
		}

		/// <summary>
		///	**Summary**
		///	Initializes object.
		///	</summary>
		///	<remarks> Initializes ImageXData, specifically the resolution data values based on input values.
		///	</remarks>
		///	<param name="imageId">An integer value as the identifier of the image.</param>
		///	<param name="imagePointer">An integer value pointing to the image.</param>
		public ImageXData(int imageId, IntPtr imagePointer)
		{
			_imageId = imageId;
			_imagePointer = imagePointer;
			InitializeData();
			// Resolution is rebuilt from the native image after the blank defaults are set;
			// UpdateFromQuery replaces it again from the queried values.
			resolution = new Resolution(_imagePointer);
		}

		/// <summary>
		/// Returns the object to the blank state of a new instance, so later property reads see
		/// only InitializeData's defaults. _handle and _CadHandleValid are left alone; Dispose
		/// closes the CAD handle right after calling this.
		/// </summary>
		internal void Release()
		{
			_imageId = 0;
			_imagePointer = IntPtr.Zero;
			InitializeData();
			resolution.Detach();
			if(_cadlayers != null)
				_cadlayers.Clear();
			_cadlayers = null;
			if(_cadlayouts != null)
				_cadlayouts.Clear();
			_cadlayouts = null;
			_layoutcount = 0;
			_layercount = 0;
			_cadFileType = 0;
			_cadVersion = 0;
			_currentLayout = 0;
			_currentLayer = 0;
			_HaveCadData = false;
			_cadUnit = CadUnit.Undefined;
		}

		private void InitializeData()
		{	
			// These are the values every getter returns while no image is attached: zero sizes,
			// Unknown format and compression, Rgb colour space and a zero resolution in inches.
			_data.width = 0;
			_data.height = 0;
			_data.stride = 0; 
			_data.size = 0;
			_data.bitsPerPixel = 0;
			_data.format = ImageXFormat.Unknown;
			_data.compression = Compression.Unknown;
			_data.colorSpace = ColorSpace.Rgb;
			_data.progressive = false;
			_data.resolution = new ResolutionData();
			_data.resolution.dimensions = new SizeF(0.0F,0.0F);
			_data.resolution.units = GraphicsUnit.Inch;
		}

		internal ImageXDataStructure Data
		{
			get
			{
				return _data;
			}
		}

		/// <summary>
		///	**Summary**
		///	The finalizer for ImageXData.
		///	</summary>
		///	<remarks>The finalizer for ImageXData class - use the <see cref="Dispose"/> method in your code.
		///	</remarks>
		~ImageXData()
		{
			// Only marks the object disposed; the SafeCadHandle closes its own native object
			// when it is finalized.
			Dispose(false);
		}

		/// <summary>
		///	**Summary**
		///	Obtains PhotometricInterpretation Tag information if it exists.
		///	</summary>
		///	<remarks>The PhotometricInterpretation property gets the value of the ImageTage Value SampleFormat
		///	if such a value exists in the ImageTag structure.
		///	</remarks>
		public PhotometricInterpretation PhotometricInterpretation
		{
			get
			{
				PhotometricInterpretation pi = PhotometricInterpretation.None;
                if (_imagePointer != IntPtr.Zero)
                {
                    Result aResult = WorkerImports.IX_FirstTag(_imagePointer, 0);
                    // Walks every tag from IX_FirstTag until IX_NextTag returns anything but Ok.
                    // The loop does not stop at a match, so if several tags numbered 262 have type
                    // Short, the last one read decides the result; an empty array leaves the
                    // earlier value.
                    while (Result.Ok == aResult)
                    {
                        int tagNumber = WorkerImports.IX_GetTagNumber(_imagePointer);
                        TagTypes type = (TagTypes)WorkerImports.IX_GetTagType(_imagePointer);
                        if (tagNumber == 262 && type == TagTypes.Short)
                        {
                            Object data;
                            WorkerImports.IX_GetTagDataPtr(_imagePointer, out data);
                            ushort[] server = (ushort[])data;
                            if (server.Length > 0)
                                pi = (PhotometricInterpretation)server[0];
                        }
                        aResult = WorkerImports.IX_NextTag(_imagePointer);
                    }
                }
				return pi;
			}
		}

		/// <summary>
		///	**Summary**
		///	The width in pixels of the image.
		///	</summary>
		///	<remarks>The Width property holds the width of the image in pixels.
		///	</remarks>
		public int Width
		{
			get
			{
				// Every read of Width, Height, Stride and the other descriptive properties calls
				// the worker again, so reading two properties fetches the description twice; while
				// detached, the current values of _data are returned unchanged.
				RefreshData();
				return _data.width;
			}
		}

		/// <summary>
		///	**Summary**
		///	The height in pixels of the image.
		///	</summary>
		///	<remarks>The Height property holds the height of the image in pixels.
		///	</remarks>
		public int Height
		{
			get
			{
				RefreshData();
				return _data.height;
			}
		}

		/// <summary>
		///	**Summary**
		///	The stride value.
		///	</summary>
		///	<remarks>The Stride property holds the amount of memory needed to be allocated for
		///	each scanline in the image.
		///	</remarks>
		public int Stride
		{
			get
			{
				RefreshData();
				return _data.stride;
			}
		}

		/// <summary>
		///	**Summary**
		///	The size in bytes of the image.
		///	</summary>
		///	<remarks>The Size property holds the total amount of memory alloted for the image.
		///	</remarks>
		public int Size
		{
			get
			{
				RefreshData();
				return _data.size;
			}
		}

		/// <summary>
		///	**Summary**
		///	ImageXFormat of the loaded image.  Valid only after manual serialization.
		///	</summary>
		///	<remarks>The Format property holds the ImageXFormat of the loaded image.
		///	</remarks>
		public ImageXFormat Format
		{
			get
			{
				RefreshData();
				return _data.format;
			}
		}

		/// <summary>
		///	**Summary**
		///	Compression of the loaded image.
		///	</summary>
		///	<remarks>The Compression property holds the Compression setting of the loaded image.
		///	</remarks>
		public Compression Compression
		{
			get
			{
				RefreshData();
				return _data.compression;
			}
		}

		/// <summary>
		///	**Summary**
		///	The color space of the loaded image.
		///	</summary>
		///	<remarks>The ColorSpace property holds the ColorSpace setting of the loaded image.
		///	</remarks>
		public ColorSpace ColorSpace
		{
			get
			{
				RefreshData();
				return _data.colorSpace;
			}
		}

		/// <summary>
		///	**Summary**
		///	Determines if the loaded image is a progressive JPEG image.
		///	</summary>
		///	<remarks>The Progressive property determines if the loaded image is a progressive JPEG image.
		///	</remarks>
		public bool Progressive
		{
			get
			{
				RefreshData();
				return _data.progressive;
			}
		}

		/// <summary>
		///	**Summary**
		///	The Bits Per Pixel value of the loaded image.
		///	</summary>
		///	<remarks>The BitsPerPixel property holds the Bits Per Pixel value of the loaded image.
		///	</remarks>
		public int BitsPerPixel
		{
			get
			{
				RefreshData();
				return _data.bitsPerPixel;
			}
		}

		/// <summary>
		///	**Summary**
		///	Gets extra image data, including Cad Query Information.
		///	</summary>
		///	<remarks>The UpdateFromQuery method gets edtra image data, including Cad Query Information.
		///	
		///	This is an internal method that is called when the image data is populated into the ImageX object.
		///	</remarks>
		internal void UpdateFromQuery()
		{
			// Only CAD images have layouts or layers; for any other format, only the resolution at
			// the end is refreshed.
			if(_data.format == ImageXFormat.Cad)
			{
				if(_handle == null)
					_handle = new SafeCadHandle();
				// Expects _handle to already hold a native CAD object; with an invalid handle no
				// CAD field is touched.
				if(false == _handle.IsInvalid)
				{
					WorkerImports.IX_QueryCadFormat(_handle.CadHandle, out _cadFileType, 
						out _cadVersion, out _layercount, out _layoutcount, out _currentLayout);
					// The layouts and layers must be read before the handle is cleared below,
					// because RetrieveLayout and RetrieveLayer refuse an invalid handle.
					_CadHandleValid = true;
					if(_layoutcount > 0)
					{
						this._cadlayouts = new ArrayList();
						for(int idx = 0; idx < _layoutcount; idx++)
						{
							this._cadlayouts.Add(RetrieveLayout(idx));
						}
						// The image's CAD unit is taken from the first layout; with no layouts it
						// keeps its previous value, which is CadUnit.Undefined after Release.
						CadLayout layout = (CadLayout)this._cadlayouts[0];
						_cadUnit = layout.Unit;
					}
					if(_layercount > 0)
					{
						this._cadlayers = new ArrayList(_layercount);
						for(int idx = 0; idx < _layercount; idx++)
						{
							this._cadlayers.Add(RetrieveLayer(idx));
						}
					}
					// New Design modification to release object from unmanage memory
					_handle.CadHandle = IntPtr.Zero;
					// From here on only the managed copies remain, and AssembleCadDataforWorker
					// must create a new native object before the worker can use them again.
					_CadHandleValid = false;

					// Example: 2 layouts and 0 layers give two CadLayout entries, a null layer
					// list and _HaveCadData true. With 0 of each, the flag stays false and no
					// native object is rebuilt later.
					if(_layoutcount > 0 || _layercount > 0)
					{
						_HaveCadData = true;
					}
				}
			}
			// Built from the resolution fields in _data, so it reflects the last description
			// fetched from the worker.
			resolution = new Resolution(this._data.resolution.dimensions, this._data.resolution.units);
		}

		/// <summary>
		///	**Summary**
		///	Gets the resolution of the image in memory.
		///	</summary>
		///	<remarks>The Resolution property gets the ImageX object's Resolution value.
		///	This is used to set the scale in which to view or print the image.
		///	</remarks>
		///	<example>
		///	Returns the horizontal dots per inch resolution.
		///	<code lang="CS">		
		///	private float getHDPIResolution(ImageX imagX)
		///	{
		///		float hDPIResolution;
		///		hDPIResolution = imagX.ImageXData.Resolution.Dimensions.Width;
		///		return hDPIResolution;
		///	}
		///	</code>
		///	</example>
		public Resolution Resolution
		{
			get
			{
				return resolution;
			}
		}

		/// <summary>
		///	**Summary**
		///	Gets the status of the image pointer.
		///	</summary>
		///	<remarks>The IsAttached property gets the status of the image pointer.
		///	If the pointer is null, there is no image loaded into the ImageX object.
		///	</remarks>
		internal bool IsAttached
		{
			get
			{
				return(_imagePointer != IntPtr.Zero);
			}
		}

		/// <summary>
		///	**Summary**
		///	Gets the handle to CAD data.
		///	</summary>
		///	<remarks>The CadHandle property gets the handle to CAD data.
		///	</remarks>
		internal IntPtr CadHandle
		{
			get
			{
				if(_handle != null)
				{
					return _handle.CadHandle;
				}
				return IntPtr.Zero;
			}
		}

		/// <summary>
		///	**Summary**
		///	Blocking version of Query.
		///	</summary>
		///	<param name="cadFileType">CadFileType of the opened file, default value of -1 if not a cad file.</param>
		///	<param name="cadVersion">CadVersion of the opened file, default value of 0 if not a cad file.</param>
		///	<param name="layerCount">Number of layers in the opened file, default value of 0 if not a cad file. 
		///	Note that some layers may not be seen in some file renditions.</param>
		///	<param name="layoutCount">Number of layouts in the opened file, default value of 0 if not a cad file.</param>
		///	<remarks>The QueryCadFormat method takes four parameters for reporting cad
		///	and cal information.  These parameters are set only after the image is loaded.
		///	</remarks>
		///	<example>
		///	<code lang="CS">
		///	private void QueryInformation(ImageX imagX)
		///	{
		///		CadFileType fileType;
		///		CadVersion version;
		///		int layersCount;
		///		int layoutCount;
		///		imagX.ImageXData.QueryCadFormat(out fileType,
		///			out version, out layersCount, out layoutCount);
		///	}
		///	</code>
		///	</example>
		public void QueryCadFormat(out CadFileType cadFileType, out CadVersion cadVersion, out int layerCount, out int layoutCount)
		{
			// Returns the values cached by UpdateFromQuery without calling the worker; before any
			// CAD query, or after Release, all four come back as zero.
			cadFileType = (CadFileType)this._cadFileType;
			cadVersion = (CadVersion)this._cadVersion;
			layerCount = this._layercount;
			layoutCount = this._layoutcount;
		}

		/// <summary>
		///	**Summary**
		///	Provides 'Parameter Map' based access to one layout's information.
		///	</summary>
		///	<param name="LayoutIndex">Layout Index.</param>
		///	<returns>Returns a CadLayout class with queried information.</returns>
		/// <remarks>An exception will be called if there is a problem with accessing the layout.</remarks>
		/// <example>
		/// <code lang="CS">
		/// CadLayout boundaries = imagX.ImageXData.Layout(layoutIndex);
		/// System.Diagnostics.Debug.WriteLine("Cad Layout width is " + boundaries.Width.ToString());
		/// </code>
		/// </example> 
		public CadLayout Layout(int LayoutIndex)
		{
			// An index equal to or above the count goes to ErrorHandler with ErrorInvalidOption.
			// For example, with 3 layouts, index 3 gives "out of range of 0 to 2"; with none, the
			// message says no layouts are available.
			if(LayoutIndex >= this._layoutcount)
			{
				string error;
				if(this._layoutcount > 0)
					error = String.Format(System.Globalization.CultureInfo.CurrentUICulture, "Bad index: {0} out of range of 0 to {1}", 
						LayoutIndex, this._layoutcount - 1);
				else
					error = String.Format(System.Globalization.CultureInfo.CurrentUICulture, "There are no layouts available");

				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidOption, error);
			}

			return (CadLayout)(this._cadlayouts[LayoutIndex]);
		}

		/// <summary>
		///	**Summary**
		///	Provides 'Parameter Map' based access to one layout's information.  
		///	</summary>
		///	<param name="LayerIndex">Layer Index.</param>
		///	<returns>Returns a CadLayer class with queried information.</returns>
		/// <remarks>An exception will be called if there is a problem with accessing the layer.</remarks>
		/// <example>
		/// <code lang="CS">
		/// CadLayer theLayerInfo = imagX.ImageXData.Layer(layerIndex);
		/// System.Diagnostics.Debug.WriteLine("Cad Layer Name is " + theLayerInfo.LayerName.ToString());
		/// System.Diagnostics.Debug.WriteLine("Cad Layer Description is " + theLayerInfo.LayerDescription.ToString());
		/// System.Diagnostics.Debug.WriteLine("Cad Layer Frozen = " + theLayerInfo.Frozen.ToString());
		/// System.Diagnostics.Debug.WriteLine("Cad Layer InUse = " + theLayerInfo.InUse.ToString());
		/// System.Diagnostics.Debug.WriteLine("Cad Layer Locked = " + theLayerInfo.Locked.ToString());
		/// System.Diagnostics.Debug.WriteLine("Cad Layer Plottable = " + theLayerInfo.Plottablet.ToString());
		/// System.Diagnostics.Debug.WriteLine("Cad Layer LayerOn = " + theLayerInfo.LayerOn.ToString());
		/// </code>
		/// </example>
		public CadLayer Layer(int LayerIndex)
		{
			if(LayerIndex >= this._layercount)
			{
				string error = String.Format(System.Globalization.CultureInfo.CurrentUICulture, 
					"Bad index: {0} out of range of 0 to {1}", LayerIndex, this._layercount - 1);
				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidOption, error);
			}

			// The index is remembered as the current layer, which AssembleCadDataforWorker later
			// passes to IX_NewCadObject.
			this._currentLayer = LayerIndex;
			return (CadLayer)(this._cadlayers[LayerIndex]);
		}

		/// <summary>
		/// Reads one layout straight from the open native CAD object, so it only works inside
		/// UpdateFromQuery, while _handle is still valid.
		/// </summary>
		private CadLayout RetrieveLayout(int LayoutIndex)
		{
			string name;
			double width, height;
			int unit;

			if(this._handle.IsInvalid)
			{
				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidHandle);
			}
			
			if(this._cadFileType == -1)
			{
				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidOption, "Not a cad file or QueryCadFormat not called first");
			}
			
			if(LayoutIndex >= this._layoutcount)
			{
				string error = String.Format(System.Globalization.CultureInfo.CurrentUICulture, 
					"Bad index: {0} out of range of 0 to {1}", LayoutIndex, this._layoutcount - 1);
				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidOption, error);
			}
			
			WorkerImports.IX_QueryCadLayout(this._handle.CadHandle, LayoutIndex, out name, out width, out height, out unit);
			return new CadLayout(LayoutIndex, name, width, height, (CadUnit)unit);
		}

		/// <summary>
		/// Runs the same three checks as RetrieveLayout; the locals start with neutral values
		/// before the worker fills them through out arguments.
		/// </summary>
		private CadLayer RetrieveLayer(int LayerIndex)
		{
			CadLayer theLayer;
			string name = "";
			string desc = "";
			bool frozen = false;
			bool inUse = false;
			bool locked = false;
			bool plot = false;
			bool layerOn = false;
			
			if(this._handle.IsInvalid)
			{
				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidHandle);
			}
			
			if(this._cadFileType == -1)
			{
				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidOption, "Not a cad file or QueryCadFormat not called first");
			}
			
			if(LayerIndex >= this._layercount)
			{
				string error = String.Format(System.Globalization.CultureInfo.CurrentUICulture, 
					"Bad index: {0} out of range of 0 to {1}", LayerIndex, this._layercount - 1);
				Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageX), Result.ErrorInvalidOption, error);
			}
			
			
			WorkerImports.IX_QueryCadLayer(this._handle.CadHandle, LayerIndex, out name, out desc, out frozen, 
				out inUse, out locked, out plot, out layerOn);
			
			theLayer = new CadLayer(LayerIndex, name, desc, frozen, inUse, locked, plot, layerOn);
			
			return theLayer;
		}

		internal void AssembleCadDataforWorker(int currentLayout)
		{
			if(this._CadHandleValid)	// This should never be the case, dev error
			{
				return;
			}

			// The sequence passing these values is:
			//   IX_NewCadObject, IX_SetCadLayout(s), IX_SetCadLayer(s) in this order
            if (!this._CadHandleValid && this._HaveCadData)
            {
                // Reached only when a query produced managed CAD data and no native object is
                // open. A missing or invalid handle is replaced, so IX_NewCadObject has one to
                // fill through its ref argument.
                Result res = Result.Ok;
                if (this._handle == null || this._handle.IsInvalid)
                {
                    this._handle = new SafeCadHandle();
                }
                if (Result.Ok != (res = WorkerImports.IX_NewCadObject(this._layercount,
                    this._layoutcount, currentLayout, this._currentLayer, this._cadVersion,
                    this._cadFileType, (int)this._cadUnit, ref this._handle)))
                {
                    ErrorHandler.HandleError(typeof(ImageXData), res);
                }

                if (this._handle.IsInvalid)
                {
                    Drarivan.ImagXpressSdk.ErrorHandler.HandleError(typeof(ImageXData), Result.ErrorNoResources);
                }
                // Marked open before the layouts and layers are sent, so CloseCadDataHandle or
                // Dispose will close this object.
                this._CadHandleValid = true;
                // Each layout and layer is sent at its own list index, using the values copied
                // during the query.
                for (int i = 0; i < this._layoutcount; i++)
                {
                    CadLayout l = (CadLayout)this._cadlayouts[i];
                    WorkerImports.IX_SetCadLayout(this._handle.CadHandle, i, l.Name, l.Width, l.Height);
                }
                for (int i = 0; i < this._layercount; i++)
                {
                    CadLayer l = (CadLayer)this._cadlayers[i];
                    WorkerImports.IX_SetCadLayer(this._handle.CadHandle, i, l.LayerName, l.LayerDescription,
                        l.Frozen, l.InUse, l.Locked, l.Plottable, l.LayerOn);
                }
            }
            else
            {     // This should never be the case, dev error
                return;
            }
		}

		internal void CloseCadDataHandle()
		{
			if(this._CadHandleValid)
			{
				// With no AddRefCount calls the count is already 0, so DecrementRefCount returns 0
				// and the native object is closed at once. If holders were counted, for example 2,
				// the count drops to 1 and the object stays open while this instance stops
				// tracking it.
				if(_handle.DecrementRefCount() == 0)
					this._handle.CadHandle = IntPtr.Zero;
				this._CadHandleValid = false;
			}
		}

		private void RefreshData()
		{
			if(this.IsAttached)
			{
				Result aResult = Result.Ok;
				// The worker rewrites _data in place; a result other than Ok is passed to
				// ErrorHandler.
				if(Result.Ok != (aResult = WorkerImports.IX_GetImageDescription(this._imagePointer, ref _data)))
				{
					ErrorHandler.HandleError(typeof(ImageX), aResult);
				}
			}
		}

		#region IDisposable Members

		/// <summary>
		///	**Summary**
		///	When called, releases resources used by the class
		///	</summary>
		///	<remarks>The Dispose method calls the ReleaseManagedResources/ReleaseNativeResources method
		///	to handle the actual deconstruction of the object and release memory.
		///	This method by default is set to Public and Virtual if they wish to dispose of the object themselves.
		///	</remarks>
		public void Dispose()
		{
			// Do not re-order Dispose methods.  
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		private void Dispose(bool disposing)
		{
			// The lock and the disposed flag make later calls skip the release, since disposed is
			// set after the first pass.
			lock (lockThis)
			{
				if(!disposed)
				{
					if(disposing)
					{
						// dispose managed resources
						this.Release();
						// Same close sequence as CloseCadDataHandle, run after Release has
						// detached the image.
						if(this._CadHandleValid)
						{
							if(_handle.DecrementRefCount() == 0)
							{
								this._handle.CadHandle = IntPtr.Zero;
							}
							this._CadHandleValid = false;
						}
					}
				}
				this.disposed = true;
			}
		} 
		#endregion

		internal bool IsDisposed
		{
			get
			{
				return disposed;
			}
		}

	}
}
