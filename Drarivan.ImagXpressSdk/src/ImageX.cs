/*
 * Wraps one native image buffer, owned by the worker library, in a managed object and routes every
 * image operation through that buffer's pointer. The static factories (FromFile, FromStream,
 * FromByteArray, FromBitmap, FromHbitmap, FromHdib, CadFileOpen) first build an empty ImageX
 * through Initialize, which allocates the buffer and registers two native callbacks, and then hand
 * the page source to the worker. Loading from a stream that does not expose its buffer is
 * pull-based: the worker raises callback events that OnImageXWorkerEvent passes to
 * HandleLoadCallbackEvent, which feeds chunks from _currentStream through _streamBuffer. Tag,
 * IPTC, CALS and MODCA collections are read lazily from the buffer, and SetWorkerTags writes
 * edited ones back just before each save. GC memory pressure tracks the native image plus undo
 * size, and Dispose releases the buffer, the callbacks and the pinned delegates under a lock
 * shared by all instances.
 */
using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace Drarivan.ImagXpressSdk {
	using System.Drawing;
	using System.Drawing.Imaging;
	using Drarivan.HdibMethods;
	using ExpectedPrivateFromHdibMethods = Drarivan.HdibMethods.HdibMethods.ExpectedPrivateFromHdibMethods;
	using ExpectedPrivateToHdibMethods = Drarivan.HdibMethods.HdibMethods.ExpectedPrivateToHdibMethods;
	using HdibWrapper = Drarivan.HdibMethods.HdibMethods;
	using IXWorker = WorkerImports;

	/// <summary>Represents one segment of an image (page of a multi-page file).</summary>
	/// <threadsafety static="false" instance="true" /> 
	public class ImageX : MarshalByRefObject, IDisposable {
		/// <summary>
		/// CheckPageNumber tests only this lower bound, so any value from 0 upward is accepted.
		/// </summary>
		private const int MinimumPage = 0;
		/// <summary>
		/// Equal to Int32.MaxValue, so no int can exceed it; it only appears in the range message
		/// of CheckPageNumber.
		/// </summary>
		private const int MaximumPage = Int32.MaxValue;
		/// <summary>
		/// Chunk size used by the FromStream overloads that take no explicit size; each Read
		/// callback asks the stream for up to this many bytes.
		/// </summary>
		private const int DefaultStreamBufferSize = 65536;
		/// <summary>
		/// LoadFromStream rejects a requested chunk size below this value, disposing the instance
		/// before it throws.
		/// </summary>
		private const int MinimumStreamBufferSize = 4096;
		/// <summary>
		/// Upper bound on the chunk size; 1048576 still passes and 1048577 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private const int MaximumStreamBufferSize = 1048576;
		/// <summary>
		/// Set in a finally block inside Dispose(bool), so a second Dispose does nothing even when
		/// the first release step threw.
		/// </summary>
		private bool disposed = false;
		private String _fileName = String.Empty;
		/// <summary>
		/// Starts at 1 before any load; every load path overwrites it with the requested page,
		/// which defaults to 0.
		/// </summary>
		private Int32 _page = 1;
		/// <summary>
		/// Owning component; it supplies the worker handle and receives forwarded progress and
		/// status events, and it is set to null on managed disposal so later events are dropped.
		/// </summary>
		private ImagXpress _workspace;
		/// <summary>
		/// Becomes true only after a constructor body has finished; the load helpers check it
		/// before they dispose this instance on a failed load.
		/// </summary>
		private bool imageXConstructedSuccessfully;
		/// <summary>
		/// Handle of the native image buffer; IsAttached is true while it is non-zero, and
		/// ReleaseUnmanagedResources sets it back to zero.
		/// </summary>
		internal IntPtr _imagePointer = IntPtr.Zero;
		private ImageXTagCollection _tags;
		private ImageXIptcCollection _iptcCol;
		private ImageCalsCollection _calsCol;
		private ImageModcaCollection _modcaCol;
		private LoadOptions _loadOptions;
		private bool _autoInvalidate = true;
		/// <summary>
		/// Buffer id from IX_CreateImageBuffer; IX_DeleteImageBuffer is called with it during
		/// release whenever it is non-zero.
		/// </summary>
		internal int _imageId;
		/// <summary>
		/// Number of bytes currently reported to the GC with AddMemoryPressure;
		/// SetUnmanagedMemorySize keeps it and the pressure in step.
		/// </summary>
		internal long _unmanagedMemorySize;
		private ImageXData _imageXData;
		/// <summary>
		/// The three dirty flags are set when a caller assigns a non-null collection; SetWorkerTags
		/// then deletes that whole native set and re-adds every entry.
		/// </summary>
		private bool _dirtyIptcDataSet;
		private bool _dirtyCalsTag;
		private bool _dirtyModcaTag;
		/// <summary>
		/// Cached copy of the last value read from or written to the worker; UndoEnabled always
		/// asks the worker again before returning it.
		/// </summary>
		private bool _undoEnabled;
		private ImageXView _currentView;
		/// <summary>
		/// Drawing surface handed out by GetGraphics; while it is non-null a second GetGraphics
		/// call throws, and ReleaseGraphics is the only way to clear it outside disposal.
		/// </summary>
		private Graphics _currentGraphics;
		private Bitmap _currentGraphicsBitmap;
		/// <summary>
		/// Resolution snapshot taken in GetGraphics so that ReleaseGraphics can restore it after
		/// the buffer is replaced from the drawing bitmap.
		/// </summary>
		private Resolution _currentGraphicsResolution;
		/// <summary>
		/// Source stream for callback loading; HandleLoadCallbackEvent reads from it and clears it
		/// when the worker sends Close.
		/// </summary>
		private Stream _currentStream;
		private byte[] _streamBuffer;
		/// <summary>
		/// Failures inside the load callback are stored here and in _streamCaughtException instead
		/// of being thrown, and LoadFromStream raises them once the worker call has returned.
		/// </summary>
		private Result _streamResult;
		private Exception _streamCaughtException;
		/// <summary>
		/// Delegates are kept in fields and pinned with GCHandle so that the function pointers
		/// given to the worker stay valid; a collected delegate would leave the worker calling a
		/// dead thunk.
		/// </summary>
		private ImageXEventsDelegate _eventsDelegate;
		private GCHandle _eventHandle;
		private ImageChangedDelegate _imageChangedDelegate;
		private GCHandle _imageChangedHandle;

		/// <summary>
		/// Creates an empty buffer with no image; callers load into it or use it as a temporary
		/// handle for file-level operations.
		/// </summary>
		public ImageX(ImagXpress imagXpress) {
			Initialize(imagXpress);
			imageXConstructedSuccessfully = true;
		}

		/// <summary>
		/// Creates a blank image filled with backColor at a fixed 100 by 100 per inch resolution
		/// with precision 7; the last argument to IX_CreateImage is false, so the image is never
		/// virtual here.
		/// </summary>
		public ImageX(ImagXpress imagXpress, int width, int height,
		              int bitsPerPixel, Color backColor) {
			Result result = Result.Ok;
			Initialize(imagXpress);
			// ToOle yields the Win32 color integer the worker takes; the alpha channel of
			// backColor is dropped.
			int color = ColorTranslator.ToOle(backColor);
			Resolution defaultRes = new Resolution(
				100, 100, GraphicsUnit.Inch, 7);
			if ((result = IXWorker.IX_CreateImage(_imagePointer, width, height,
			                                      bitsPerPixel, color, ref defaultRes._data, false))
			    != Result.Ok)
				ErrorHandler.HandleError(this, result);
			// Keeps this object reachable until the native call has returned, so the finalizer
			// cannot free _imagePointer while the worker is still using it; the same call closes
			// most methods below.
			GC.KeepAlive(this);
			imageXConstructedSuccessfully = true;
		}

		/// <summary>
		/// Same as the previous constructor, but the caller supplies the resolution struct and
		/// chooses whether the worker makes a virtual image.
		/// </summary>
		public ImageX(ImagXpress imagXpress, int width, int height,
		              int bitsPerPixel, Color backColor, Resolution resolution, bool virtualImage) {
			Result result = Result.Ok;
			Initialize(imagXpress);
			int color = ColorTranslator.ToOle(backColor);
			if ((result = IXWorker.IX_CreateImage(_imagePointer, width, height,
			                                      bitsPerPixel, color, ref resolution._data, virtualImage))
			    != Result.Ok)
				ErrorHandler.HandleError(this, result);
			GC.KeepAlive(this);
			imageXConstructedSuccessfully = true;
		}

		/// <summary>
		/// Shared null check for every entry point that takes a component; the exception names the
		/// parameter imagXpress.
		/// </summary>
		private static void ValidateWorkspace(ImagXpress workspace) {
			if (workspace == null) {
				string message = string.Format(CultureInfo.CurrentUICulture,
				                               "A valid ImagXpress component must be passed in.");
				throw new ArgumentNullException("imagXpress", message);
			}
		}

		/// <summary>
		/// Allocates the native buffer and registers the event and image-changed callbacks; every
		/// constructor calls it before any other worker call.
		/// </summary>
		private void Initialize(ImagXpress workspace) {
			Result result;
			// Locking on the type serialises buffer creation with disposal across all ImageX
			// instances, since Dispose(bool) takes the same lock.
			lock (typeof(ImageX)) {
				result = Result.Ok;
				ValidateWorkspace(workspace);
				_workspace = workspace;
				// Returns both the id and the pointer; if HandleError returns instead of throwing,
				// the pointer may still be zero and callback registration is skipped.
				if ((result = IXWorker.IX_CreateImageBuffer(_workspace.Worker,
				                                            out _imageId, out _imagePointer))
				    != Result.Ok)
					ErrorHandler.HandleError(this, result);
				// ImageXData reads the same buffer through the same id and pointer, so Width,
				// Height, Resolution and the like always reflect the current native image.
				_imageXData = new ImageXData(_imageId, _imagePointer);
				if (_imagePointer != IntPtr.Zero) {
					_eventsDelegate = OnImageXWorkerEvent;
					// Pinned before registration, so the pointer handed to the worker in the next
					// call already refers to a delegate the GC will not collect.
					_eventHandle = GCHandle.Alloc(_eventsDelegate);
					if ((result = IXWorker.IX_RegisterImageBufferEventDelegate(
						_imagePointer, Marshal.GetFunctionPointerForDelegate(_eventsDelegate)))
					    != Result.Ok)
						ErrorHandler.HandleError(this, result);
					// The worker calls this back with new image and undo sizes after edits, which
					// keeps the GC memory pressure current.
					_imageChangedDelegate = OnImageChanged;
					_imageChangedHandle = GCHandle.Alloc(_imageChangedDelegate);
					if ((result =
					     IXWorker.IX_RegisterImageBufferChangedDelegate(
						     _imagePointer, Marshal.GetFunctionPointerForDelegate(_imageChangedDelegate)))
					    != Result.Ok)
						ErrorHandler.HandleError(this, result);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Finalizer path: only native resources are released, because managed members may already
		/// have been finalized.
		/// </summary>
		~ImageX() {
			Dispose(false);
		}

		/// <summary>
		/// Finalization is suppressed before the release work starts, so the object will not be
		/// finalized later even if Dispose(true) throws partway.
		/// </summary>
		public void Dispose() {
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		/// <summary>
		/// Releases in this order: managed objects, then the native buffer (which first unregisters
		/// its callbacks), then the pinned delegate handles; the handles are freed only on the
		/// disposing path.
		/// </summary>
		private void Dispose(bool disposing) {
			lock (typeof(ImageX)) {
				if (!disposed)
					try {
						if (disposing)
							ReleaseManagedResources();
						// Must run before the GCHandles are freed, because it calls
						// IX_ReleaseImageBufferDelegates while the delegates are still pinned.
						ReleaseUnmanagedResources();
						if (disposing) {
							if (_eventHandle.IsAllocated)
								_eventHandle.Free();
							_eventsDelegate = null;
							if (_imageChangedHandle.IsAllocated)
								_imageChangedHandle.Free();
							_imageChangedDelegate = null;
						}
					}
					finally {
						disposed = true;
					}
			}
		}

		/// <summary>
		/// Drops every managed reference this instance holds; an outstanding Graphics from
		/// GetGraphics is disposed without writing its drawing back to the image.
		/// </summary>
		private void ReleaseManagedResources() {
			if (_imageXData != null) {
				if (!_imageXData.IsDisposed)
					_imageXData.Dispose();
				_imageXData = null;
			}
			// The drawing bitmap is disposed before its Graphics; neither is copied into the
			// native buffer here.
			if (_currentGraphicsBitmap != null) {
				_currentGraphicsBitmap.Dispose();
				_currentGraphicsBitmap = null;
			}
			if (_currentGraphics != null) {
				_currentGraphics.Dispose();
				_currentGraphics = null;
			}
			_currentGraphicsResolution = null;
			_currentStream = null;
			_currentView = null;
			_loadOptions = null;
			_streamBuffer = null;
			_fileName = String.Empty;
			// Discards cached tag collections together with any edits that were never saved.
			ClearTags();
			//This is required to avoid cross references to keep the other object from being collected
			EventHelper.RemoveAllEventHandlers(this);
			if (_workspace != null)
				_workspace = null;
		}

		/// <summary>
		/// Skipped entirely when the worker DLL is not loaded; the handle and id are still reset to
		/// zero either way.
		/// </summary>
		private void ReleaseUnmanagedResources() {
			if (IXWorker.IsWorkerDllLoaded()) {
				if (IsAttached) {
					// Removes the GC pressure added for this buffer before the buffer is
					// destroyed.
					SetUnmanagedMemorySize(0);
					// Ends any CAD fast-open session so that IX_CadClose runs against a
					// still-valid buffer.
					CadFileClose();
					IXWorker.IX_ReleaseImageBufferDelegates(_imagePointer);
					IXWorker.IX_DisposeImageBuffer(_imagePointer);
				}
				// Deleted by id even when the pointer was never attached, so a buffer whose
				// creation returned only an id is still removed.
				if (_imageId != 0)
					IXWorker.IX_DeleteImageBuffer(_imageId);
			}
			// Zeroing both makes IsAttached false and turns a repeated release into a no-op apart
			// from the DLL check.
			_imagePointer = IntPtr.Zero;
			_imageId = 0;
		}

		internal bool IsAttached {
			get { return (_imagePointer != IntPtr.Zero); }
		}

		internal ImagXpress Workspace {
			get { return _workspace; }
		}

		/// <summary>
		/// Native callback reporting the total memory in use; for example 3000000 image bytes plus
		/// 3000000 undo bytes set the pressure to 6000000.
		/// </summary>
		private void OnImageChanged(long newImageSize, long newUndoImageSize) {
			SetUnmanagedMemorySize(newImageSize + newUndoImageSize);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Removes the previously added amount and then adds the new one, so added and removed
		/// totals always match; going from 6000000 to 4000000 removes 6000000 and adds 4000000, and
		/// a new size of 0 only removes.
		/// </summary>
		private void SetUnmanagedMemorySize(Int64 newSize) {
			if (_unmanagedMemorySize != newSize) {
				if (_unmanagedMemorySize != 0)
					GC.RemoveMemoryPressure(_unmanagedMemorySize);
				_unmanagedMemorySize = newSize;
				if (_unmanagedMemorySize != 0)
					GC.AddMemoryPressure(_unmanagedMemorySize);
			}
		}

		/// <summary>
		/// Signature of the native image-changed callback; both sizes are 64-bit byte counts.
		/// </summary>
		internal delegate void ImageChangedDelegate(long newImageSize, long newUndoImageSize);

		internal ImageXView CurrentView {
			get { return _currentView; }
			set { _currentView = value; }
		}

		/// <summary>
		/// EventData is passed by reference so the worker can hand over its event struct without a
		/// copy.
		/// </summary>
		internal delegate void ImageXEventsDelegate(ref EventData eventData);

		/// <param name="eventData"></param>
		private void OnImageXWorkerEvent(ref EventData eventData) {
			switch (eventData.Id) {
				case IxEventId.ProgressEvent:
					// The workspace is null after managed disposal, so late progress events are
					// dropped rather than forwarded.
					if (_workspace != null) {
						_workspace.FireProgressEvent(this, eventData.progress);
					}
					break;
				case IxEventId.ImageStatusEvent:
					if (_workspace != null)
						_workspace.FireImageStatusEvent(this, eventData.imageStatus);
					break;
				case IxEventId.CBEvent:
					// Runs synchronously inside IX_LoadFromCallback or
					// IX_LoadFromCallbackWithOptions, on the thread that called LoadFromStream.
					HandleLoadCallbackEvent(eventData.callback);
					break;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Serves the worker's stream requests: Open checks that the stream can be read, Read fills
		/// _streamBuffer and pushes the bytes back with IX_WriteCallbackData, and Close drops the
		/// stream reference.
		/// </summary>
		internal void HandleLoadCallbackEvent(CallbackEventInfo callbackEventInfo) {
			var result = Result.Ok;
			var cancel = false;
			try {
				// A callback that arrives with no current stream is treated as an error, and the
				// load is cancelled with ErrorNoImage.
				if (_currentStream != null) {
					switch (callbackEventInfo.id) {
						case CallbackEventId.Open:
							if (!_currentStream.CanRead) {
								cancel = true;
								result = Result.ErrorFileRead;
							}
							break;
						case CallbackEventId.Read:
							// Reads at most one buffer length, for example 65536 bytes; near the
							// end a short count is passed on, and 0 tells the worker the data is
							// exhausted.
							int bytesRead = _currentStream.Read(_streamBuffer, 0, _streamBuffer.Length);
							result = IXWorker.IX_WriteCallbackData(_imagePointer, _streamBuffer, bytesRead);
							// A zero read on a stream that can no longer be read, such as one
							// closed during the load, is reported as a read error rather than as
							// the end of the data.
							if (bytesRead <= 0 && !_currentStream.CanRead) {
								cancel = true;
								result = Result.ErrorFileRead;
							}
							break;
						case CallbackEventId.Close:
							// Only the stream reference is dropped; the stream itself is not
							// closed, so the caller still owns it.
							_currentStream = null;
							break;
					}
				}
				else {
					result = Result.ErrorNoImage;
					cancel = true;
				}
			}
			catch (Exception ex) {
				cancel = true;
				_streamCaughtException = ex;
			}
			finally {
				// Cancel issues IX_Cancel so the worker stops requesting data.
				if (cancel)
					Cancel();
				// Only failures are recorded, so a later successful callback cannot overwrite an
				// earlier error.
				if (result != Result.Ok)
					_streamResult = result;
			}
		}

		/// <summary>Gets the colors in a image's color palette.</summary>
		/// <value>A ColorPalette that contains the colors in an image's color palette.</value>
		/// <remarks>Palettes only apply to images that contain 8 or fewer bits per pixel.</remarks>
		public ColorPalette Palette {
			// Builds a GDI+ palette sized for the image's bit depth and fills it from the native
			// palette, copying at most as many entries as that palette holds.
			get {
				Result result = Result.Ok;
				Color tempColor = Color.Empty;
				int wnColor = 0;
				int bitsPerPixel = ImageXData.BitsPerPixel;
				// The ColorPalette from CreateColorPalette has 2, 16 or 256 entries for 1, 4 or 8
				// bits per pixel.
				ColorPalette xPalette = CreateColorPalette(bitsPerPixel);
				int numberPaletteEntries = 0;
				if ((result = IXWorker.IX_GetNumberPaletteEntries(_imagePointer, out numberPaletteEntries))
				    == Result.Ok) {
					if (numberPaletteEntries > 0) {
						// The copy count is capped by both sides; 256 native entries copied into a
						// 4 bpp palette yield 16.
						int numberEntries = Math.Min(numberPaletteEntries,
						                             xPalette.Entries.Length);
						bool done = false;
						int index = 0;
						while (!done) {
							result = IXWorker.IX_GetPaletteColor(_imagePointer, index, out wnColor);
							// The worker returns Win32 color integers, which FromWin32 turns back
							// into Color values.
							tempColor = ColorTranslator.FromWin32(wnColor);
							xPalette.Entries[index] = tempColor;
							index++;
							// Stops on the first failing read or after the capped count; a failure
							// is then reported through HandleError.
							done = ((result != Result.Ok) || (index >= numberEntries));
						}
						if (result != Result.Ok)
							ErrorHandler.HandleError(this, result);
					}
				}
				else
					ErrorHandler.HandleError(this, result);
				GC.KeepAlive(this);
				return xPalette;
			}
			// Writes the given palette into the native buffer, capped at the smaller of the two
			// entry counts; a null value is ignored.
			set {
				ColorPalette colorPalette = value;
				if (colorPalette != null) {
					int numberPaletteEntries = 0;
					Result result = Result.Ok;
					if ((result = IXWorker.IX_GetNumberPaletteEntries(_imagePointer, out numberPaletteEntries))
					    == Result.Ok) {
						if (numberPaletteEntries > 0) {
							int wnColor = 0;
							Color tempColor = Color.Empty;
							bool done = false;
							var index = 0;
							while (!done) {
								var numberEntries = Math.Min(
									numberPaletteEntries, colorPalette.Entries.Length);
								tempColor = colorPalette.Entries[index];
								// ToWin32 drops the alpha channel, so only RGB is stored in the
								// native palette.
								wnColor = ColorTranslator.ToWin32(tempColor);
								result = IXWorker.IX_SetPaletteColor(_imagePointer, index, wnColor);
								index++;
								done = ((result != Result.Ok) || (index >= numberEntries));
							}
							if (result != Result.Ok)
								ErrorHandler.HandleError(this, result);
							// Marks the buffer invalidated after the palette changes, so that
							// anything showing it can update.
							IXWorker.IX_InvalidateImageBuffer(_imagePointer);
						}
					}
					else
						ErrorHandler.HandleError(this, result);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Creates a ColorPalette object for context usage where one is needed, such
		/// as setting the Palette property.
		/// </summary>
		/// <param name="bitsPerPixel"></param>
		/// <returns>A ColorPalette.</returns>
		public static ColorPalette CreateColorPalette(int bitsPerPixel) {
			PixelFormat pixelFormat;
			switch (bitsPerPixel) {
				case 1:
					pixelFormat = PixelFormat.Format1bppIndexed;
					break;
				case 4:
					pixelFormat = PixelFormat.Format4bppIndexed;
					break;
				case 8:
					pixelFormat = PixelFormat.Format8bppIndexed;
					break;
				default:
					pixelFormat = PixelFormat.Format24bppRgb;
					break;
			}
			return CreateColorPalette(pixelFormat);
		}

		/// <summary>
		/// Creates a ColorPalette object for context usage where one is needed, such
		/// as setting the Palette property.
		/// </summary>
		/// <param name="pixelFormat"></param>
		/// <returns>A ColorPalette.</returns>
		public static ColorPalette CreateColorPalette(PixelFormat pixelFormat) {
			// GDI+ offers no public ColorPalette constructor, so a 1 by 1 bitmap of the requested
			// format is created only to read its Palette, then disposed.
			ColorPalette palette;
			var bitmap = new Bitmap(1, 1, pixelFormat);
			palette = bitmap.Palette;
			bitmap.Dispose();
			return palette;
		}

		/// <summary>
		/// Resets all four cached metadata collections and their dirty flags, so the next getter
		/// reads fresh values from the native buffer.
		/// </summary>
		private void ClearTags() {
			if (_tags != null) {
				// The tag collection is cleared and disposed; the other three collections are only
				// cleared.
				_tags.Clear();
				_tags.Dispose();
				_tags = null;
				_dirtyTags = false;
			}
			if (_iptcCol != null) {
				_iptcCol.Clear();
				_iptcCol = null;
				_dirtyIptcDataSet = false;
			}
			if (_calsCol != null) {
				_calsCol.Clear();
				_calsCol = null;
				_dirtyCalsTag = false;
			}
			if (_modcaCol != null) {
				_modcaCol.Clear();
				_modcaCol = null;
				_dirtyModcaTag = false;
			}
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and
		/// loads an image from the specified file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX
		/// and its associated image data are to be bound to.</param>
		/// <param name="filename">
		/// A string containing the name of
		/// the file that contains the image to be loaded.
		/// </param>
		/// <remarks>
		/// The image will consist of the first page of multi-page files.
		/// </remarks>
		public static ImageX FromFile(ImagXpress imagXpress, string filename) {
			return FromFile(imagXpress, filename, 0);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from
		/// the specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and its associated
		/// image data are to be bound to.</param>
		/// <param name="filename">
		/// A string containing the name of the file
		/// that contains the image.
		///</param>
		///<param name="pageNumber">
		/// An integer representing the page to
		/// be loaded from the multi-page file.</param>
		public static ImageX FromFile(ImagXpress imagXpress, string filename, int pageNumber) {
			// Builds an empty instance and loads into it; a failed load disposes that instance
			// before the error is reported.
			ImageX retval = null;
			retval = new ImageX(imagXpress);
			retval.LoadFile(filename, pageNumber);
			return retval;
		}

		///<summary>
		/// Load the image file and populates ImageXData with various attributes
		/// about the file. Clears out any existing tags.
		/// </summary>
		/// <param name="filename">Name of file to load.</param>
		/// <param name="pageNumber">Page to load.</param>
		private void LoadFile(string filename, int pageNumber) {
			Result result = Result.Ok;
			ClearTags();
			_fileName = filename;
			_page = pageNumber;
			_loadOptions = null;
			if ((result = IXWorker.IX_LoadFile(_imagePointer, filename, pageNumber))
			    != Result.Ok) {
				// The instance is disposed before the error is handled, so a failed load does not
				// keep a native buffer alive.
				if (imageXConstructedSuccessfully)
					Dispose();
				ErrorHandler.HandleError(this, result);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from
		/// the specified file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and its associated
		/// image data are to be bound to.</param>
		/// <param name="filename">
		/// A string containing the name of the file
		/// that contains the image.
		/// </param>
		/// <param name="loadOptions">
		/// A LoadOptions object specifying the options to use
		/// to load the image.
		/// </param>
		public static ImageX FromFile(ImagXpress imagXpress, string filename, LoadOptions loadOptions) {
			return FromFile(imagXpress, filename, 0, loadOptions);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and
		/// its associated image data are to be bound to.</param>
		/// <param name="filename">
		/// A string containing the name of the file that contains the image.
		/// </param>
		/// <param name="pageNumber">
		/// An integer representing the page to be loaded from the
		/// multi-page file.</param>
		/// <param name="loadOptions">
		/// A LoadOptions object specifying the options to use to
		/// load the image.</param>
		public static ImageX FromFile(ImagXpress imagXpress, string filename, int pageNumber, LoadOptions loadOptions) {
			ImageX retval = null;
			retval = new ImageX(imagXpress);
			retval.LoadFile(filename, pageNumber, loadOptions);
			return retval;
		}

		///<summary>
		/// Load the image file and populates ImageXData with various attributes
		/// about the file. Clears out any existing tags.
		/// </summary>
		/// <param name="filename">Name of file to load.</param>
		/// <param name="pageNumber">Page to load.</param>
		/// <param name="loadOptions">Options for customizing how the file will be read.</param>
		private void LoadFile(string filename, int pageNumber, LoadOptions loadOptions) {
			Result result = Result.Ok;
			ClearTags();
			_fileName = filename;
			_page = pageNumber;
			_loadOptions = loadOptions;
			// Update must run before Validate, and both before the structs are marshalled, so the
			// native side sees values already synced and checked.
			_loadOptions.Update();
			_loadOptions.Validate();
			// The Cad, JpegXR and CameraRaw structs are taken through the LoadOptions property,
			// which returns _loadOptions, the same object as loadOptions at this point.
			if ((result =
			     IXWorker.IX_LoadFileWithOptions(_imagePointer, filename, pageNumber,
			                                     ref loadOptions.Internet._data, ref loadOptions._data, ref loadOptions.Jpeg._data,
			                                     ref loadOptions.Metafile._data, ref loadOptions.Pdf._data,
			                                     ref loadOptions.Pic._data, ref loadOptions.Raw._data,
			                                     ref loadOptions.Tiff._data, ref loadOptions.Jbig2._data,
			                                     ref LoadOptions.Cad._data, ref LoadOptions.JpegXR._data,
			                                     ref LoadOptions.CameraRaw._data))
			    != Result.Ok) {
				if (imageXConstructedSuccessfully)
					Dispose();
				ErrorHandler.HandleError(this, result);
			}
			// Releases the CAD data handle held by the options once the load call has returned.
			LoadOptions.Cad.CloseCadDataHandle();
			GC.KeepAlive(this);
		}

		/// <param name="pageNumber"></param>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when
		/// pageNumber is less than MinimumPage (0).  pageNumber is unable to exceed
		/// MaximumPage (2147483647).  MaximumPage is Int.MaxValue.</exception>
		internal void CheckPageNumber(int pageNumber) {
			if (pageNumber < MinimumPage) {
				if (imageXConstructedSuccessfully)
					Dispose();
				string message = string.Format(CultureInfo.CurrentUICulture,
				                               "Valid range is from {0} to {1}, inclusive.", MinimumPage,
				                               MaximumPage);
				throw new ArgumentOutOfRangeException("pageNumber", pageNumber, message);
			}
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and its associated
		/// image data are to be bound to.</param>
		/// <param name="stream">
		/// A Stream from which to load the image.
		/// </param>
		/// <returns>ImageX object.</returns>
		public static ImageX FromStream(ImagXpress imagXpress, Stream stream) {
			// Defaults to page 0 and then to the 65536-byte chunk size.
			return FromStream(imagXpress, stream, 0);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and
		/// its associated image data are to be bound to.</param>
		/// <param name="stream">
		/// A Stream the image is to loaded from.
		/// </param>
		/// <param name="pageNumber">
		/// An integer representing the page to be loaded from the
		/// multi-page file.</param>
		public static ImageX FromStream(ImagXpress imagXpress, Stream stream, int pageNumber) {
			return FromStream(imagXpress, stream, pageNumber, DefaultStreamBufferSize);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and
		/// its associated image data are to be bound to.</param>
		/// <param name="stream">
		/// A Stream the image is to loaded from.
		/// </param>
		/// <param name="pageNumber">
		/// An integer representing the page to be loaded from the
		/// multi-page file.</param>
		/// <param name="numberOfBytesToRequestAtEachRead">
		/// Number of bytes requested from the Stream on each IxEventId.CBEvent event.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when
		/// numberOfBytesToRequestAtEachRead is less than MinimumStreamBufferSize (4,096),
		/// or greater than MaximumStreamBufferSize (1,048,576),</exception>
		public static ImageX FromStream(ImagXpress imagXpress,
		                                Stream stream, int pageNumber, int numberOfBytesToRequestAtEachRead) {
			// Validates the component before construction, so a null component throws before any
			// native buffer exists.
			ValidateWorkspace(imagXpress);
			ImageX imageX = new ImageX(imagXpress);
			// The final false allows loadOptions to be null, which selects the load calls without
			// options.
			imageX.LoadFromStream(stream, pageNumber, numberOfBytesToRequestAtEachRead, null, false);
			return imageX;
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this
		/// ImageX and its associated image data are to be bound to.</param>
		/// <param name="stream">
		/// A Stream from which to load the image.
		/// </param>
		/// <param name="loadOptions">
		/// A LoadOptions object specifying the options to use to load
		/// the image.
		/// </param>
		public static ImageX FromStream(ImagXpress imagXpress, Stream stream, LoadOptions loadOptions) {
			// Defaults to page 0 with the given options.
			return FromStream(imagXpress, stream, 0, loadOptions);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and
		/// its associated image data are to be bound to.</param>
		/// <param name="stream">
		/// A Stream from which to load the image.
		/// </param>
		/// <param name="pageNumber">
		/// An integer representing the page to be loaded from
		/// the multi-page file.</param>
		/// <param name="loadOptions">
		/// A LoadOptions object specifying the options to use to
		/// load the image.</param>
		public static ImageX FromStream(
			ImagXpress imagXpress, Stream stream, int pageNumber, LoadOptions loadOptions) {
			// Supplies the default 65536-byte chunk size.
			return FromStream(imagXpress, stream, pageNumber, DefaultStreamBufferSize, loadOptions);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this ImageX and
		/// its associated image data are to be bound to.</param>
		/// <param name="stream">
		/// A Stream from which to load the image.
		/// </param>
		/// <param name="pageNumber">
		/// An integer representing the page to be loaded from
		/// the multi-page file.</param>
		/// <param name="numberOfBytesToRequestAtEachRead">
		/// Number of bytes requested from the Stream on each IxEventId.CBEvent event.</param>
		/// <param name="loadOptions">
		/// A LoadOptions object specifying the options to use to
		/// load the image.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when
		/// numberOfBytesToRequestAtEachRead is less than MinimumStreamBufferSize (4,096),
		/// or greater than MaximumStreamBufferSize (1,048,576),</exception>
		public static ImageX FromStream(ImagXpress imagXpress,
		                                Stream stream, int pageNumber, int numberOfBytesToRequestAtEachRead, LoadOptions loadOptions) {
			// Passes true, so LoadFromStream throws ArgumentNullException when loadOptions is
			// null.
			ValidateWorkspace(imagXpress);
			ImageX retval = new ImageX(imagXpress);
			retval.LoadFromStream(stream, pageNumber, numberOfBytesToRequestAtEachRead, loadOptions, true);
			return retval;
		}

		/// <summary>
		/// Load the image file and populates ImageXData with various attributes about
		/// the file. See method FromStream.
		/// </summary>
		/// <param name="stream">
		/// A Stream from which the image is to be loaded.
		/// </param>
		/// <param name="pageNumber">
		/// <br></br> <i>Overloaded: </i> An integer representing the page to be loaded from
		/// the multi-page file.
		/// </param>
		/// <param name="numberOfBytesToRequestEachRead">
		/// Number of bytes requested from the stream for each event.
		/// </param>
		/// <param name="loadOptions">
		/// <br></br> <i>Overloaded: </i> A LoadOptions object specifying the options to use
		/// to load the image.
		/// </param>
		/// <param name="bCheckLoadOptions">
		/// A bool that specifies whether the LoadOptions object may be null.
		/// </param>
		/// <exception cref="System.IO.IOException">Thrown when stream cannot be read.
		/// </exception>
		internal void LoadFromStream(Stream stream, int pageNumber, int numberOfBytesToRequestEachRead,
		                             LoadOptions loadOptions, bool bCheckLoadOptions) {
			Result result = Result.Ok;
			if (stream == null) {
				if (imageXConstructedSuccessfully)
					Dispose();
				throw new ArgumentNullException("stream");
			}
			if (!stream.CanRead) {
				if (imageXConstructedSuccessfully)
					Dispose();
				throw new IOException(string.Format(CultureInfo.CurrentUICulture,
				                                    "The stream is not able to be read."));
			}
			CheckPageNumber(pageNumber);
			if (numberOfBytesToRequestEachRead < MinimumStreamBufferSize
			    || numberOfBytesToRequestEachRead > MaximumStreamBufferSize) {
				if (imageXConstructedSuccessfully)
					Dispose();
				string message = string.Format(CultureInfo.CurrentUICulture,
				                               "Valid range is from {0} to {1}, inclusive.", MinimumStreamBufferSize,
				                               MaximumStreamBufferSize);
				throw new ArgumentOutOfRangeException("numberOfBytesToRequestAtEachRead",
				                                      numberOfBytesToRequestEachRead, message);
			}
			if (bCheckLoadOptions && loadOptions == null) {
				if (imageXConstructedSuccessfully)
					Dispose();
				throw new ArgumentNullException("loadOptions");
			}
			// Resets the callback state so errors left over from an earlier stream load cannot
			// leak into this one.
			ClearTags();
			_currentStream = stream;
			_page = pageNumber;
			_streamCaughtException = null;
			_streamResult = Result.Ok;
			bool useCallback = true;
			var length = 0;
			// A MemoryStream is loaded straight from its underlying array; GetBuffer throws when
			// that array is not exposed, and the empty catch then falls back to the callback path.
			if (stream is MemoryStream) {
				try {
					var memstream = (MemoryStream) stream;
					_streamBuffer = memstream.GetBuffer();
					// Length, not the array size, bounds the data, because the array returned by
					// GetBuffer may be longer than the stream's contents.
					length = (int) memstream.Length;
					useCallback = false;
				}
				catch (Exception) {
				}
			}
			if (useCallback) {
				// A fresh chunk buffer of the requested size; the callback reads into it on every
				// Read event.
				_streamBuffer = new byte[numberOfBytesToRequestEachRead];
				if (loadOptions == null)
					result = IXWorker.IX_LoadFromCallback(_imagePointer, pageNumber);
				else {
					// On this path the options are stored before Update and Validate, and their
					// structs are then passed by reference to the worker.
					_loadOptions = loadOptions;
					_loadOptions.Update();
					_loadOptions.Validate();
					result = IXWorker.IX_LoadFromCallbackWithOptions(
						_imagePointer, pageNumber, ref _loadOptions._data, ref _loadOptions.Jpeg._data,
						ref _loadOptions.Metafile._data, ref _loadOptions.Pdf._data, ref _loadOptions.Pic._data,
						ref _loadOptions.Raw._data, ref _loadOptions.Tiff._data, ref _loadOptions.Jbig2._data,
						ref _loadOptions.Cad._data, ref _loadOptions.JpegXR._data, ref _loadOptions.CameraRaw._data);
				}
			}
			else {
				// The direct path hands the whole exposed array and its length to the worker, with
				// no callbacks.
				if (loadOptions == null)
					result = IXWorker.IX_LoadBuffer(_imagePointer, _streamBuffer, length, pageNumber);
				else {
					_loadOptions = loadOptions;
					_loadOptions.Update();
					_loadOptions.Validate();
					result = IXWorker.IX_LoadBufferWithOptions(
						_imagePointer, _streamBuffer, length, pageNumber, ref _loadOptions._data,
						ref _loadOptions.Jpeg._data, ref _loadOptions.Metafile._data, ref _loadOptions.Pdf._data,
						ref _loadOptions.Pic._data, ref _loadOptions.Raw._data, ref _loadOptions.Tiff._data,
						ref _loadOptions.Jbig2._data, ref _loadOptions.Cad._data, ref _loadOptions.JpegXR._data,
						ref _loadOptions.CameraRaw._data);
				}
			}
			// The options and the buffer are released once the worker call returns, so a later
			// Page change loads without these options.
			_loadOptions = null;
			_streamBuffer = null;
			// Failures are raised in order: an exception caught in the callback first, then a
			// callback error code, then the worker's own result.
			if (_streamCaughtException != null) {
				if (imageXConstructedSuccessfully)
					Dispose();
				throw _streamCaughtException;
			}
			if (_streamResult != Result.Ok) {
				if (imageXConstructedSuccessfully)
					Dispose();
				ErrorHandler.HandleError(this, _streamResult);
			}
			// A failing worker result also disposes the instance before the error is reported.
			if (result != Result.Ok) {
				if (imageXConstructedSuccessfully)
					Dispose();
				ErrorHandler.HandleError(this, result);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image
		/// from the specified file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this
		/// ImageX and its associated image data are to be bound to.</param>
		/// <param name="buffer">
		/// Byte array containing the image to load.
		/// </param>
		/// <returns>ImageX data object.</returns>
		public static ImageX FromByteArray(ImagXpress imagXpress, byte[] buffer) {
			// Loads page 0 with no options.
			return FromByteArray(imagXpress, buffer, 0);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image
		/// from the specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this
		/// ImageX and its associated image data are to be bound to.</param>
		/// <param name="buffer">
		/// Byte array containing the image to load.
		/// </param>
		/// <param name="pageNumber">
		/// An integer representing the page to
		/// be loaded from the multi-page file.</param>
		public static ImageX FromByteArray(ImagXpress imagXpress, byte[] buffer, int pageNumber) {
			// Validates the component before allocating, then loads with options allowed to be
			// null.
			ValidateWorkspace(imagXpress);
			ImageX imageX = new ImageX(imagXpress);
			imageX.LoadFromBuffer(buffer, pageNumber, null, false);
			return imageX;
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image from the
		/// specified file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this
		/// ImageX and its associated image data are to be bound to.</param>
		/// <param name="buffer">
		/// Byte array containing the image to load.
		/// </param>
		/// <param name="loadOptions">
		/// A LoadOptions object specifying the options to use to
		/// load the image.
		/// </param>
		public static ImageX FromByteArray(ImagXpress imagXpress, byte[] buffer, LoadOptions loadOptions) {
			// Loads page 0 with the given options.
			return FromByteArray(imagXpress, buffer, 0, loadOptions);
		}

		/// <summary>
		/// Initializes a new instance of the ImageX class and loads an image
		/// from the specified page of the file.
		/// </summary>
		/// <param name="imagXpress">
		/// The Drarivan.ImagXpressSdk.ImagXpress component this
		/// ImageX and its associated image data are to be bound to.</param>
		/// <param name="buffer">
		/// Byte array containing the image to load.
		/// </param>
		/// <param name="pageNumber">
		/// An integer representing the page to
		/// be loaded from the multi-page file.</param>
		/// <param name="loadOptions">
		/// A LoadOptions object specifying the options to use to
		/// load the image.</param>
		public static ImageX FromByteArray(ImagXpress imagXpress, byte[] buffer,
		                                   int pageNumber, LoadOptions loadOptions) {
			// Passes true, so a null loadOptions throws ArgumentNullException after the instance
			// is disposed.
			ValidateWorkspace(imagXpress);
			ImageX imageX = new ImageX(imagXpress);
			imageX.LoadFromBuffer(buffer, pageNumber, loadOptions, true);
			return imageX;
		}

		///<summary>
		/// Load the image file and populates ImageXData with various attributes about the
		/// file.
		/// </summary>
		/// <param name="buffer">
		/// The byte array containing the image to be loaded.
		/// </param>
		/// <param name="pageNumber"><br></br> An integer representing the page to
		/// be loaded from the multi-page file.</param>
		/// <param name="loadOptions">Options for customizing how the image will be read.</param>
		/// <param name="bCheckLoadOptions">A bool that specifies whether the LoadOptions object
		/// may be null.
		/// </param>
		private void LoadFromBuffer(byte[] buffer, int pageNumber, LoadOptions loadOptions, bool bCheckLoadOptions) {
			Result result = Result.Ok;
			// A null buffer disposes the instance and throws before any worker call.
			if (buffer == null) {
				if (imageXConstructedSuccessfully)
					Dispose();
				throw new ArgumentNullException("buffer");
			}
			CheckPageNumber(pageNumber);
			if (bCheckLoadOptions && loadOptions == null) {
				if (imageXConstructedSuccessfully)
					Dispose();
				throw new ArgumentNullException("loadOptions");
			}
			ClearTags();
			_page = pageNumber;
			if (loadOptions == null) {
				// The full array length is passed, so the image data must start at index 0 of the
				// buffer.
				if ((result = IXWorker.IX_LoadBuffer(_imagePointer, buffer, buffer.Length, pageNumber))
				    != Result.Ok) {
					if (imageXConstructedSuccessfully)
						Dispose();
					ErrorHandler.HandleError(this, result);
				}
			}
			else {
				// Options are stored, synced and validated before their structs are marshalled.
				_loadOptions = loadOptions;
				_loadOptions.Update();
				_loadOptions.Validate();
				if ((result = IXWorker.IX_LoadBufferWithOptions(
					_imagePointer, buffer, buffer.Length, pageNumber, ref loadOptions._data, ref loadOptions.Jpeg._data,
					ref loadOptions.Metafile._data, ref loadOptions.Pdf._data, ref loadOptions.Pic._data,
					ref loadOptions.Raw._data, ref loadOptions.Tiff._data, ref loadOptions.Jbig2._data,
					ref loadOptions.Cad._data, ref loadOptions.JpegXR._data, ref loadOptions.CameraRaw._data))
				    != Result.Ok) {
					if (imageXConstructedSuccessfully)
						Dispose();
					ErrorHandler.HandleError(this, result);
				}
			}
			GC.KeepAlive(this);
		}

		/// <param name="stream"></param>
		/// <param name="buffer"></param>
		private static void ReadStream(Stream stream, ref byte[] buffer) {
			Int32 bytesRead = 0;
			Int32 curPos = 0;
			// Holds the free space left in the current 64000-byte step, which is also the count
			// asked of each Read.
			Int32 date = 64000;
			buffer = new Byte[64000];
			while ((bytesRead = stream.Read(buffer, curPos, date)) != 0) {
				// A short read shrinks the next request so the following Read fills the rest of
				// the current step at curPos.
				if (bytesRead != date) {
					date -= bytesRead;
				}
				else {
					// A full step triggers another 64000 bytes of space; for a 100000-byte stream
					// the reads return 64000, then 36000, then 0, and the final array is trimmed
					// to 100000.
					date = 64000;
					buffer = (Byte[]) Redim(buffer, buffer.Length + date);
				}
				curPos += bytesRead;
			}
			buffer = (Byte[]) Redim(buffer, curPos);
		}

		/// <param name="origArray"></param>
		/// <param name="desiredSize"></param>
		/// <returns>a new array, causes copy of old array.</returns>
		internal static Array Redim(Array origArray, int desiredSize) {
			System.Type elementType = origArray.GetType().GetElementType();
			Array newArray = Array.CreateInstance(elementType, desiredSize);
			Array.Copy(origArray, 0, newArray, 0, System.Math.Min(origArray.Length, desiredSize));
			return newArray;
		}

		/// <summary>
		/// NOTE: For 1 BPP, 4 BPP, 8 BPP the color palette of the Bitmap is preserved.
		/// Creates a new ImageXData buffer and converts the specified 
		/// Bitmap and its contents into the ImageXData buffer.
		/// </summary>
		/// <param name="imagXpress">
		/// The imagXpress component to which the resulting image will be
		/// bound to.
		/// </param>
		/// <param name="bitmap">
		/// System.Drawing.Bitmap to convert to ImageXData format.
		/// </param>
		public static ImageX FromBitmap(ImagXpress imagXpress, Bitmap bitmap) {
			ImageX image = null;
			Result result = Result.Ok;
			int bitsPerPixel = 24;
			bool usePalette = false;
			bool supported = false;
			//figure out the pixel format 
			switch (bitmap.PixelFormat) {
				case PixelFormat.Format1bppIndexed:
					bitsPerPixel = 1;
					usePalette = true;
					supported = true;
					break;
				case PixelFormat.Format4bppIndexed:
					bitsPerPixel = 4;
					usePalette = true;
					supported = true;
					break;
				case PixelFormat.Format8bppIndexed:
					bitsPerPixel = 8;
					usePalette = true;
					supported = true;
					break;
				case PixelFormat.Format24bppRgb:
					bitsPerPixel = 24;
					supported = true;
					break;
				case PixelFormat.Format32bppArgb:
					bitsPerPixel = 32;
					supported = true;
					break;
				default:
					supported = false;
					break;
			}
			if (supported) {
				image = new ImageX(imagXpress);
				int numberEntries = 0;
				int[] paletteLevels = null;
				if (usePalette) {
					// Palette entries are sent as ARGB integers in palette order.
					numberEntries = bitmap.Palette.Entries.Length;
					paletteLevels = new int[numberEntries];
					for (int i = 0; i < numberEntries; i++) {
						paletteLevels[i] = bitmap.Palette.Entries[i].ToArgb();
					}
				}
				else {
					// A single zero entry is sent with a count of 0, so the worker receives a
					// non-empty array but reads no palette.
					paletteLevels = new int[1];
					paletteLevels[0] = 0;
				}
				Rectangle rect = new Rectangle(0, 0, bitmap.Width, bitmap.Height);
				// The pixels are locked read-only in the bitmap's own format, so the stride and
				// layout match the bitsPerPixel given to the worker.
				BitmapData bitmapData = bitmap.LockBits(rect, ImageLockMode.ReadOnly, bitmap.PixelFormat);
				result = IXWorker.IX_LoadBitmap(image._imagePointer, bitmapData.Scan0, bitmapData.Height,
				                                bitmapData.Width, bitmapData.Stride, bitsPerPixel, paletteLevels, numberEntries);
				// The bits are unlocked before the result is checked, so an error never leaves the
				// bitmap locked.
				bitmap.UnlockBits(bitmapData);
				if (result != Result.Ok) {
					if (image.imageXConstructedSuccessfully)
						image.Dispose();
					ErrorHandler.HandleError(typeof(ImageX), result);
				}
			}
			else {
				// GetHbitmap converts any format into a new GDI bitmap, which is freed once the
				// worker has loaded it.
				IntPtr hBitmap = bitmap.GetHbitmap();
				image = FromHbitmap(imagXpress, hBitmap);
				DisposeHbitmap(hBitmap);
			}
			// Applies the bitmap's DPI in inches; a bitmap at 96 by 96 gives the image 96 by 96
			// per inch.
			image.Resolution.Units = GraphicsUnit.Inch;
			image.Resolution.Dimensions = new SizeF(bitmap.HorizontalResolution, bitmap.VerticalResolution);
			return image;
		}

		/// <summary>
		/// Creates a new ImageXData buffer and converts the specified GDI HBITMAP
		/// and its contents into the ImageXData buffer.
		/// </summary>
		/// <param name="imagXpress">
		/// The imagXpress component to which the resulting image will be
		/// bound to
		/// </param>
		/// <param name="Hbitmap"></param>
		/// <returns>
		/// The new ImageX instance.</returns>
		public static ImageX FromHbitmap(ImagXpress imagXpress, IntPtr Hbitmap) {
			// Loads without a separate palette handle.
			return FromHbitmap(imagXpress, Hbitmap, IntPtr.Zero);
		}

		/// <summary>
		/// Creates a new ImageXData buffer and converts the specified GDI HBITMAP
		/// and its contents into the ImageXData buffer.
		/// </summary>
		/// <param name="imagXpress">
		/// The imagXpress component to which the resulting image will be
		/// bound to
		/// </param>
		/// <param name="Hbitmap"></param>
		/// <param name="Hpalette">GDI HPALETTE</param>
		/// <returns>
		/// The new ImageX instance.</returns>
		public static ImageX FromHbitmap(ImagXpress imagXpress, IntPtr Hbitmap, IntPtr Hpalette) {
			ImageX image = null;
			Result result = Result.Ok;
			// Builds an empty instance and hands the GDI bitmap and optional palette to the
			// worker; on failure the instance is disposed before the error is reported.
			image = new ImageX(imagXpress);
			if ((result = IXWorker.IX_LoadHBitmap(image._imagePointer, Hbitmap, Hpalette))
			    != Result.Ok) {
				if (image.imageXConstructedSuccessfully)
					image.Dispose();
				ErrorHandler.HandleError(typeof(ImageX), result);
			}
			return image;
		}

		/// <summary>
		/// Creates a new ImageXData buffer from a windows device-independent bitmap (DIB)
		/// (a monochrome, 4bpp, 8bpp, 24bpp or 32bpp image buffer)
		/// and its contents into the ImageXData buffer.
		/// </summary>
		/// <param name="imagXpress">
		/// The imagXpress component to which the resulting image will be
		/// bound to
		/// </param>
		/// <param name="hdib">Windows handle to the bitmap created in memory.</param>
		/// <returns>The new ImageX instance.</returns>
		public static ImageX FromHdib(ImagXpress imagXpress, IntPtr hdib) {
			// Defaults to not owning the DIB, so the caller stays responsible for freeing the
			// handle.
			return FromHdib(imagXpress, hdib, false);
		}

		/// <summary>
		/// Creates a new ImageXData buffer from a windows device-independent bitmap (DIB)
		/// (a monochrome, 4bpp, 8bpp, 24bpp or 32bpp image buffer)
		/// and its contents into the ImageXData buffer.
		/// </summary>
		/// <param name="imagXpress">
		/// The imagXpress component to which the resulting image will be
		/// bound to
		/// </param>
		/// <param name="hdib">Windows handle to the bitmap created in memory.</param>
		/// <param name="ownDib">Specifies who is responsible to free the windows handle.
		/// NOTE:  You must wait until ImagXpress.Events.Progress event issues 100%.</param>
		/// <returns>The new ImageX instance.</returns>
		public static ImageX FromHdib(ImagXpress imagXpress, IntPtr hdib, bool ownDib) {
			Result result = Result.Ok;
			ImageX image = null;
			image = new ImageX(imagXpress);
			// ownDib selects which handling mode the worker is told to apply to the handle:
			// hDibOwn when true, hDib otherwise.
			var expects = ownDib ? (int) ExpectedPrivateFromHdibMethods.hDibOwn : (int) ExpectedPrivateFromHdibMethods.hDib;
			if ((result = IXWorker.IX_LoadHDib(image._imagePointer, hdib, expects)) != Result.Ok) {
				if (image.imageXConstructedSuccessfully)
					image.Dispose();
				ErrorHandler.HandleError(typeof(ImageX), result);
			}
			return image;
		}

		/// <summary>
		/// Loads a DIB into this existing instance with a caller-chosen mode; a failure is reported
		/// without disposing this instance.
		/// </summary>
		private void FromHdib(IntPtr hdib, ExpectedPrivateFromHdibMethods method) {
			Result result = Result.Ok;
			if ((result = IXWorker.IX_LoadHDib(_imagePointer, hdib, (int) method))
			    != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
		}

		/// <summary>
		/// Performs a deep copy on the ImageX data.
		/// </summary>
		/// <returns>A new deep copy of the ImageX</returns>
		public ImageX Copy() {
			Result result = Result.Ok;
			ImageX dest = null;
			dest = new ImageX(_workspace);
			if ((result = IXWorker.IX_CopyImage(dest._imagePointer, _imagePointer))
			    != Result.Ok) {
				// On failure the copy is disposed and cleared before the error is reported.
				dest.Dispose();
				dest = null;
				ErrorHandler.HandleError(this, result);
			}
			dest._fileName = Filename;
			dest._page = Page;
			// The LoadOptions object is shared by reference, not cloned, so later changes to it
			// affect both images.
			dest._loadOptions = LoadOptions;
			// Comments are indexed from 1 through JpegCommentCount and re-added at the same
			// indexes in the copy.
			for (int jpegCommentsIndex = 1; jpegCommentsIndex <= JpegCommentCount; jpegCommentsIndex++)
				dest.AddJpegComment(jpegCommentsIndex, ReturnJpegComment(jpegCommentsIndex));
			GC.KeepAlive(this);
			return dest;
		}

		/// <summary>
		/// Fills in an ImageXData object and a LoadOptions object with basic information
		/// about the image contained in a file.  This is a Query-only operation.
		/// </summary>
		/// <param name="imagXpress"> The ImagXpress instance owning this static method.</param>
		/// <param name="filename">The path of the file to Query.</param>
		/// <returns>
		/// An ImageXData object filled in with the information.
		/// </returns>
		public static ImageXData QueryFile(ImagXpress imagXpress, string filename) {
			// Queries page 0 without loading any pixels.
			return QueryFile(imagXpress, filename, 0);
		}

		/// <summary>
		/// Fills in an ImageXData object and a LoadOptions object with basic information
		/// about the image contained in a file.  This is a Query-only operation.
		/// </summary>
		/// <param name="imagXpress"> The ImagXpress instance owning this static method.</param>
		/// <param name="filename">The path of the file to Query.</param>
		/// <param name="pageNumber">The page of the file to query.</param>
		/// <returns>
		/// An ImageXData object filled in with the information.
		/// </returns>
		public static ImageXData QueryFile(ImagXpress imagXpress, string filename, int pageNumber) {
			// Queries header information into a fresh ImageXData; the temporary LoadOptions
			// receives whatever the worker writes and is then discarded.
			Result result;
			LoadOptions loadOptions = new LoadOptions();
			ValidateWorkspace(imagXpress);
			ImageXData imageXData = new ImageXData();
			if ((result =
			     IXWorker.IX_QueryFile(imagXpress.Worker, filename, pageNumber, ref imageXData._data,
			                           ref loadOptions._data, ref imageXData._handle)) != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
			// Copies the raw fields filled by the worker into the ImageXData's public properties.
			imageXData.UpdateFromQuery();
			return imageXData;
		}

		/// <summary>
		/// Fills in an ImageXData object and a LoadOptions object with basic information
		/// about the image contained in a file.  This is Mode 2 of 2 modes.
		/// Mode 1 specifies a file name.
		/// </summary>
		/// <param name="imagXpress"> The ImagXpress instance owning this
		/// static method.</param>
		/// <param name="filename">The path of the file to Query.</param>
		/// <param name="pageNumber">The page of the file to query.</param>
		/// <param name="loadOptions">Modify default loadOptions.</param>
		/// <returns>
		/// An ImageXData object filled in with the information.
		/// </returns>
		public static ImageXData QueryFile(ImagXpress imagXpress, string filename, int pageNumber,
		                                   LoadOptions loadOptions) {
			// The caller's LoadOptions struct is passed by reference, so anything the worker
			// writes there is visible in the caller's object.
			ValidateWorkspace(imagXpress);
			Result result;
			ImageXData imageXData = new ImageXData();
			if ((result = IXWorker.IX_QueryFile(imagXpress.Worker, filename, pageNumber, ref imageXData._data,
			                                    ref loadOptions._data, ref imageXData._handle)) != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
			imageXData.UpdateFromQuery();
			return imageXData;
		}

		/// <summary>
		/// Queries a stream for information about the image.
		/// </summary>
		/// <param name="imagXpress">The ImagXpress instance owning this
		/// static method.</param>
		/// <param name="stream">The Stream to read from.</param>
		/// <param name="pageNumber">The page number of the image in the stream.  Zero-based.</param>
		/// <returns>ImageXData object containing information about the image.</returns>
		public static ImageXData QueryFromStream(ImagXpress imagXpress, Stream stream, int pageNumber) {
			// Uses default options, which are discarded after the query.
			LoadOptions loadOptions = new LoadOptions();
			return QueryFromStream(imagXpress, stream, pageNumber, loadOptions);
		}

		/// <summary>
		/// Queries a stream for information about the image.
		/// </summary>
		/// <param name="imagXpress">The ImagXpress instance owning this
		/// static method.</param>
		/// <param name="stream">The Stream to read from.</param>
		/// <param name="pageNumber"> The page number of the image in the stream. Zero-based.</param>
		/// <param name="loadOptions">Custom LoadOptions.</param>
		/// <returns>ImageXData object containing information about the image.</returns>
		public static ImageXData QueryFromStream(
			ImagXpress imagXpress, Stream stream, int pageNumber, LoadOptions loadOptions) {
			// The whole remaining stream is copied into memory first, so the stream ends up at its
			// end once the query is done.
			Result result = Result.Ok;
			byte[] buffer = null;
			ValidateWorkspace(imagXpress);
			ImageXData imageXData = new ImageXData();
			ReadStream(stream, ref buffer);
			if ((result = IXWorker.IX_QueryBufferPtr(imagXpress.Worker, buffer, buffer.Length, pageNumber,
			                                         ref imageXData._data, ref loadOptions._data, ref imageXData._handle))
			    != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
			imageXData.UpdateFromQuery();
			return imageXData;
		}

		/// <summary>
		/// Queries a buffer for information about the image.
		/// </summary>
		/// <param name="imagXpress">The ImagXpress instance owning this
		/// static method.</param>
		/// <param name="buffer">The byte[] to read from.</param>
		/// <param name="pageNumber">The page number of the image in the byte[].  Zero-based.</param>
		/// <param name="loadOptions">Custom LoadOptions.</param>
		/// <returns>ImageXData object containing information about the image.</returns>
		public static ImageXData QueryBuffer(
			ImagXpress imagXpress, byte[] buffer, int pageNumber, LoadOptions loadOptions) {
			Result result = Result.Ok;
			ValidateWorkspace(imagXpress);
			ImageXData imageXData = new ImageXData();
			if ((result = IXWorker.IX_QueryBufferPtr(imagXpress.Worker, buffer, buffer.Length, pageNumber,
			                                         ref imageXData._data, ref loadOptions._data, ref imageXData._handle))
			    != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
			imageXData.UpdateFromQuery();
			return imageXData;
		}

		/// <summary>
		/// Queries a buffer for information about the image.
		/// </summary>
		/// <param name="imagXpress">The ImagXpress instance owning this
		/// static method.</param>
		/// <param name="buffer">The byte[] to read from.</param>
		/// <param name="pageNumber">The page number of the image in the byte[].  Zero-based.</param>
		/// <returns>ImageXData object containing information about the image.</returns>
		public static ImageXData QueryBuffer(ImagXpress imagXpress, byte[] buffer, int pageNumber) {
			// Uses default options, which are discarded after the query.
			LoadOptions loadOptions = new LoadOptions();
			return QueryBuffer(imagXpress, buffer, pageNumber, loadOptions);
		}

		/// <summary>
		/// Converts the image to a global memory handle containing
		/// a bitmap information header, a color table, and the array
		/// of bitmap bits.  Useful when passing a bitmap between processes.
		/// Use TransferTo if you want to transfer a COPY of the bitmap.
		/// To Free the HDib, use a windows system call.
		/// The HDib is owned by the caller.
		/// </summary>
		/// <param name="release">
		/// If true the HDib will release the ImageX's deal of the
		/// bitmap data.</param>
		/// <returns>
		/// The contents of the ImageX as a HDIB.
		/// </returns>
		public IntPtr ToHdib(bool release) {
			Result result;
			IntPtr hdib = IntPtr.Zero;
			var method = release ? ExpectedPrivateToHdibMethods.hDibFlip : ExpectedPrivateToHdibMethods.hDibRelease;
			if ((result = IXWorker.IX_GetDib(_imagePointer, out hdib,
			                                 (int) method)) != Result.Ok) {
				ErrorHandler.HandleError(this, result);
			}
			GC.KeepAlive(this);
			return hdib;
		}

		/// <summary>
		/// Same as the public overload, but the caller supplies the mode directly.
		/// </summary>
		private IntPtr ToHdib(ExpectedPrivateToHdibMethods method) {
			Result result;
			IntPtr hdib = IntPtr.Zero;
			if ((result = IXWorker.IX_GetDib(_imagePointer, out hdib,
			                                 (int) method)) != Result.Ok) {
				ErrorHandler.HandleError(this, result);
			}
			GC.KeepAlive(this);
			return hdib;
		}

		/// <param name="Destination"></param>
		public void TransferTo(object Destination) {
			HdibWrapper.TransferTo(this, Destination);
		}

		/// <param name="Destination"></param>
		public void CopyTo(object Destination) {
			HdibWrapper.CopyTo(this, Destination);
		}

		//HDIB methods and GDI methods
		/// <summary>
		/// Provide the HBitmap handle (windows GDI functionality) for the ImageXData
		/// object. The purpose is to provide a caller with a pointer, the
		/// HBITMAP, which can be passed to any windows GDI function that
		/// expects an HBITMAP.  This method is sure to create a new
		/// windows bitmap each time it is called if supplied a TRUE.
		/// To free the Hbitmap, use a GDI call or ImagX internal GDI method.
		/// The Hbitmap is owned by the caller.
		/// </summary>
		/// <param name="release">
		/// If true the Hbitmap will release the ImageX's deal of the bitmap data.
		/// </param>
		/// <returns>GDI Hbitmap.</returns>
		public IntPtr ToHbitmap(bool release) {
			Result result;
			IntPtr hbitmap = IntPtr.Zero;
			if ((result = IXWorker.IX_GetHBitmap(_imagePointer, out hbitmap, release)) != Result.Ok) {
				ErrorHandler.HandleError(this, result);
			}
			GC.KeepAlive(this);
			return hbitmap;
		}

		/// <param name="hbitmap">GDI Handle to the bitmap to be disposed.</param>
		public static void DisposeHbitmap(IntPtr hbitmap) {
			Result result;
			if ((result = IXWorker.IX_DisposeGDIResource(hbitmap)) != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
		}

		/// <param name="Hdib"></param>
		public static void DisposeHdib(IntPtr Hdib) {
			Result result;
			if ((result = IXWorker.IX_DisposeHDIB(Hdib)) != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
		}

		/// <summary>
		/// Convert the image to an instance of a GDI+ Bitmap object.
		/// </summary>
		/// <param name="release">
		/// If true the Bitmap will steal the ImageX's deal of the bitmap data.
		/// </param>
		/// <returns>
		/// The new .NET Bitmap instance.</returns>
		public Bitmap ToBitmap(bool release) {
			Bitmap dotnetBitmap;
			IntPtr tempHbitmap = IntPtr.Zero;
			// The resolution is copied at precision 7 before ToHbitmap runs, since a releasing
			// call may hand the image data over.
			Resolution tempResolution = new Resolution(Resolution, 7);
			tempHbitmap = ToHbitmap(release);
			// FromHbitmap copies the pixels into the new Bitmap, so the HBITMAP can be freed right
			// after.
			dotnetBitmap = System.Drawing.Image.FromHbitmap(tempHbitmap);
			// With both resolution values at 0 the bitmap keeps the default DPI that GDI+
			// assigned.
			if (tempResolution.Dimensions.Width == 0 &&
			    tempResolution.Dimensions.Height == 0) {
				DisposeHbitmap(tempHbitmap);
				return dotnetBitmap;
			}
			// A single zero is replaced by the other value; 0 by 300 becomes 300 by 300.
			if (tempResolution.Dimensions.Width == 0)
				tempResolution.Dimensions = new SizeF(tempResolution.Dimensions.Height,
				                                      tempResolution.Dimensions.Height);
			else if (tempResolution.Dimensions.Height == 0)
				tempResolution.Dimensions = new SizeF(tempResolution.Dimensions.Width,
				                                      tempResolution.Dimensions.Width);
			else
				tempResolution.Dimensions = new SizeF(tempResolution.Dimensions.Width,
				                                      tempResolution.Dimensions.Height);
			Resolution imageXDResolution = new Resolution(
				tempResolution, Resolution.Precision);
			// Units are set to inches before the dimensions are read, because SetResolution takes
			// dots per inch.
			imageXDResolution.Units = GraphicsUnit.Inch;
			dotnetBitmap.SetResolution(imageXDResolution.Dimensions.Width, imageXDResolution.Dimensions.Height);
			DisposeHbitmap(tempHbitmap);
			GC.KeepAlive(this);
			return dotnetBitmap;
		}

		/// <summary>
		/// Gets a .NET GDI+ Graphics object that can be used to
		/// draw on the image.
		/// </summary>
		public Graphics GetGraphics() {
			if (_currentGraphics == null) {
				// The resolution is saved so ReleaseGraphics can restore it after the buffer is
				// rebuilt from the drawing bitmap.
				_currentGraphicsResolution = new Resolution(Resolution);
				var tempBitmap = ToBitmap(false);
				bool needsConversion = false;
				// Graphics.FromImage does not accept indexed formats, and 16 bpp RGB555 and
				// grayscale are listed alongside them, so these cases draw onto a 24 bpp copy
				// instead.
				switch (tempBitmap.PixelFormat) {
					case PixelFormat.Format16bppRgb555:
					case PixelFormat.Format1bppIndexed:
					case PixelFormat.Format4bppIndexed:
					case PixelFormat.Format8bppIndexed:
					case PixelFormat.Format16bppGrayScale:
						needsConversion = true;
						break;
				}
				if (needsConversion) {
					// The 24 bpp surface receives the image's DPI in inches so that drawing in
					// physical units scales like the original.
					_currentGraphicsBitmap = new Bitmap(tempBitmap.Width, tempBitmap.Height, PixelFormat.Format24bppRgb);
					Resolution xdResolution = new Resolution(Resolution);
					xdResolution.Units = GraphicsUnit.Inch;
					_currentGraphicsBitmap.SetResolution(xdResolution.Dimensions.Width,
					                                     xdResolution.Dimensions.Height);
				}
				else
					_currentGraphicsBitmap = tempBitmap;
				_currentGraphics = Graphics.FromImage(_currentGraphicsBitmap);
				if (needsConversion) {
					// The original bitmap is painted onto the 24 bpp surface at the origin and
					// then disposed, since only the copy is kept.
					_currentGraphics.DrawImage(tempBitmap, new Point(0, 0));
					tempBitmap.Dispose();
				}
			}
			else
				throw new ImageXException("Only one Graphics object at a time.");
			GC.KeepAlive(this);
			return _currentGraphics;
		}

		/// <summary>
		/// Releases the Graphics object and updates the ImageX with the changes made by
		/// drawing operations.
		/// </summary>
		public void ReleaseGraphics() {
			// Writes the drawing back into the image and disposes the drawing objects.
			ReleaseGraphics(true);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Releases the Graphics object created using ImageX.GetGraphics.
		/// </summary>
		/// <param name="update">
		/// If true copy the bitmap out of the Graphics.
		/// </param>
		public void ReleaseGraphics(bool update) {
			if (_currentGraphics != null && _currentGraphicsBitmap != null) {
				Result result = Result.Ok;
				if (update) {
					// A GDI bitmap of the drawing surface is passed to IX_SetHBitmap with no
					// palette, then freed once the copy is done.
					IntPtr currentHbitmap = _currentGraphicsBitmap.GetHbitmap();
					IntPtr currentHpalette = IntPtr.Zero;
					if ((result = IXWorker.IX_SetHBitmap(_imagePointer, currentHbitmap, currentHpalette))
					    != Result.Ok) {
						ErrorHandler.HandleError(this, result);
					}
					// Precision is raised to 7 only while the saved dimensions are copied, so they
					// are not rounded, and then restored on the saved value and on the image's
					// Resolution.
					var temp = _currentGraphicsResolution.Precision;
					_currentGraphicsResolution.Precision = 7;
					Resolution.Units = _currentGraphicsResolution.Units;
					Resolution.Dimensions = new SizeF(_currentGraphicsResolution.Dimensions);
					_currentGraphicsResolution.Precision = temp;
					Resolution.Precision = _currentGraphicsResolution.Precision;
					_currentGraphicsResolution = null;
					DisposeHbitmap(currentHbitmap);
				}
				// The bitmap and Graphics are disposed even when update is false, so the drawing
				// is discarded.
				_currentGraphicsBitmap.Dispose();
				_currentGraphicsBitmap = null;
				_currentGraphics.Dispose();
				_currentGraphics = null;
			}
			else {
				throw new ImageXException("No current Graphics object.");
			}
			GC.KeepAlive(this);
		}

		///<summary>
		/// Saves the image, in its current format to the specified file.This overload saves
		/// the associated annotations for this image.
		///</summary>
		///<param name="filename">
		/// A string that contains the name of
		/// the file to save this Image object to.
		///</param>
		public void Save(string filename) {
			Result result;
			SaveOptionsAnnotations saveOptions = new SaveOptionsAnnotations();
			saveOptions.View = CurrentView;
			SetWorkerTags();
			if ((result = IXWorker.IX_SaveFile(_imagePointer, filename, ref saveOptions._data)) != Result.Ok)
				ErrorHandler.HandleError(this, result);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Saves the ImageX data to the specified file.
		/// </summary>
		/// <param name="filename">Name of the output file.</param>
		/// <param name="saveOptions">Options for customizing how the image will be saved.</param>
		public void Save(string filename, SaveOptions saveOptions) {
			// Pending metadata edits are flushed first, then the options are synced and validated
			// before their structs are marshalled.
			SetWorkerTags();
			saveOptions.Update();
			saveOptions.Validate();

			// TIFF with JPEG or Jpeg7 compression is rejected up front for 1 bpp images, before
			// the worker is called.
			if (saveOptions.Format == ImageXFormat.Tiff)
				if ((saveOptions.Tiff.Compression == Compression.Jpeg) ||
				    (saveOptions.Tiff.Compression == Compression.Jpeg7)) {
					if (_imageXData.BitsPerPixel == 1)
						throw new ImagXpressException(Result.ErrorInvalidBitDepth,
						                              "In order to save the image as a TIFF with JPEG compression, the bit depth of the image can't be 1bpp.  Upsample the image first using the Processor.ColorDepth() method.");
				}

			Result result;
			// Every format-specific options struct is passed by reference; the worker uses those
			// that match saveOptions.Format.
			if ((result =
			     IXWorker.IX_SaveFileWithOptions(
				     _imagePointer, filename, ref saveOptions.Internet._data, ref saveOptions._data,
				     ref saveOptions.Annotations._data, ref saveOptions.Exif._data, ref saveOptions.Gif._data,
				     ref saveOptions.Jls._data, ref saveOptions.Jp2._data, ref saveOptions.Jpeg._data,
				     ref saveOptions.Ljp._data, ref saveOptions.Pdf._data, ref saveOptions.Png._data,
				     ref saveOptions.Tiff._data, ref saveOptions.Wsq._data, ref saveOptions.Jbig2._data,
				     ref saveOptions.Pic._data, ref saveOptions.Dcx._data, ref saveOptions.Icon._data,
				     ref saveOptions.JpegXR._data,
				     ref saveOptions.Modca._data, ref saveOptions.Bmp._data))
			    != Result.Ok) {
				ErrorHandler.HandleError(this, result);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Saves the ImageX data to the specified stream.
		/// </summary>
		/// <param name="stream">Stream object to save to.</param>
		/// <param name="format">Desired output format.</param>
		public void SaveStream(Stream stream, ImageXFormat format) {
			// Wraps the format in default options and delegates to the other overload, which
			// repeats Update and Validate.
			SaveOptions saveOptions = new SaveOptions();
			saveOptions.Format = format;
			saveOptions.Update();
			saveOptions.Validate();
			SaveStream(stream, saveOptions);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Saves the ImageX data to the specified stream.
		/// </summary>
		/// <param name="stream">Stream object to save to.</param>
		/// <param name="saveOptions">Custom save options.</param>
		public void SaveStream(Stream stream, SaveOptions saveOptions) {
			// Saves into a worker memory buffer instead of a file: saveToBuffer is set, the file
			// name is left empty, and the returned buffer handle is copied into the stream.
			SetWorkerTags();
			saveOptions._data.saveToBuffer = true;
			saveOptions.Update();
			saveOptions.Validate();
			Result result;
			string filename = string.Empty;
			if (
				(result =
				 IXWorker.IX_SaveFileWithOptions(
					 _imagePointer, filename, ref saveOptions.Internet._data, ref saveOptions._data,
					 ref saveOptions.Annotations._data, ref saveOptions.Exif._data, ref saveOptions.Gif._data,
					 ref saveOptions.Jls._data, ref saveOptions.Jp2._data, ref saveOptions.Jpeg._data,
					 ref saveOptions.Ljp._data, ref saveOptions.Pdf._data, ref saveOptions.Png._data,
					 ref saveOptions.Tiff._data, ref saveOptions.Wsq._data, ref saveOptions.Jbig2._data,
					 ref saveOptions.Pic._data, ref saveOptions.Dcx._data, ref saveOptions.Icon._data,
					 ref saveOptions.JpegXR._data, ref saveOptions.Modca._data, ref saveOptions.Bmp._data)) !=
				Result.Ok) {
				ErrorHandler.HandleError(this, result);
			}
			// WriteStream copies the bytes and frees the worker buffer; with no handle nothing is
			// written.
			if (saveOptions._data.bufferHandle != IntPtr.Zero)
				WriteStream(stream, saveOptions._data.bufferHandle);
			// Both fields are reset so the same SaveOptions can then be used for a file save
			// without sending a stale handle.
			saveOptions._data.bufferHandle = IntPtr.Zero;
			saveOptions._data.saveToBuffer = false;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Copies the memory in the HGlobal into the stream.
		/// </summary>
		/// <param name="stream">Stream to write to.</param>
		/// <param name="hGlobal">Pointer to binary buffer.</param>
		private static void WriteStream(Stream stream, IntPtr hGlobal) {
			int curPos = 0;
			int bytes = 64000;
			var source = IntPtr.Zero;
			long iSource = 0;
			int bytesToCopy = 0;
			int bytesLeft = 0;
			if (IXWorker.IX_LockBuffer(hGlobal, out source, out bytesToCopy) == Result.Ok) {
				var localBuffer = new Byte[64000];
				// The first chunk is the smaller of 64000 and the total size, and a size of 0
				// skips the loop.
				if (64000 < bytesToCopy)
					bytes = 64000;
				else
					bytes = bytesToCopy;
				bytesLeft = bytesToCopy;
				// Each pass copies, writes and advances the source pointer; 150000 bytes go out as
				// 64000, 64000 and 22000, and the loop ends when bytesLeft reaches 0.
				while (bytes != 0) {
					Marshal.Copy(source, localBuffer, 0, bytes);
					stream.Write(localBuffer, 0, bytes);
					curPos += bytes;
					iSource = source.ToInt64() + bytes;
					source = new IntPtr(iSource);
					bytesLeft = bytesToCopy - curPos;
					if (bytesLeft < 64000)
						bytes = bytesLeft;
					else
						bytes = 64000;
				}
			}
			// The buffer is released even when locking failed; the stream is neither flushed nor
			// rewound here.
			IXWorker.IX_UnlockAndFreeBuffer(hGlobal);
		}

		/// <summary>
		/// Reads straight from the native image's resolution, in whatever units it currently uses.
		/// </summary>
		public float HorizontalResolution {
			get { return _imageXData.Resolution.Dimensions.Width; }
		}

		public float VerticalResolution {
			get { return _imageXData.Resolution.Dimensions.Height; }
		}

		/// <summary>
		/// Setting the units writes through to the image's resolution object.
		/// </summary>
		public GraphicsUnit ResolutionUnits {
			get { return _imageXData.Resolution.Units; }
			set { _imageXData.Resolution.Units = value; }
		}

		/// <summary>
		/// The number of significant figures used to generate the string
		/// that represents the resolution.
		/// </summary>
		/// <exception cref="System.ArgumentOutOfRangeException">Thrown when value
		/// is not between 0 and 7, inclusive.</exception>
		public int ResolutionPrecision {
			get { return _imageXData.Resolution.Precision; }
			set {
				if (value < 0 || value > 7) {
					string message = String.Format(
						CultureInfo.CurrentUICulture,
						"Value supplied: {0} was not between Resolution.MinimumPrecision(0) and Resolution.MaximumPrecision(7)",
						value);
					throw new ArgumentOutOfRangeException("ResolutionPrecision", message);
				}
				_imageXData.Resolution.Precision = value;
			}
		}

		/// <summary>
		/// Asks the worker to stop its current operation; the stream-load callback uses it to abort
		/// a load.
		/// </summary>
		public void Cancel() {
			Result result;
			if ((result = IXWorker.IX_Cancel(_imagePointer)) != Result.Ok)
				ErrorHandler.HandleError(this, result);
			GC.KeepAlive(this);
		}

		/// <summary>Gets the file name of the image.</summary>
		public string Filename {
			// Empty for images not loaded from a file, since only the file load paths and Copy set
			// it.
			get { return _fileName; }
		}

		/// <summary>
		/// Gets or sets the page number of the image.
		/// </summary>
		/// <value>The page number of the image.</value>
		public int Page {
			// Setting a page reloads from the stored file name, reusing stored options when
			// present; the reload clears cached metadata and disposes the instance if it fails.
			get { return _page; }
			set {
				_page = value;
				if (_loadOptions == null)
					LoadFile(_fileName, value);
				else
					LoadFile(_fileName, value, _loadOptions);
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Gets the total number of pages contained in the image file.
		/// </summary>
		/// <value>The total number of pages contained in the image file.</value>
		public int PageCount {
			// Starts at -1, which is the value returned when HandleError returns instead of
			// throwing.
			get {
				Result result;
				int pagesCount = -1;
				if ((result = IXWorker.IX_GetPages(_imagePointer, out pagesCount)) != Result.Ok)
					ErrorHandler.HandleError(this, result);
				GC.KeepAlive(this);
				return pagesCount;
			}
		}

		public Resolution Resolution {
			// The same object as ImageXData.Resolution, so changes made through it alter the
			// image.
			get { return _imageXData.Resolution; }
		}

		public ImageXData ImageXData {
			get { return _imageXData; }
		}

		/// <summary>
		/// The size and format properties fall back to 0, Unknown or Rgb once the ImageXData has
		/// been released by disposal.
		/// </summary>
		public Int32 Width {
			get {
				if (_imageXData != null)
					return _imageXData.Width;
				return 0;
			}
		}

		public Int32 Height {
			get {
				if (_imageXData != null)
					return _imageXData.Height;
				return 0;
			}
		}

		public ImageXFormat Format {
			get {
				if (_imageXData != null)
					return _imageXData.Format;
				return ImageXFormat.Unknown;
			}
		}

		public Compression Compression {
			get {
				if (_imageXData != null)
					return _imageXData.Compression;
				return Compression.Unknown;
			}
		}

		public ColorSpace ColorSpace {
			get {
				if (_imageXData != null)
					return _imageXData.ColorSpace;
				return ColorSpace.Rgb;
			}
		}

		///<summary>Gets the number of bits per pixel for the image.</summary>
		public Int32 BitsPerPixel {
			get {
				if (_imageXData != null)
					return _imageXData.BitsPerPixel;
				return 0;
			}
		}

		///<summary>Gets the LoadOptions object associated with this image.</summary>
		public LoadOptions LoadOptions {
			// Holds the options of the last file or buffer load; stream loads clear it once they
			// finish.
			get { return _loadOptions; }
		}

		///<summary>If true, processor operations will ask the controller to invalidate
		///the controller's image.</summary>
		public bool AutoInvalidate {
			// Always reads the worker's current setting and refreshes the cached field before
			// returning it.
			get {
				Result result;
				bool doAutoInvalidate;
				if ((result = IXWorker.IX_GetImageAutoInvalidate(_imagePointer, out doAutoInvalidate)) != Result.Ok)
					ErrorHandler.HandleError(this, result);
				_autoInvalidate = doAutoInvalidate;
				GC.KeepAlive(this);
				return _autoInvalidate;
			}
			// Writes through to the worker and caches the value only after the call returns.
			set {
				Result result;
				if ((result = IXWorker.IX_SetImageAutoInvalidate(_imagePointer, value)) != Result.Ok)
					ErrorHandler.HandleError(this, result);
				_autoInvalidate = value;
				GC.KeepAlive(this);
			}
		}

		///<summary>
		/// If true, ImageX will create a pool to hold previous image states.
		///</summary>
		public bool UndoEnabled {
			// Reads the worker setting each time, so the cached field only mirrors the last
			// answer.
			get {
				Result result;
				bool doUndo;
				if ((result = IXWorker.IX_GetUndoEnabled(_imagePointer, out doUndo)) != Result.Ok)
					ErrorHandler.HandleError(this, result);
				_undoEnabled = doUndo;
				GC.KeepAlive(this);
				return _undoEnabled;
			}
			// When enabled, the worker keeps previous image states, and their memory is included
			// in the size reported through OnImageChanged.
			set {
				Result result;
				if ((result = IXWorker.IX_SetUndoEnabled(_imagePointer, value)) != Result.Ok)
					ErrorHandler.HandleError(this, result);
				_undoEnabled = value; 
				GC.KeepAlive(this);
			}
		}

		///<summary>
		/// Performs the Undo operation.
		///</summary>
		public void Undo() {
			// Asks the worker to restore the previous image state.
			Result result;
			if ((result = IXWorker.IX_Undo(_imagePointer)) != Result.Ok)
				ErrorHandler.HandleError(this, result);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// File query method. Returns the number of pages in the given image file.
		/// </summary>
		/// <param name="imagXpress">The ImagXpress instance.</param>
		/// <param name="fileName">Path to image file.</param>
		/// <returns>
		/// Total number of pages in the file.
		/// </returns>
		public static int NumPages(ImagXpress imagXpress, string fileName) {
			Result result;
			int numPages = -1;
			if ((result = IXWorker.IX_NumPages(imagXpress.Worker, fileName, out numPages)) != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result);
			return numPages;
		}

		/// <summary>
		/// Deletes the specified page from a TIFF multi-page document or PDF Collection.
		/// Existing TIFF pages are preserved.
		/// </summary>
		/// <param name="imagXpress">The ImagXpress component.</param>
		/// <param name="filename">Path to file.</param>
		/// <param name="pageNumber">Page number to delete.</param>
		public static void DeletePage(ImagXpress imagXpress, string filename, int pageNumber) {
			Result result;
			ImageX imageX = null;
			try {
				imageX = new ImageX(imagXpress);
				if ((result = IXWorker.IX_DeletePage(imageX._imagePointer, filename, pageNumber))
				    != Result.Ok)
					ErrorHandler.HandleError(typeof(ImageX), result);
			}
			catch {
				// Rethrows the original exception unchanged, so the finally block is the only
				// effect of this try.
				throw;
			}
			finally {
				if (imageX != null)
					imageX.Dispose();
				GC.KeepAlive(imageX);
			}
		}

		/// <summary>
		/// Deletes the specified pages from a TIFF multi-page document or PDF Collection.
		/// Existing TIFF pages are preserved.  This is an expensive operation for multi-page TIFFs.
		/// </summary>
		/// <param name="imagXpress">The ImagXpress component.</param>
		/// <param name="filename">Path to file.</param>
		/// <param name="pageNumber">Page to delete.</param>
		/// <param name="numberOfPages">Number of pages.</param>
		public static void DeletePages(
			ImagXpress imagXpress, string filename, int pageNumber, int numberOfPages) {
			// Deletes numberOfPages pages starting at pageNumber through a temporary instance that
			// is always disposed.
			Result result;
			ImageX imageX = null;
			try {
				imageX = new ImageX(imagXpress);
				if ((result = IXWorker.IX_DeletePages(
					imageX._imagePointer, filename, pageNumber, numberOfPages)) != Result.Ok)
					ErrorHandler.HandleError(typeof(ImageX), result);
			}
			catch {
				throw;
			}
			finally {
				if (imageX != null)
					imageX.Dispose();
				GC.KeepAlive(imageX);
			}
		}

		/// <summary>
		/// Makes a copy of file, purging any pages that have an empty (0 by 0) resolution
		/// and that are tiled, nested or both.
		/// </summary>
		/// <remarks>If any pages are dropped (and the file is not the only file in its
		/// directory) the destination file will have a TIFF extension, e.g. "-A.tif".
		/// </remarks>
		/// <param name="imagXpress">Imagxpress component.</param>
		/// <param name="srcFileName">Source-file name.</param>
		/// <param name="dstFileName">Destination-file name.</param>
		public static void CompactFile(
			ImagXpress imagXpress, string srcFileName, string dstFileName) {
			// Runs the worker's file compaction from source to destination through a temporary
			// buffer that is always disposed.
			Result result;
			ImageX imageX = null;
			try {
				imageX = new ImageX(imagXpress);
				if ((result = IXWorker.IX_CompactFile(
					imageX._imagePointer, srcFileName, dstFileName)) != Result.Ok)
					ErrorHandler.HandleError(typeof(ImageX), result);
			}
			catch {
				throw;
			}
			finally {
				if (imageX != null)
					imageX.Dispose();
				GC.KeepAlive(imageX);
			}
		}

		/// <summary>
		/// Inserts the first page of srcFileName as a TIFF page before the specified
		/// page in dstFileName.
		/// </summary>
		/// <remarks>Has no effect on non-TIFF formats.</remarks>
		/// <param name="imagXpress">Imagxpress component.</param>
		/// <param name="srcFileName">Source-file name.</param>
		/// <param name="dstFileName">Destination-file name.</param>
		/// <param name="pageNumber">Page number.</param>
		public static void InsertPage(
			ImagXpress imagXpress, string srcFileName, string dstFileName, int pageNumber) {
			// Inserts through a temporary instance that is disposed in finally.
			Result result;
			ImageX imageX = null;
			try {
				imageX = new ImageX(imagXpress);
				if ((result = IXWorker.IX_InsertPage(
					imageX._imagePointer, srcFileName, dstFileName, pageNumber))
				    != Result.Ok)
					ErrorHandler.HandleError(typeof(ImageX), result);
			}
			catch {
				throw;
			}
			finally {
				if (imageX != null)
					imageX.Dispose();
				GC.KeepAlive(imageX);
			}
		}

		/// <summary>
		/// Inserts the specified pages from srcFileName into dstFileName preserving
		/// all existing pages.  This is an expensive operation for multi-page TIFFs.
		/// </summary>
		/// <remarks> Has no effect on non-TIFF formats.</remarks>
		/// <param name="imagXpress">Imagxpress component.</param>
		/// <param name="sourceFileName">Source-file name.</param>
		/// <param name="sourcePageNumber">Source page number.</param>
		/// <param name="numberOfPages">Number of pages.</param>
		/// <param name="destinationFileName">Destination-file name.</param>
		/// <param name="destinationPageNumber">Destination page number.</param>
		public static void InsertPages(
			ImagXpress imagXpress, string sourceFileName, int sourcePageNumber, int numberOfPages,
			string destinationFileName, int destinationPageNumber) {
			// Copies numberOfPages pages starting at sourcePageNumber into the destination at
			// destinationPageNumber through a temporary instance that is always disposed.
			Result result;
			ImageX imageX = null;
			try {
				imageX = new ImageX(imagXpress);
				if ((result = IXWorker.IX_InsertPages(
					imageX._imagePointer, sourceFileName, sourcePageNumber, numberOfPages,
					destinationFileName,
					destinationPageNumber)) != Result.Ok)
					ErrorHandler.HandleError(typeof(ImageX), result);
			}
			catch {
				throw;
			}
			finally {
				if (imageX != null)
					imageX.Dispose();
				GC.KeepAlive(imageX);
			}
		}

		/// <summary>
		/// Gets or sets the tags within the image's collection.
		/// </summary>
		/// <value>An ImageXTagCollection collection of all tags.</value>
		/// <threadsafety static="true" instance="false" />
		public ImageXTagCollection Tags {
			// Checks the professional-edition license, then reads the tags from the native buffer
			// on first access and caches them as not dirty.
			get {
				var result = Result.Ok;
				if ((result = IXWorker.IX_IPLicenseCheck(Workspace.Worker, IXWorker.ProfessionalEdition))
				    != Result.Ok)
					ErrorHandler.HandleError(this, result);
				if (_tags == null) {
					FetchTagsFromCurrentImage(this);
					_dirtyTags = false;
				}
				GC.KeepAlive(this);
				return _tags;
			}
			// Assigning a non-null collection marks it dirty, so the next save deletes every
			// native tag and writes this collection; assigning null leaves the native tags
			// untouched.
			set {
				Result result = Result.Ok;
				if ((result = IXWorker.IX_IPLicenseCheck(Workspace.Worker, IXWorker.ProfessionalEdition))
				    != Result.Ok)
					ErrorHandler.HandleError(this, result);
				_tags = value;
				if (_tags != null)
					_dirtyTags = true;
				else
					_dirtyTags = false;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Fetches the tags from the currently worker loaded image and
		/// into the ImageXTagCollection
		/// </summary>
		/// <param name="image">ImageX image.</param>
		internal void FetchTagsFromCurrentImage(ImageX image) {
			var levels = (Byte) 0;
			Int32 tagNumber;
			TagTypes tagType;
			Result result;
			ImageXTag singleTag;
			object tagData;
			bool firstError = true;
			tagData = new UnknownWrapper(new object());
			_tags = new ImageXTagCollection();
			for (levels = (Byte) 0; levels < 5; levels++) {
				result = IXWorker.IX_FirstTag(image._imagePointer, levels);
				if (result != Result.Ok) {
					if (firstError) {
						_tags = null;
						tagData = null;
					}
				}
				firstError = false;
				while (result == Result.Ok) {
					tagNumber = IXWorker.IX_GetTagNumber(image._imagePointer);
					tagType = (TagTypes) IXWorker.IX_GetTagType(image._imagePointer);
					// The tag data is returned as an object, and each ImageXTag keeps it together
					// with its number, level and type.
					IXWorker.IX_GetTagDataPtr(image._imagePointer, out tagData);
					singleTag = new ImageXTag(tagNumber, levels, tagData, tagType);
					_tags.NewAdd(singleTag);
					result = IXWorker.IX_NextTag(image._imagePointer);
				}
			}
			GC.KeepAlive(this);
		}

		private bool _dirtyTags;

		/// <summary>
		/// True when the whole collection was replaced or when the cached collection reports its
		/// own edits.
		/// </summary>
		internal bool IsTagsDirty {
			get {
				bool dirtyTags = _dirtyTags;
				if (dirtyTags == false) {
					if (_tags != null) {
						dirtyTags = _tags.IsDirty;
					}
				}
				return dirtyTags;
			}
		}

		/// <summary>
		/// Places tags within the worker tag collection.
		/// </summary>
		internal void SetWorkerTags() {
			Int32 tagElementsCount;
			// Dirtiness is captured before any work starts, because the collections are cleared
			// and set to null during this method.
			bool tagsIsDirty = IsTagsDirty;
			if (_dirtyIptcDataSet)
				IXWorker.IX_IPTCDeleteAllDataSet(_imagePointer);
			if (_dirtyCalsTag)
				IXWorker.IX_CALSDeleteAllTag(_imagePointer);
			if (tagsIsDirty)
				IXWorker.IX_DeleteAllTags(_imagePointer);
			if (_dirtyModcaTag)
				IXWorker.IX_MODCADeleteAllTag(_imagePointer);
			//Enter each selected IPTC dataset individually including, if supplied, the tag.
			if (_iptcCol != null && _dirtyIptcDataSet) {
				foreach (ImageXIptcData iptcData in _iptcCol) {
					// Each IPTC dataset is added with its record, dataset number, type, length and
					// data field.
					IXWorker.IX_IPTCAddDataSet(_imagePointer, iptcData.Record, iptcData.DataSet,
					                           (Int32) iptcData.DataSetType, (Int32) iptcData.DataSetLength,
					                           iptcData.DataField);
				}
				_iptcCol.Clear();
				_dirtyIptcDataSet = false;
				_iptcCol = null;
			}
			if (_calsCol != null && _dirtyCalsTag) {
				foreach (ImageCalsTag calsTag in _calsCol) {
					IXWorker.IX_CALSAddTag(_imagePointer, calsTag.CalsId, calsTag.CalsData);
				}
				_calsCol.Clear();
				_calsCol = null;
				_dirtyCalsTag = false;
			}
			if (_modcaCol != null && _dirtyModcaTag) {
				foreach (ImageModcaTag modcaTag in _modcaCol) {
					IXWorker.IX_MODCAAddTag(
						_imagePointer, modcaTag.ModcaId, modcaTag.ModcaDataLength,
						modcaTag.ModcaDataField);
				}
				_modcaCol.Clear();
				_modcaCol = null;
				_dirtyModcaTag = false;
			}
			// With no tag collection, or one that is unchanged, the native tags are left as they
			// are.
			if ((_tags == null) || (!tagsIsDirty))
				return;
			foreach (ImageXTag tag in _tags) {
				object pData = null;
				tagElementsCount = tag.TagElementsCount;
				// Picks the typed array matching the tag type; Rational uses the same unsigned
				// 32-bit getter as Long and Srational the same signed one as Slong, and an
				// unlisted type sends null data.
				switch (tag.TagType) {
					case TagTypes.Sbyte:
						pData = tag.GetSBytesTag();
						break;
					case TagTypes.Byte:
						pData = tag.GetTagBytes();
						break;
					case TagTypes.Ascii:
						pData = tag.GetTagBytes();
						break;
					case TagTypes.Sshort:
						pData = tag.GetTagInt16();
						break;
					case TagTypes.Short:
						pData = tag.GetUInt16Tag();
						break;
					case TagTypes.Long:
						pData = tag.GetUint32Tag();
						break;
					case TagTypes.Slong:
						pData = tag.GetTagInt32();
						break;
					case TagTypes.Rational:
						pData = tag.GetUint32Tag();
						break;
					case TagTypes.Srational:
						pData = tag.GetTagInt32();
						break;
					case TagTypes.Undefine:
						pData = tag.GetTagBytes();
						break;
					case TagTypes.Float:
						pData = tag.GetTagFloat();
						break;
					case TagTypes.Double:
						pData = tag.GetTagDouble();
						break;
				}
				IXWorker.IX_AddTag(_imagePointer, tag.TagNumber, tag.TagLevel, (short) tag.TagType,
				                   tagElementsCount, pData);
			}
			// The entries are cleared without disposing them, and the cache is dropped so the next
			// Tags access reads them back from the worker.
			_tags.Clear(false);
			_dirtyTags = false;
			_tags = null;
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Gets the number of JPEG comments.
		/// </summary>
		/// <value>The JPEG comment count.</value>
		public int JpegCommentCount {
			// Returns 0 instead of reporting an error when the worker cannot count the comments.
			get {
				int commentcount;
				if (IXWorker.IX_GetJpgCmtCount(_imagePointer, out commentcount) == Result.Ok)
					return commentcount;
				return 0;
			}
		}

		/// <summary>
		/// Returns a JPEG comment by its index.
		/// </summary>
		/// <param name="Index">
		/// A <see cref="System.Int32"></see> that contains the index of the
		/// comment to return.
		/// </param>
		/// <returns>The JPEG comment.</returns>
		public string ReturnJpegComment(int Index) {
			// The worker returns a BSTR pointer, which PtrToStringBSTR copies into a managed
			// string.
			string jpegComment;
			Result result = Result.Ok;
			try {
				IntPtr bufferPointer = IntPtr.Zero;
				if ((result = IXWorker.IX_GetJpegCmt(_imagePointer, Index, out bufferPointer))
				    != Result.Ok) {
					ErrorHandler.HandleError(this, result);
				}
				jpegComment = Marshal.PtrToStringBSTR(bufferPointer);
				GC.KeepAlive(this);
				return jpegComment;
			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Deletes the JPEG comment associated with the specified index.
		/// </summary>
		/// <param name="Index">
		/// A <see cref="System.Int32"></see> that contains the index of the comment to
		/// delete.
		/// </param>
		public void DeleteJpegComment(int Index) {
			// Comment indexes start at 1, as in Copy.
			Result result = Result.Ok;
			try {
				if ((result = IXWorker.IX_JpegCmtDelete(_imagePointer, Index)) != Result.Ok) {
					ErrorHandler.HandleError(this, result);
				}
			}
			catch {
				throw;
			}
			GC.KeepAlive(this);
		}

		///<summary>
		/// Adds a JPEG comment to the image at the specified index.
		///</summary>
		///<param name="Index">
		/// A <see cref="System.Int32"></see> that contains the index of the
		/// JPEG comment to add.
		///</param>
		///<param name="comment">
		/// A <see cref="System.String"></see> that contains the JPEG comment to
		/// add.
		///</param>
		public void AddJpegComment(int Index, string comment) {
			// Inserts the comment at the given index through the worker.
			Result result = Result.Ok;
			try {
				if ((result = IXWorker.IX_JpegCmtAdd(_imagePointer, Index, comment))
				    != Result.Ok) {
					ErrorHandler.HandleError(this, result);
				}
			}
			catch {
				throw;
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Gets or sets the IPTC dataset collection.
		/// </summary>
		public ImageXIptcCollection IptcDataSet {
			// Checks the license, then on first access collects every IPTC dataset; when the image
			// has none the property returns null.
			get {
				Result result = Result.Ok;
				if ((result = IXWorker.IX_IPLicenseCheck(Workspace.Worker, IXWorker.ProfessionalEdition))
				    != Result.Ok)
					ErrorHandler.HandleError(this, result);
				if (_iptcCol == null) {
					_dirtyIptcDataSet = false;
					byte record = 0;
					byte dataSet = 0;
					int dataSetType = 0;
					int dataSetLength = 0;
					object dataField = new UnknownWrapper(new object());
					result = IXWorker.IX_IPTCFirstDataSet(_imagePointer);
					if (result == Result.Ok)
						_iptcCol = new ImageXIptcCollection();
					while (result == Result.Ok) {
						// Each dataset is read before the cursor advances, and the first non-Ok
						// result ends the walk.
						result = IXWorker.IX_IPTCGetDataSet(
							_imagePointer, out record, out dataSet, out dataSetType, out dataSetLength,
							out dataField);
						if (result == Result.Ok) {
							_iptcCol.Add(new ImageXIptcData(
								             record, dataSet, dataSetType, dataSetLength, dataField));
							result = IXWorker.IX_IPTCNextDataSet(_imagePointer);
						}
					}
				}
				GC.KeepAlive(this);
				return _iptcCol;
			}
			// Replacing the cache with a different object clears the old one; any non-null value
			// is marked dirty so the next save rewrites all IPTC data, and null leaves the native
			// IPTC data as it is.
			set {
				Result result = Result.Ok;
				if ((result = IXWorker.IX_IPLicenseCheck(Workspace.Worker, IXWorker.ProfessionalEdition))
				    != Result.Ok)
					ErrorHandler.HandleError(this, result);
				if (_iptcCol != null && _iptcCol != value)
					_iptcCol.Clear();
				_iptcCol = value;
				if (_iptcCol != null)
					_dirtyIptcDataSet = true;
				else
					_dirtyIptcDataSet = false;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Gets or sets the MODCA tag collection.
		/// </summary>
		public ImageModcaCollection ModcaTags {
			// Same lazy pattern as IptcDataSet: a license check, then a one-time walk that leaves
			// null when the image has no MODCA tags.
			get {
				Result result = Result.Ok;
				if ((result = IXWorker.IX_IPLicenseCheck(Workspace.Worker, IXWorker.ProfessionalEdition))
				    != Result.Ok)
					ErrorHandler.HandleError(this, result);
				if (_modcaCol == null) {
					_dirtyModcaTag = false;
					int modcaId = 0;
					int modcaDataLength = 0;
					object modcaDataField = new UnknownWrapper(new object());
					result = IXWorker.IX_MODCAFirstTag(_imagePointer);
					if (result == Result.Ok)
						_modcaCol = new ImageModcaCollection();
					while (result == Result.Ok) {
						result = IXWorker.IX_MODCAGetCurrentTag(
							_imagePointer, out modcaId, out modcaDataLength, out modcaDataField);
						if (result == Result.Ok) {
							_modcaCol.Add(
								new ImageModcaTag(modcaId, modcaDataLength, modcaDataField));
							result = IXWorker.IX_MODCANextTag(_imagePointer);
						}
					}
				}
				GC.KeepAlive(this);
				return _modcaCol;
			}
			// A non-null value marks the MODCA tags dirty, so the next save deletes and re-adds
			// all of them.
			set {
				Result result = Result.Ok;
				if ((result = IXWorker.IX_IPLicenseCheck(Workspace.Worker, IXWorker.ProfessionalEdition))
				    != Result.Ok)
					ErrorHandler.HandleError(this, result);
				if (_modcaCol != null && _modcaCol != value)
					_modcaCol.Clear();
				_modcaCol = value;
				if (_modcaCol != null)
					_dirtyModcaTag = true;
				else
					_dirtyModcaTag = false;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Reads a EXIF data from a TIFF, JPEG, or PIC file.
		/// Can also read all the Tag information even if no EXIF is found.
		/// </summary>
		public static ImageX ReadAllMetaData(ImagXpress imagXpress, string filename, int pageNumber) {
			ImageX image = null;
			try {
				image = new ImageX(imagXpress);
				Result result;
				if ((result = IXWorker.IX_MetaGetPicList(image._imagePointer, filename, pageNumber))
				    != Result.Ok) {
					if (image.imageXConstructedSuccessfully)
						image.Dispose();
					ErrorHandler.HandleError(typeof(ImageX), result);
				}
			}
			catch {
				throw;
			}
			return image;
		}

		/// <summary>
		/// Saves an EXIF or TAG to a TIFF, JPEG, or PIC format file.
		/// </summary>
		public static void SaveAllMetaData(
			ImagXpress imagXpress, ImageX dataCollection, string filename, int pageNumber) {
			try {
				dataCollection.SetWorkerTags();
				Result result;
				if ((result =
				     IXWorker.IX_MetaSetPicList(dataCollection._imagePointer, filename,
				                                pageNumber)) != Result.Ok) {
					ErrorHandler.HandleError(typeof(ImageX), result);
				}
			}
			catch {
				throw;
			}
		}

		/// <summary>
		/// Gets or sets the CALS tag collection associated with this image.
		/// </summary>
		public ImageCalsCollection CalTags {
			// Reads the CALS tags once and caches them; no license check is made here, and an
			// image without CALS tags returns null.
			get {
				if (_calsCol == null) {
					_dirtyCalsTag = false;
					string calsId;
					string calsData;
					Result result = IXWorker.IX_CALSFirstTag(_imagePointer);
					if (result == Result.Ok)
						_calsCol = new ImageCalsCollection();
					while (result == Result.Ok) {
						result = IXWorker.IX_CALSGetCurrentTag(_imagePointer, out calsId,
						                                       out calsData);
						if (result == Result.Ok) {
							_calsCol.Add(new ImageCalsTag(calsId, calsData));
							result = IXWorker.IX_CALSNextTag(_imagePointer);
						}
					}
				}
				GC.KeepAlive(this);
				return _calsCol;
			}
			// Replacing the cache clears the old collection; non-null marks it dirty, so the next
			// save rewrites every CALS tag.
			set {
				if (_calsCol != null && _calsCol != value)
					_calsCol.Clear();
				_calsCol = value;
				if (_calsCol != null)
					_dirtyCalsTag = true;
				else
					_dirtyCalsTag = false;
				GC.KeepAlive(this);
			}
		}

		#region CAD Fast Open

		//So we can call CADClose
		private bool _isCadFastOpen;

		/// <summary>
		/// Opens a CAD file for later views without rendering a page, with or without options; a
		/// failed open disposes this instance before reporting.
		/// </summary>
		private void OpenCadFile(string filename, LoadOptions loadOptions) {
			Result result = Result.Ok;
			ClearTags();
			_fileName = filename;
			_loadOptions = loadOptions;
			if (_loadOptions != null) {
				_loadOptions.Update();
				_loadOptions.Validate();
				if (
					(result =
					 IXWorker.IX_CadOpenWithOptions(
						 _imagePointer, filename, ref loadOptions.Internet._data, ref loadOptions._data,
						 ref LoadOptions.Cad._data)) != Result.Ok) {
					if (imageXConstructedSuccessfully)
						Dispose();
					ErrorHandler.HandleError(this, result);
				}
			}
			else {
				if ((result =
				     IXWorker.IX_CadOpen(_imagePointer, filename)) != Result.Ok) {
					if (imageXConstructedSuccessfully)
						Dispose();
					ErrorHandler.HandleError(this, result);
				}
			}
			_isCadFastOpen = true;
			if (_loadOptions != null) {
				// The CAD data handle held by the options is released once the open call has
				// returned.
				_loadOptions.Cad.CloseCadDataHandle();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Renders the open CAD file, optionally with new options; it reports
		/// ErrorCadFileOpenNotCalled when no open has succeeded.
		/// </summary>
		private void ViewCadFile(LoadOptions loadOptions) {
			Result result = Result.ErrorCadFileOpenNotCalled;
			if (!_isCadFastOpen)
				ErrorHandler.HandleError(this, result);
			result = Result.Ok;
			// The given options, or null, replace the stored ones.
			_loadOptions = loadOptions;
			if (_loadOptions != null) {
				_loadOptions.Update();
				_loadOptions.Validate();
				if (
					(result =
					 IXWorker.IX_CadViewWithOptions(
						 _imagePointer, ref loadOptions._data, ref LoadOptions.Cad._data)) != Result.Ok) {
					ErrorHandler.HandleError(this, result);
				}
			}
			else {
				if ((result =
				     IXWorker.IX_CadView(_imagePointer)) != Result.Ok) {
					ErrorHandler.HandleError(this, result);
				}
			}
			// As after opening, the CAD data handle is released once the view call has returned.
			if (_loadOptions != null) {
				_loadOptions.Cad.CloseCadDataHandle();
			}
			GC.KeepAlive(this);
		}

		/// <param name="imagXpress"></param>
		/// <param name="filename"></param>
		public static ImageX CadFileOpen(ImagXpress imagXpress, string filename) {
			// Opens the CAD file without options; CadFileView then renders it.
			ImageX image = null;
			image = new ImageX(imagXpress);
			image.OpenCadFile(filename, null);
			return image;
		}

		/// <param name="imagXpress"></param>
		/// <param name="filename"></param>
		/// <param name="loadOptions"></param>
		public static ImageX CadFileOpen(ImagXpress imagXpress, string filename, LoadOptions loadOptions) {
			// Opens the CAD file with the given options, which are kept on the instance.
			ImageX image = null;
			image = new ImageX(imagXpress);
			image.OpenCadFile(filename, loadOptions);
			return image;
		}

		/// <summary>
		/// Renders using the worker's current CAD settings, without options.
		/// </summary>
		public void CadFileView() {
			ViewCadFile(null);
			GC.KeepAlive(this);
		}

		/// <param name="loadOptions"></param>
		public void CadFileView(LoadOptions loadOptions) {
			ViewCadFile(loadOptions);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Calls IX_CadClose only while a session is open; release also calls this method, so
		/// disposing ends an open session.
		/// </summary>
		public void CadFileClose() {
			if (_isCadFastOpen)
				IXWorker.IX_CadClose(_imagePointer);
			_isCadFastOpen = false;
			GC.KeepAlive(this);
		}

		#endregion
	}
}
