/*
 * Hosts a native image view inside a Windows Forms user control. A view handle created through
 * WorkerImports in Initialize is the target of nearly every call, and IsAttached (a nonzero
 * handle) decides whether a call reaches the native side or only touches a cached field.
 * Construction may leave the control unattached; OnCreateControl, CheckForWorkspace and the
 * Workspace setter later run DelayedInitialize, which finds or creates an ImagXpress workspace,
 * creates the view, binds the window handle and then replays cached non-default property values.
 * WndProc hands most window messages to the native view, and native notifications arrive through a
 * registered delegate or WM_IXEVENT and are turned into .NET events by OnImageXViewWorkerEvent.
 * Dispose detaches the image and workspace, then destroys the native window and view under a
 * static lock shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;

namespace Drarivan.ImagXpressSdk
{
	/// <summary>
	/// Displays ImageX image objects
	/// </summary>
	[ToolboxBitmap(typeof(ImageXView), "ImagXpress.ico")]
	[Designer("System.Windows.Forms.Design.ParentControlDesigner,System.Design")]
	public class ImageXView : System.Windows.Forms.UserControl
	{
		#region Windows Form Designer generated code
		private System.ComponentModel.Container components = null;
		#endregion

		#region Constants : private

		/// <summary>
		/// Private window message id that carries native view events. WndProc passes the LParam of
		/// this message to OnImageXViewEvent, which reads the event data from it.
		/// </summary>
		private const int WM_IXEVENT = 30073;
		/// <summary>
		/// Standard Windows message ids that WndProc handles itself instead of passing them
		/// straight to the native handler.
		/// </summary>
		private const int WM_HSCROLL = 0x0114;
		private const int WM_VSCROLL = 0x0115;
		private const int WM_DESTROY = 0x02;
		private const int WM_RBUTTONDOWN = 0x204;
		private const int WM_RBUTTONUP = 0x205;
		private const int WM_PAINT = 0x0F;
		private const int WM_ERASEBKGND = 0x14;
		/// <summary>
		/// Scroll request codes found in the low word of the WM_HSCROLL and WM_VSCROLL wParam;
		/// TranslateScrollEventType maps them to ScrollEventType. SB_LEFT and SB_RIGHT share their
		/// values with SB_TOP and SB_BOTTOM, so only the latter two appear as switch cases.
		/// </summary>
		private const int SB_LINEUP = 0;
		private const int SB_LINEDOWN = 1;
		private const int SB_PAGEUP = 2;
		private const int SB_PAGEDOWN = 3;
		private const int SB_THUMBPOSITION =  4;
		private const int SB_THUMBTRACK = 5;
		private const int SB_TOP = 6;
		private const int SB_LEFT = 6;
		private const int SB_BOTTOM = 7;
		private const int SB_RIGHT = 7;
		private const int SB_ENDSCROLL = 8;

		// mouse wheel tools
		private const int TOOL_MouseWheelVertScroll	= 101;
		/// <summary>
		/// Tool ids the native side uses for the mouse wheel, which is addressed as the
		/// pseudo-button MouseWheelButton. TranslateMouseWheelActionToTool and
		/// TranslateToolToMouseWheelAction convert between these ids and MouseWheelAction.
		/// </summary>
		private const int TOOL_MouseWheelHorizScroll	= 102;
		private const int TOOL_MouseWheelZoom			= 103;

		/// <summary>
		/// Tool attribute ids paired one to one with the wheel tool ids above;
		/// GetToolAttributeFromMouseWheelAttribute picks the one with the same number as the tool.
		/// </summary>
		private const int TOOLATTR_MouseWheelVertScroll		= 101;
		private const int TOOLATTR_MouseWheelHorizScroll		= 102;
		private const int TOOLATTR_MouseWheelZoom			= 103;

		// return value constants
		private const int MessageProcessed = 0;
		/// <summary>
		/// Result codes shared with the native message handler. WndProc calls base.WndProc only
		/// when the final result equals MessageNotProcessed, so any other value,
		/// MessageProcessedButNotCompletely included, suppresses the default handling.
		/// </summary>
		private const int MessageNotProcessed = -1;
		private const int MessageProcessedButNotCompletely = -2;

		// mouse wheel button
		private const int MouseWheelButton = 8;

		// default property values
		private const bool DefaultAllowUpdateValue = true;
		/// <summary>
		/// Defaults that seed the cached property fields and the scroll structures.
		/// InitialUpdateProperties compares many cached values against these and forwards only the
		/// ones that differ.
		/// </summary>
		private const RefreshMode DefaultRefreshModeValue = RefreshMode.Standard;
		private const bool DefaultAlphaBlendValue = false;
		private const int DefaultAspectXValue = 1;
		private const int DefaultAspectYValue = 1;
		private const bool DefaultAutoImageDisposeValue = false;
		private const int DefaultBrightnessValue = 0;
		private const int DefaultContrastValue = 0;
		private const DisplayMode DefaultDisplayModeValue = DisplayMode.TrueColor;
		private const PaletteType DefaultPaletteTypeValue = PaletteType.Optimized;
		private const bool DefaultPreserveBlackValue = false;
		private const bool DefaultProgressiveValue = false;
		private const bool DefaultVerticalScrollEnableValue = true;
		/// <summary>
		/// Scroll defaults copied into the two scroll structures by InitializeScrollProperties;
		/// only the large change, maximum, small change and value entries are copied there.
		/// </summary>
		private const int DefaultVerticalScrollLargeChangeValue = 100;
		private const int DefaultVerticalScrollMaximumValue = 0;
		private const int DefaultVerticalScrollMinimumValue = 0;
		private const int DefaultVerticalScrollSmallChangeValue = 1;
		private const int DefaultVerticalScrollValue = 0;
		private const bool DefaultVerticalScrollVisibleValue = false;
		private const bool DefaultHorizontalScrollEnableValue = true;
		private const int DefaultHorizontalScrollLargeChangeValue = 100;
		private const int DefaultHorizontalScrollMaximumValue = 0;
		private const int DefaultHorizontalScrollMinimumValue = 0;
		private const int DefaultHorizontalScrollSmallChangeValue = 1;
		private const int DefaultHorizontalScrollValue = 0;
		private const bool DefaultHorizontalScrollVisibleValue = false;
		private const bool DefaultIcmEnabledValue = false;
		private const bool DefaultIcmProofingEnabledValue = false;
		private const RenderIntent DefaultColorRenderIntentValue = RenderIntent.Images;
		private const AlignHorizontal DefaultAlignHorizontalValue = AlignHorizontal.Center;
		private const AlignVertical DefaultAlignVerticalValue = AlignVertical.Center;
		private const bool DefaultAntialiasValue = true;
		private const AutoResizeType DefaultAutoSizeValue = AutoResizeType.CropImage;
		private const ImageXViewBorderStyle DefaultBorderStyleValue = ImageXViewBorderStyle.Fixed3D;
		private const bool DefaultDitheredValue = true;
		private const GrayMode DefaultGrayModeValue = GrayMode.Standard;
		private const bool DefaultMouseWheelCaptureValue = false;
		private const ScrollBars DefaultScrollBarsValue = ScrollBars.Both;
		private const bool DefaultSmoothingValue = true;
		private const double DefaultZoomFactorValue = 1.0;

		#endregion

		#region Members : private

		/// <summary>
		/// Image currently shown. Its _imageId is sent to the native view as both the process
		/// buffer id and the view buffer id.
		/// </summary>
		private ImageX _image;
		private bool disposed = false;
		/// <summary>
		/// Native view handle. It is zero until Initialize succeeds and again after
		/// ReleaseUnmanagedResources; IsAttached tests exactly this value.
		/// </summary>
		private IntPtr _viewPointer = IntPtr.Zero;
		private ImagXpress _workspace;
		/// <summary>
		/// True only when Initialize created _workspace itself. ReleaseManagedResources then
		/// disposes it; a workspace passed in or found in the container is only detached.
		/// </summary>
		private bool _workspaceCreated = false;
		/// <summary>
		/// Set once the native view exists, so repeated Initialize calls do nothing. It stays false
		/// when no workspace could be resolved, which lets a later call retry.
		/// </summary>
		private bool _initialized = false;
		/// <summary>
		/// Container handed to Initialize, kept so OnCreateControl can search it again for a
		/// workspace.
		/// </summary>
		private IContainer _container;
		/// <summary>
		/// Whether PS_SetWindow has bound the current window handle. WM_DESTROY and
		/// ReleaseUnmanagedResources clear it, so a recreated handle is bound again by
		/// SetWindowHandle.
		/// </summary>
		private bool _windowHandleSet = false;
		/// <summary>
		/// Makes InitialUpdateProperties a one-time replay.
		/// </summary>
		private bool _initialPropertiesUpdated = false;

		/// <summary>
		/// Native border type, kept in step with _borderStyle through MapFromBorderStyle and
		/// MapFromBorderType; Inset corresponds to the Fixed3D default style.
		/// </summary>
		private BorderType _borderType = BorderType.Inset;
		private bool _allowUpdate = DefaultAllowUpdateValue;
		private int _aspectX = DefaultAspectXValue;
		private int _aspectY = DefaultAspectYValue;
		private string _paletteFilename = string.Empty;
		/// <summary>
		/// Set when WinForms reported a large change of 1 instead of the value asked for. While
		/// set, UpdateIxScrollParameters does not push that 1 back to the native view.
		/// </summary>
		private bool _HorizontalLargeChangeFailedUpdate = false;
		private bool _VerticalLargeChangeFailedUpdate = false;
		/// <summary>
		/// Helper objects created in Initialize around the view handle; they stay null until the
		/// control is attached.
		/// </summary>
		private Rubberband _rubberband = null;
		private Sprite _sprite = null;
		private Medical _medical = null;
		private Toolbar _toolbar = null;
		private Tool _activeTool = Tool.None;
		private Touch _touch;

		/// <summary>
		/// The fields from here on cache property values. Setters store them whether or not the
		/// view is attached, getters refresh them from the native view when attached, and
		/// InitialUpdateProperties replays them at attach time.
		/// </summary>
		private Point _scrollPosition = new Point(0, 0);
		private string _monitorProfileName = string.Empty;
		private string _targetProfileName = string.Empty;
		private string _printerProfileName = string.Empty;

		/// <summary>
		/// Scroll settings exchanged by ref with the native view. SetWindowHandle and WndProc copy
		/// them onto the WinForms VerticalScroll and HorizontalScroll objects.
		/// </summary>
		private ScrollPropertiesStructure _verticalScrollProperties;
		private ScrollPropertiesStructure _horizontalScrollProperties;
		private AlignHorizontal _alignHorizontal = DefaultAlignHorizontalValue;
		private AlignVertical _alignVertical = DefaultAlignVerticalValue;
		private bool _antialias = DefaultAntialiasValue;
		private bool _alphaBlend = DefaultAlphaBlendValue;
		private bool _autoImageDispose = DefaultAutoImageDisposeValue;
		private AutoResizeType _autoSize = DefaultAutoSizeValue;
		private int _brightness = DefaultBrightnessValue;
		private ImageXViewBorderStyle _borderStyle = DefaultBorderStyleValue;
		private int _contrast = DefaultContrastValue;
		private Rectangle _clipRectangle = new Rectangle(0, 0, 0, 0);
		private DisplayMode _displayMode = DefaultDisplayModeValue;
		private bool _dithered = DefaultDitheredValue;
		private GrayMode _grayMode = DefaultGrayModeValue;
		private bool _icmEnabled = DefaultIcmEnabledValue;
		private bool _icmProofingEnabled = DefaultIcmProofingEnabledValue;
		private RenderIntent _colorRenderIntent = DefaultColorRenderIntentValue;
		/// <summary>
		/// Minimum starts at 1 by 1 and maximum at an empty size; InitialUpdateProperties replays
		/// each only when it differs from that starting value.
		/// </summary>
		private Size _minimum = new Size(1, 1);
		private Size _maximum = new Size(0, 0);
		private bool _mouseWheelCapture = DefaultMouseWheelCaptureValue;
		private PaletteType _paletteType = DefaultPaletteTypeValue;
		private RefreshMode _refreshMode = DefaultRefreshModeValue;
		private bool _preserveBlack = DefaultPreserveBlackValue;
		private bool _progressive = DefaultProgressiveValue;
		private ScrollBars _scrollBars = DefaultScrollBarsValue;
		private bool _smoothing = DefaultSmoothingValue;
		private double _zoomFactor = DefaultZoomFactorValue;
		private Color _pixelColor = Color.Black;
		private Point _cursorPosition = new Point(0, 0);
		private Point _imageCursorPosition = new Point(0, 0);
		/// <summary>
		/// Per-instance lock taken by DelayedInitialize, so two deferred initializations of the
		/// same control cannot overlap. Initialize additionally takes the static dllProtector.
		/// </summary>
		private object thisLock = new object();

		#endregion

		#region Constructors : public

		/// <summary>
		/// Creates a new instance of the ImageXView class.  
		/// </summary>
		public ImageXView()
		{
			// Only WinForms setup runs here; the native view is created later by OnCreateControl,
			// CheckForWorkspace or the Workspace setter.
			InitializeDotNet();
		}

		/// <summary>
		/// Creates a new instance of the ImageXView class.  
		/// </summary>
		/// <param name="container">IContainer object</param>
		public ImageXView(IContainer container)
		{
			// bFinalCheck is false, so the control attaches here only if the container already
			// holds an ImagXpress component; otherwise attachment is deferred.
			InitializeDotNet();
			Initialize(container, null, false);
		}

		/// <summary>
		/// Creates a new instance of the ImageXView class.  
		/// </summary>
		/// <param name="imagXpress">ImagXpress object</param>
		public ImageXView(ImagXpress imagXpress)
		{
			InitializeDotNet();
			// bFinalCheck is true, so a null imagXpress causes a new workspace to be created and
			// owned by this control.
			Initialize(null, imagXpress, true);
		}

		/// <summary>
		/// Creates a new instance of the ImageXView class.  
		/// </summary>
		/// <param name="container">IContainer object</param>
		/// <param name="imagXpress">ImagXpress object</param>
		public ImageXView(IContainer container, ImagXpress imagXpress)
		{
			// A null imagXpress turns off workspace creation, so the call then behaves like the
			// container-only constructor.
			bool bFinalCheck = (imagXpress != null);
			InitializeDotNet();
			Initialize(container, imagXpress, bFinalCheck);
		}

		#endregion Constructors sub

		#region Properties : public

		/// <summary>
		/// Gets or sets the workspace for the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Description("Gets or sets the ImagXpress workspace component.")]
		[DefaultValue(null)]
		public ImagXpress Workspace
		{
			get
			{
				return _workspace;
			}
			set
			{
				// Only the first assignment has an effect; once a workspace exists, later values
				// are ignored. Assigning null while none exists still runs DelayedInitialize with
				// bFinalCheck true, which creates a new workspace.
				if (_workspace == null)
					DelayedInitialize(null, value, true);
			}
		}

		#endregion Properties
		#region Methods : private

		/// <summary>
		/// Replays property values that were set before the native view existed. Each cached field
		/// that differs from its default is written back through its own public setter, which now
		/// forwards it because the view is attached. Example: ZoomFactor set to 2.0 in the designer
		/// leads to PS_SetZoomFactor with 2.0 here, while a value left at 1.0 is not sent.
		/// </summary>
		private void InitialUpdateProperties()
		{
			// Only the workspace is tested here; each setter below checks IsAttached itself, so
			// without a view handle they just rewrite their cached field.
			if (!_initialPropertiesUpdated && HasValidWorkspace)
			{
				// AlignHorizontal
				if (_alignHorizontal != DefaultAlignHorizontalValue)
				{
					AlignHorizontal = _alignHorizontal;
				}

				// AlignVertical
				if (_alignVertical != DefaultAlignVerticalValue)
				{
					AlignVertical = _alignVertical;
				}

				// Antialias
				if (_antialias != DefaultAntialiasValue)
				{
					Antialias = _antialias;
				}

				// AutoResize
				if (_autoSize != DefaultAutoSizeValue)
				{
					AutoResize = _autoSize;
				}

				// BorderStyle
				if (_borderStyle != DefaultBorderStyleValue)
				{
					BorderStyle = _borderStyle;
				}

				// ClipRectangle
				if (!_clipRectangle.IsEmpty)
				{
					ClipRectangle = _clipRectangle;
				}

				// Dithered
				if (_dithered != DefaultDitheredValue)
				{
					Dithered = _dithered;
				}

				// GrayMode
				if (_grayMode != DefaultGrayModeValue)
				{
					GrayMode = _grayMode;
				}

				// Minimum
				if (_minimum.Width != 1 || _minimum.Height != 1)
				{
					Minimum = _minimum;
				}

				// Maximum
				if (!_maximum.IsEmpty)
				{
					Maximum = _maximum;
				}

				// MouseWheelCapture
				if (_mouseWheelCapture != DefaultMouseWheelCaptureValue)
				{
					MouseWheelCapture = _mouseWheelCapture;
				}
				// ScrollBars
				if (_scrollBars != DefaultScrollBarsValue)
				{
					ScrollBars = _scrollBars;
				}

				// Smoothing
				if (_smoothing != DefaultSmoothingValue)
				{
					Smoothing = _smoothing;
				}

				// ZoomFactor
				if (_zoomFactor != DefaultZoomFactorValue)
				{
					ZoomFactor = _zoomFactor;
				}

				// AllowUpdate
				if (_allowUpdate != DefaultAllowUpdateValue)
				{
					AllowUpdate = _allowUpdate;
				}

				// AlphaBlend
				if (_alphaBlend != DefaultAlphaBlendValue)
				{
					AlphaBlend = _alphaBlend;
				}

				// AspectX
				if (_aspectX != DefaultAspectXValue)
				{
					AspectX = _aspectX;
				}

				// AspectY
				if (_aspectY != DefaultAspectYValue)
				{
					AspectY = _aspectY;
				}

				// AutoImageDispose
				if (_autoImageDispose != DefaultAutoImageDisposeValue)
				{
					AutoImageDispose = _autoImageDispose;
				}

				// Brightness
				if (_brightness != DefaultBrightnessValue)
				{
					Brightness = _brightness;
				}

				// Contrast
				if (_contrast != DefaultContrastValue)
				{
					Contrast = _contrast;
				}

				// DisplayMode
				if (_displayMode != DefaultDisplayModeValue)
				{
					DisplayMode = _displayMode;
				}

				// PaletteFilename
				if (!string.IsNullOrEmpty(_paletteFilename))
				{
					// String properties are replayed only when non-empty.
					PaletteFilename = _paletteFilename;
				}

				// PaletteType
				if (_paletteType != DefaultPaletteTypeValue)
				{
					PaletteType = _paletteType;
				}

				// PreserveBlack
				if (_preserveBlack != DefaultPreserveBlackValue)
				{
					PreserveBlack = _preserveBlack;
				}

				// Progressive
				if (_progressive != DefaultProgressiveValue)
				{
					Progressive = _progressive;
				}

				// ScrollPosition
				if (!_scrollPosition.IsEmpty)
				{
					ScrollPosition = _scrollPosition;
				}

				// MonitorProfileName
				if (!string.IsNullOrEmpty(_monitorProfileName))
				{
					MonitorProfileName = _monitorProfileName;
				}

				// TargetProfileName
				if (!string.IsNullOrEmpty(_targetProfileName))
				{
					TargetProfileName = _targetProfileName;
				}

				// PrinterProfileName
				if (!string.IsNullOrEmpty(_printerProfileName))
				{
					PrinterProfileName = _printerProfileName;
				}

				// IcmEnabled
				if (_icmEnabled != DefaultIcmEnabledValue)
				{
					IcmEnabled = _icmEnabled;
				}

				// IcmProofingEnabled
				if (_icmProofingEnabled != DefaultIcmProofingEnabledValue)
				{
					IcmProofingEnabled = _icmProofingEnabled;
				}

				// ColorRenderIntent
				if (_colorRenderIntent != DefaultColorRenderIntentValue)
				{
					ColorRenderIntent = _colorRenderIntent;
				}
				// The flag is set only inside the branch, so a call made before a workspace exists
				// leaves the replay pending for a later call.
				_initialPropertiesUpdated = true;
			}
		}

		/// <summary>
		/// True once a workspace is assigned. The view handle is created after _workspace is set
		/// and can be cleared without it, so IsAttached is the test used before native calls.
		/// </summary>
		internal bool HasValidWorkspace
		{
			get
			{
				return (_workspace != null);
			}
		}

		/// <summary>
		/// Attaches the control before operations that need the native view. With bFinalCheck true,
		/// DelayedInitialize creates a new workspace when the site container holds none or there is
		/// no site; once a workspace exists nothing happens.
		/// </summary>
		private void CheckForWorkspace()
		{
			if (!HasValidWorkspace)
			{
				if (this.Site != null)
				{
					DelayedInitialize(this.Site.Container, null, true);
				}
				else
				{
					DelayedInitialize(null, null, true);
				}
			}
		}

		/// <summary>
		/// Sets control styles and designer defaults; every constructor runs it before any native
		/// work.
		/// </summary>
		private void InitializeDotNet()
		{
			InitializeStyles();
			InitializeComponent();
		}

		/// <summary>
		/// Resolves a workspace and creates the native view. The workspace comes from the explicit
		/// argument, else the first ImagXpress component in container, else, only when bFinalCheck
		/// is true, a newly created ImagXpress owned by this control. If none is found the method
		/// returns with _initialized still false.
		/// </summary>
		private void Initialize(IContainer container, ImagXpress workspace, bool bFinalCheck)
		{
			// dllProtector is static, so initialization is serialized across every ImageXView
			// instance and with Dispose.
			lock (dllProtector)
			{
				if (!_initialized)
				{
					InitializeScrollProperties();

					// Assigning ContextMenu runs the override further down, which hooks Popup and
					// Collapse so the native view hears when the menu opens and closes.
					this.ContextMenu = new ImagXpressDefaultContextMenu();

					bool bImagXpress = false;

					if (workspace != null)
					{
						bImagXpress = (workspace != null);
					}

					// The control joins the container even when a workspace was passed explicitly;
					// the search loop runs only when none was.
					if (container != null)
					{
						container.Add(this);
						this._container = container;
						if (!bImagXpress)
						{
							foreach (IComponent c in container.Components)
							{
								if (c is ImagXpress)
								{
									workspace = (ImagXpress)c;
									bImagXpress = true;
									break;
								}
							}
						}
					}

					if (bImagXpress)
					{
						_workspace = workspace;
						// Registers this view with the workspace; ReleaseManagedResources removes
						// it again.
						_workspace.Add(this);
					}
					else if (bFinalCheck)
					{
						_workspace = new ImagXpress(container);
						_workspaceCreated = true;
						_workspace.Add(this);
					}

					if (_workspace != null)
					{
						Result result;
						// A non-Ok result from creating the native view is reported as
						// OutOfMemoryException, leaving _initialized false.
						result = WorkerImports.IX_ViewInitialize(out _viewPointer, _workspace.Worker, false);
						if (result != Result.Ok)
						{
							throw new OutOfMemoryException();
						}
						else
						{
							// The native side is told whether the control runs in user mode, that
							// is outside a designer, based on DesignMode.
							bool bUserMode = !this.DesignMode;

							WorkerImports.PS_InitAmbientUserMode(_viewPointer, bUserMode);
							WorkerImports.PS_SetAutoClose(_viewPointer, false);
							result = Result.Ok;
							// The delegate is kept in a field because native code holds and calls
							// it; a delegate referenced only from unmanaged code could be
							// collected by the garbage collector.
							_eventsDelegate = new ImageXViewEventsDelegate(OnImageXViewWorkerEvent);

							result = WorkerImports.IX_RegisterViewDelegate(_viewPointer, _eventsDelegate);
							if (result != Result.Ok)
							{
								ErrorHandler.HandleError(this, result);
							}

							// Native context menu handling is turned off; this class shows the
							// WinForms ContextMenu itself, for example on press-and-tap.
							WorkerImports.IX_SetContextMenuEnabled(_viewPointer, false);

							// The handle was just created, so this pushes a BackColor that may
							// have been set before attachment, converted to an OLE color.
							if (IsAttached)
							{
								int color = System.Drawing.ColorTranslator.ToOle(this.BackColor);
								WorkerImports.PS_SetBackColor(_viewPointer, color);
							}
							// Syncs native event enabling with handlers subscribed before the view
							// existed, since the add accessors skip the native call while
							// unattached.
							InitializeEvents();
							// All helper objects wrap the same view handle; the rubberband also
							// receives the workspace.
							_toolbar = new Toolbar(_viewPointer);
							_rubberband = new Rubberband(_workspace, _viewPointer);
							_medical = new Medical(_viewPointer);
							_sprite = new Sprite(_viewPointer);
							_touch = new Touch(_viewPointer);
						}
						_initialized = true;
					}

				}
			}
			// Keeps the control reachable until the native calls above return, so the finalizer
			// cannot destroy the view during a call; most methods end the same way.
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Seeds both scroll structures with defaults before the native view fills them in
		/// SetWindowHandle.
		/// </summary>
		private void InitializeScrollProperties()
		{
			_verticalScrollProperties.largeChange = DefaultVerticalScrollLargeChangeValue;
			_verticalScrollProperties.maximum = DefaultVerticalScrollMaximumValue;
			_verticalScrollProperties.smallChange = DefaultVerticalScrollSmallChangeValue;
			_verticalScrollProperties.value = DefaultVerticalScrollValue;

			_horizontalScrollProperties.largeChange = DefaultHorizontalScrollLargeChangeValue;
			_horizontalScrollProperties.maximum = DefaultHorizontalScrollMaximumValue;
			_horizontalScrollProperties.smallChange = DefaultHorizontalScrollSmallChangeValue;
			_horizontalScrollProperties.value = DefaultHorizontalScrollValue;
		}

		/// <summary>
		/// Deferred attach path: Initialize creates the view, SetWindowHandle binds the window, and
		/// InitialUpdateProperties replays cached values. Each step depends on the one before it
		/// and simply does nothing if the earlier step left the control unattached.
		/// </summary>
		private void DelayedInitialize(IContainer container, ImagXpress workspace, bool bFinalCheck)
		{
			lock (thisLock)
			{
				Initialize(container, workspace, bFinalCheck);
				SetWindowHandle();
				InitialUpdateProperties();
			}
		}

		/// <summary>
		/// Runs when the control is first created; retries workspace lookup in the stored container
		/// or the site container with bFinalCheck false, so no workspace is created here.
		/// </summary>
		protected override void OnCreateControl()
		{
			if (!HasValidWorkspace)
			{
				if (_container != null)
				{
					DelayedInitialize(_container, null, false);
				}
				else if (this.Site != null)
				{
					DelayedInitialize(this.Site.Container, null, false);
				}
			}
			base.OnCreateControl();
		}

		/// <summary>
		/// Binds the native view to each newly created window handle. If the view does not exist
		/// yet SetWindowHandle does nothing, and DelayedInitialize binds the handle later.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			SetWindowHandle();
			base.OnHandleCreated(e);
		}

		/// <summary>
		/// Reading Handle creates the window if it does not exist yet. The native view is bound
		/// once per handle, after which the scroll settings are read from the native view and
		/// copied onto the WinForms scroll bars.
		/// </summary>
		private void SetWindowHandle()
		{
			Result result;
			IntPtr handle = this.Handle;
			if (HasValidWorkspace && IsAttached && !_windowHandleSet)
			{
				result = WorkerImports.PS_SetWindow(_viewPointer, handle);
				if (result != Result.Ok)
				{
					ErrorHandler.HandleError(this, result);
				}
				_windowHandleSet = true;
				UpdateVerticalScrollProperties();
				UpdateBaseVerticalScroll();
				UpdateHorizontalScrollProperties();
				UpdateBaseHorizontalScroll();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Lets the native view fill _verticalScrollProperties by ref; skipped while unattached.
		/// </summary>
		private void UpdateVerticalScrollProperties()
		{
			if (IsAttached)
			{
				WorkerImports.IX_UpdateVerticalScrollProperties(_viewPointer, ref _verticalScrollProperties);
			}
		}

		/// <summary>
		/// Copies the cached vertical settings onto the WinForms bar, setting Maximum before
		/// LargeChange. If the LargeChange read back differs from the requested value and equals 1,
		/// _VerticalLargeChangeFailedUpdate is set so the 1 is not later mistaken for a user
		/// change.
		/// </summary>
		private void UpdateBaseVerticalScroll()
		{
			this.VerticalScroll.Maximum = _verticalScrollProperties.maximum;
			this.VerticalScroll.Minimum = 0;
			this.VerticalScroll.LargeChange = _verticalScrollProperties.largeChange;
			_VerticalLargeChangeFailedUpdate = (this.VerticalScroll.LargeChange != _verticalScrollProperties.largeChange && this.VerticalScroll.LargeChange == 1);
			this.VerticalScroll.SmallChange = _verticalScrollProperties.smallChange;
		}

		/// <summary>
		/// Horizontal counterpart of UpdateVerticalScrollProperties.
		/// </summary>
		private void UpdateHorizontalScrollProperties()
		{
			if (IsAttached)
			{
				WorkerImports.IX_UpdateHorizontalScrollProperties(_viewPointer, ref _horizontalScrollProperties);
			}
		}

		/// <summary>
		/// Horizontal counterpart of UpdateBaseVerticalScroll, setting
		/// _HorizontalLargeChangeFailedUpdate by the same rule.
		/// </summary>
		private void UpdateBaseHorizontalScroll()
		{
			this.HorizontalScroll.Maximum = _horizontalScrollProperties.maximum;
			this.HorizontalScroll.Minimum = 0;
			this.HorizontalScroll.LargeChange = _horizontalScrollProperties.largeChange;
			_HorizontalLargeChangeFailedUpdate = (this.HorizontalScroll.LargeChange != _horizontalScrollProperties.largeChange && this.HorizontalScroll.LargeChange == 1);
			this.HorizontalScroll.SmallChange = _horizontalScrollProperties.smallChange;
		}

		/// <summary>
		/// Re-applies native enabling for each event that has a WorkerSetup method, matching the
		/// handlers already subscribed; Initialize calls it once after creating the view.
		/// </summary>
		private void InitializeEvents()
		{
			AutoResizeChangedEventWorkerSetup();
			ZoomFactorChangedEventWorkerSetup();
			ScrollbarVisibleChangedEventWorkerSetup();
			ResizedEventWorkerSetup();
			PanGestureOccurringEventWorkerSetup();
			PanGestureOccurredEventWorkerSetup();
			ZoomGestureOccurringEventWorkerSetup();
			ZoomGestureOccurredEventWorkerSetup();
			RotationGestureOccurringEventWorkerSetup();
			RotationGestureOccurredEventWorkerSetup();
			PressAndTapEventWorkerSetup();
			PressAndHoldEventWorkerSetup();
			TwoFingerTapEventWorkerSetup();
			FlickEventWorkerSetup();
		}

		/// <summary>
		/// UserPaint with AllPaintingInWmPaint routes painting through OnPaint, where the native
		/// view draws. Transparent back colors are switched off, matching the BackColor setter that
		/// rejects Color.Transparent.
		/// </summary>
		private void InitializeStyles()
		{
			this.SetStyle(ControlStyles.ContainerControl | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);
			this.UpdateStyles();
		}

		/// <summary>
		/// Finalizer path: Dispose(false) skips managed cleanup and only destroys the native view.
		/// </summary>
		~ImageXView()
		{

			Dispose(false);
		}

		/// <summary>
		/// The static lock serializes disposal with Initialize across instances. base.Dispose and
		/// the disposed flag sit in finally, so a failure while releasing still marks the control
		/// disposed and later calls return at once.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			lock (dllProtector)
			{
				if (!this.disposed)
				{
					try
					{
						if (disposing)
						{
							ReleaseManagedResources();
						}
						ReleaseUnmanagedResources(disposing);
					}
					finally
					{
						base.Dispose(disposing);
						disposed = true;
					}
				}
			}
		}

		/// <summary>
		/// Breaks links to managed objects: the image forgets this view only if it still points
		/// here and is disposed only when AutoImageDispose is set, handlers are removed, and the
		/// workspace is detached and disposed only if this control created it.
		/// </summary>
		private void ReleaseManagedResources()
		{
			if (_image != null)
			{
				if (object.ReferenceEquals(_image.CurrentView, this))
				{
					_image.CurrentView = null;
				}
				if (_autoImageDispose)
				{
					_image.Dispose();
				}
				_image = null;
			}
			if (this.ContextMenu != null)
			{
				// The menu is detached through the ContextMenu setter first, which unhooks Popup
				// and Collapse, and only then disposed.
				ContextMenu Temp = ContextMenu;
				this.ContextMenu = null;
				Temp.Dispose();
				Temp = null;
			}

			if (components != null)
			{
				components.Dispose();
				components = null;
			}
			_container = null;
			EventHelper.RemoveAllEventHandlers(this);
			if (_workspace != null)
			{
				_workspace.Remove(this);
				if (_workspaceCreated)
				{
					_workspaceCreated = false;
					_workspace.Dispose();
				}
				_workspace = null;
			}
		}

		/// <summary>
		/// Destroys the native window, if one exists, and then the view; skipped when the worker
		/// library is no longer loaded or no view was created. Clearing _viewPointer afterwards
		/// makes IsAttached false, so later property access uses only the cached fields.
		/// </summary>
		private void ReleaseUnmanagedResources(bool disposing)
		{
			Result result = Result.Ok;

			if (WorkerImports.IsWorkerDllLoaded() && IsAttached)
			{
				if (WorkerImports.PS_HWnd(_viewPointer) != System.IntPtr.Zero)
				{
					WorkerImports.PS_DestroyWindow(_viewPointer, false);
				}

				result = WorkerImports.PS_Destroy(_viewPointer);
				if (result != Result.Ok)
				{
					ErrorHandler.HandleError(typeof(ImageXView), result);
				}
			}

			_windowHandleSet = false;
			_viewPointer = System.IntPtr.Zero;
		}

		#region Members : events
		/// <summary>
		/// Each event in this group keeps its handlers in a private delegate; the add and remove
		/// accessors update it and then call the matching WorkerSetup method, so the native view
		/// raises the notification only while a handler exists.
		/// </summary>
		public delegate void AutoResizeChangedEventHandler(object sender, AutoResizeChangedEventArgs e);
		private event AutoResizeChangedEventHandler _autoResizeChangedEventHandlerDelegate;

		public event AutoResizeChangedEventHandler AutoResizeChanged
		{
			add
			{
				_autoResizeChangedEventHandlerDelegate = (AutoResizeChangedEventHandler)System.Delegate.Combine(_autoResizeChangedEventHandlerDelegate, value);
				AutoResizeChangedEventWorkerSetup();
			}
			remove
			{
				// Removing the last handler leaves the delegate null, which disables the native
				// notification in the setup call that follows.
				_autoResizeChangedEventHandlerDelegate = (AutoResizeChangedEventHandler)System.Delegate.Remove(_autoResizeChangedEventHandlerDelegate, value);
				AutoResizeChangedEventWorkerSetup();
			}
		}

		/// <summary>
		/// Enables the native AutoSizeChanged notification exactly when at least one handler is
		/// subscribed. While unattached nothing is sent and InitializeEvents applies the state
		/// after attachment.
		/// </summary>
		private void AutoResizeChangedEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_autoResizeChangedEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.AutoSizeChanged, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void ZoomFactorChangedEventHandler(object sender, ZoomFactorChangedEventArgs e);
		private event ZoomFactorChangedEventHandler _zoomFactorChangedEventHandlerDelegate;

		public event ZoomFactorChangedEventHandler ZoomFactorChanged
		{
			add
			{
				_zoomFactorChangedEventHandlerDelegate = (ZoomFactorChangedEventHandler)System.Delegate.Combine(_zoomFactorChangedEventHandlerDelegate, value);
				ZoomFactorChangedEventWorkerSetup();
			}
			remove
			{
				_zoomFactorChangedEventHandlerDelegate = (ZoomFactorChangedEventHandler)System.Delegate.Remove(_zoomFactorChangedEventHandlerDelegate, value);
				ZoomFactorChangedEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule as AutoResizeChangedEventWorkerSetup, for EventId.ZoomFactorChanged.
		/// </summary>
		private void ZoomFactorChangedEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_zoomFactorChangedEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.ZoomFactorChanged, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void ScrollbarVisibleChangedEventHandler(object sender, ScrollbarVisibleChangedEventArgs e);
		private event ScrollbarVisibleChangedEventHandler _scrollbarVisibleChangedEventHandlerDelegate;

		public event ScrollbarVisibleChangedEventHandler ScrollbarVisibleChanged
		{
			add
			{
				_scrollbarVisibleChangedEventHandlerDelegate = (ScrollbarVisibleChangedEventHandler)System.Delegate.Combine(_scrollbarVisibleChangedEventHandlerDelegate, value);
				ScrollbarVisibleChangedEventWorkerSetup();
			}
			remove
			{
				_scrollbarVisibleChangedEventHandlerDelegate = (ScrollbarVisibleChangedEventHandler)System.Delegate.Remove(_scrollbarVisibleChangedEventHandlerDelegate, value);
				ScrollbarVisibleChangedEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.ScrollbarVisibleChanged.
		/// </summary>
		private void ScrollbarVisibleChangedEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_scrollbarVisibleChangedEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.ScrollbarVisibleChanged, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void ResizedEventHandler(object sender, ResizedEventArgs e);
		private event ResizedEventHandler _resizedEventHandlerDelegate;

		public event ResizedEventHandler Resized
		{
			add
			{
				_resizedEventHandlerDelegate = (ResizedEventHandler)System.Delegate.Combine(_resizedEventHandlerDelegate, value);
				ResizedEventWorkerSetup();
			}
			remove
			{
				_resizedEventHandlerDelegate = (ResizedEventHandler)System.Delegate.Remove(_resizedEventHandlerDelegate, value);
				ResizedEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.Resized.
		/// </summary>
		private void ResizedEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_resizedEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.Resized, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void PanGestureOccurringEventHandler(object sender, PanGestureOccurringEventArgs e);
		private event PanGestureOccurringEventHandler _panGestureOccurringEventHandlerDelegate;

		public event PanGestureOccurringEventHandler PanGestureOccurring
		{
			add
			{
				_panGestureOccurringEventHandlerDelegate = (PanGestureOccurringEventHandler)System.Delegate.Combine(_panGestureOccurringEventHandlerDelegate, value);
				PanGestureOccurringEventWorkerSetup();
			}
			remove
			{
				_panGestureOccurringEventHandlerDelegate = (PanGestureOccurringEventHandler)System.Delegate.Remove(_panGestureOccurringEventHandlerDelegate, value);
				PanGestureOccurringEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.PanGestureOccurring; the Occurring and Occurred variants
		/// of each gesture are enabled independently.
		/// </summary>
		private void PanGestureOccurringEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_panGestureOccurringEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PanGestureOccurring, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void PanGestureOccurredEventHandler(object sender, PanGestureOccurredEventArgs e);
		private event PanGestureOccurredEventHandler _panGestureOccurredEventHandlerDelegate;

		public event PanGestureOccurredEventHandler PanGestureOccurred
		{
			add
			{
				_panGestureOccurredEventHandlerDelegate = (PanGestureOccurredEventHandler)System.Delegate.Combine(_panGestureOccurredEventHandlerDelegate, value);
				PanGestureOccurredEventWorkerSetup();
			}
			remove
			{
				_panGestureOccurredEventHandlerDelegate = (PanGestureOccurredEventHandler)System.Delegate.Remove(_panGestureOccurredEventHandlerDelegate, value);
				PanGestureOccurredEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.PanGestureOccurred.
		/// </summary>
		private void PanGestureOccurredEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_panGestureOccurredEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PanGestureOccurred, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void ZoomGestureOccurringEventHandler(object sender, ZoomGestureOccurringEventArgs e);
		private event ZoomGestureOccurringEventHandler _zoomGestureOccurringEventHandlerDelegate;

		public event ZoomGestureOccurringEventHandler ZoomGestureOccurring
		{
			add
			{
				_zoomGestureOccurringEventHandlerDelegate = (ZoomGestureOccurringEventHandler)System.Delegate.Combine(_zoomGestureOccurringEventHandlerDelegate, value);
				ZoomGestureOccurringEventWorkerSetup();
			}
			remove
			{
				_zoomGestureOccurringEventHandlerDelegate = (ZoomGestureOccurringEventHandler)System.Delegate.Remove(_zoomGestureOccurringEventHandlerDelegate, value);
				ZoomGestureOccurringEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.ZoomGestureOccurring.
		/// </summary>
		private void ZoomGestureOccurringEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_zoomGestureOccurringEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.ZoomGestureOccurring, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void ZoomGestureOccurredEventHandler(object sender, ZoomGestureOccurredEventArgs e);
		private event ZoomGestureOccurredEventHandler _zoomGestureOccurredEventHandlerDelegate;

		public event ZoomGestureOccurredEventHandler ZoomGestureOccurred
		{
			add
			{
				_zoomGestureOccurredEventHandlerDelegate = (ZoomGestureOccurredEventHandler)System.Delegate.Combine(_zoomGestureOccurredEventHandlerDelegate, value);
				ZoomGestureOccurredEventWorkerSetup();
			}
			remove
			{
				_zoomGestureOccurredEventHandlerDelegate = (ZoomGestureOccurredEventHandler)System.Delegate.Remove(_zoomGestureOccurredEventHandlerDelegate, value);
				ZoomGestureOccurredEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.ZoomGestureOccurred.
		/// </summary>
		private void ZoomGestureOccurredEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_zoomGestureOccurredEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.ZoomGestureOccurred, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void RotationGestureOccurringEventHandler(object sender, RotationGestureOccurringEventArgs e);
		private event RotationGestureOccurringEventHandler _rotationGestureOccurringEventHandlerDelegate;

		public event RotationGestureOccurringEventHandler RotationGestureOccurring
		{
			add
			{
				_rotationGestureOccurringEventHandlerDelegate = (RotationGestureOccurringEventHandler)System.Delegate.Combine(_rotationGestureOccurringEventHandlerDelegate, value);
				RotationGestureOccurringEventWorkerSetup();
			}
			remove
			{
				_rotationGestureOccurringEventHandlerDelegate = (RotationGestureOccurringEventHandler)System.Delegate.Remove(_rotationGestureOccurringEventHandlerDelegate, value);
				RotationGestureOccurringEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.RotationGestureOccurring.
		/// </summary>
		private void RotationGestureOccurringEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_rotationGestureOccurringEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.RotationGestureOccurring, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void RotationGestureOccurredEventHandler(object sender, RotationGestureOccurredEventArgs e);
		private event RotationGestureOccurredEventHandler _rotationGestureOccurredEventHandlerDelegate;

		public event RotationGestureOccurredEventHandler RotationGestureOccurred
		{
			add
			{
				_rotationGestureOccurredEventHandlerDelegate = (RotationGestureOccurredEventHandler)System.Delegate.Combine(_rotationGestureOccurredEventHandlerDelegate, value);
				RotationGestureOccurredEventWorkerSetup();
			}
			remove
			{
				_rotationGestureOccurredEventHandlerDelegate = (RotationGestureOccurredEventHandler)System.Delegate.Remove(_rotationGestureOccurredEventHandlerDelegate, value);
				RotationGestureOccurredEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.RotationGestureOccurred.
		/// </summary>
		private void RotationGestureOccurredEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_rotationGestureOccurredEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.RotationGestureOccurred, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void PressAndTapEventHandler(object sender, PressAndTapEventArgs e);
		private event PressAndTapEventHandler _pressAndTapEventHandlerDelegate;

		public event PressAndTapEventHandler PressAndTap
		{
			add
			{
				_pressAndTapEventHandlerDelegate = (PressAndTapEventHandler)System.Delegate.Combine(_pressAndTapEventHandlerDelegate, value);
				PressAndTapEventWorkerSetup();
			}
			remove
			{
				_pressAndTapEventHandlerDelegate = (PressAndTapEventHandler)System.Delegate.Remove(_pressAndTapEventHandlerDelegate, value);
				PressAndTapEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.PressAndTap. The press-and-tap context menu is shown by
		/// the dispatcher whenever a press-and-tap notification arrives, whatever the handler
		/// state.
		/// </summary>
		private void PressAndTapEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_pressAndTapEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PressAndTap, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void PressAndHoldEventHandler(object sender, PressAndHoldEventArgs e);
		private event PressAndHoldEventHandler _pressAndHoldEventHandlerDelegate;

		public event PressAndHoldEventHandler PressAndHold
		{
			add
			{
				_pressAndHoldEventHandlerDelegate = (PressAndHoldEventHandler)System.Delegate.Combine(_pressAndHoldEventHandlerDelegate, value);
				PressAndHoldEventWorkerSetup();
			}
			remove
			{
				_pressAndHoldEventHandlerDelegate = (PressAndHoldEventHandler)System.Delegate.Remove(_pressAndHoldEventHandlerDelegate, value);
				PressAndHoldEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.PressAndHold.
		/// </summary>
		private void PressAndHoldEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_pressAndHoldEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PressAndHold, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void TwoFingerTapEventHandler(object sender, TwoFingerTapEventArgs e);
		private event TwoFingerTapEventHandler _twoFingerTapEventHandlerDelegate;

		public event TwoFingerTapEventHandler TwoFingerTap
		{
			add
			{
				_twoFingerTapEventHandlerDelegate = (TwoFingerTapEventHandler)System.Delegate.Combine(_twoFingerTapEventHandlerDelegate, value);
				TwoFingerTapEventWorkerSetup();
			}
			remove
			{
				_twoFingerTapEventHandlerDelegate = (TwoFingerTapEventHandler)System.Delegate.Remove(_twoFingerTapEventHandlerDelegate, value);
				TwoFingerTapEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.TwoFingerTap.
		/// </summary>
		private void TwoFingerTapEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_twoFingerTapEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.TwoFingerTap, bEnabled);
			}
			GC.KeepAlive(this);
		}

		public delegate void FlickEventHandler(object sender, FlickEventArgs e);
		private event FlickEventHandler _flickEventHandlerDelegate;

		public event FlickEventHandler Flick
		{
			add
			{
				_flickEventHandlerDelegate = (FlickEventHandler)System.Delegate.Combine(_flickEventHandlerDelegate, value);
				FlickEventWorkerSetup();
			}
			remove
			{
				_flickEventHandlerDelegate = (FlickEventHandler)System.Delegate.Remove(_flickEventHandlerDelegate, value);
				FlickEventWorkerSetup();
			}
		}

		/// <summary>
		/// Same enabling rule, for EventId.Flick.
		/// </summary>
		private void FlickEventWorkerSetup()
		{
			if (IsAttached)
			{
				Boolean bEnabled = (_flickEventHandlerDelegate != null);
				WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.Flick, bEnabled);
			}
			GC.KeepAlive(this);
		}
		#region Members : events

		/// <summary>
		/// These events keep a plain delegate field updated by a lock-free compare-and-swap loop.
		/// They do not toggle any native event enabling, so dispatch depends only on the field
		/// being non-null.
		/// </summary>
		public delegate void ScrollEventHandler(object sender, ScrollEventArgs e);
		private ScrollEventHandler _scrollEventHandlerDelegate;
		public event ScrollEventHandler ScrollEvent
		{
			add
			{
				ScrollEventHandler Temp;
				ScrollEventHandler Input = _scrollEventHandlerDelegate;
				do
				{
					Temp = Input;
					ScrollEventHandler TempValue = (ScrollEventHandler)System.Delegate.Combine(Temp, value);
					// CompareExchange installs the new list only if the field still holds the one
					// read; if another thread changed it meanwhile, the newer list comes back and
					// the loop retries with it.
					Input = System.Threading.Interlocked.CompareExchange(ref _scrollEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
			remove
			{
				ScrollEventHandler Temp;
				ScrollEventHandler Input = _scrollEventHandlerDelegate;
				do
				{
					Temp = Input;
					// Removal uses the same retry loop; removing a handler that was never added
					// leaves the list unchanged.
					ScrollEventHandler TempValue = (ScrollEventHandler)System.Delegate.Remove(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _scrollEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
		}

		/// <summary>
		/// Raised from the native MenuingEvent with the menu data, through the same lock-free
		/// accessors as ScrollEvent.
		/// </summary>
		public delegate void ToolbarContextMenuSelectEventHandler(object sender, ToolbarContextMenuEventArgs e);
		private ToolbarContextMenuSelectEventHandler _toolbarContextMenuSelectEventHandlerDelegate;
		public event ToolbarContextMenuSelectEventHandler ToolbarContextMenuSelectEvent
		{
			add
			{
				ToolbarContextMenuSelectEventHandler Temp;
				ToolbarContextMenuSelectEventHandler Input = _toolbarContextMenuSelectEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarContextMenuSelectEventHandler TempValue = (ToolbarContextMenuSelectEventHandler)System.Delegate.Combine(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarContextMenuSelectEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
			remove
			{
				ToolbarContextMenuSelectEventHandler Temp;
				ToolbarContextMenuSelectEventHandler Input = _toolbarContextMenuSelectEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarContextMenuSelectEventHandler TempValue = (ToolbarContextMenuSelectEventHandler)System.Delegate.Remove(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarContextMenuSelectEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
		}

		/// <summary>
		/// Raised from the native ToolUseEvent with the tool-use data.
		/// </summary>
		public delegate void ToolEventHandler(object sender, ToolEventArgs e);
		private ToolEventHandler _toolEventHandlerDelegate;
		public event ToolEventHandler ToolEvent
		{
			add
			{
				ToolEventHandler Temp;
				ToolEventHandler Input = _toolEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolEventHandler TempValue = (ToolEventHandler)System.Delegate.Combine(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
			remove
			{
				ToolEventHandler Temp;
				ToolEventHandler Input = _toolEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolEventHandler TempValue = (ToolEventHandler)System.Delegate.Remove(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
		}

		/// <summary>
		/// Raised from the native ToolbarEvent with the toolbar data.
		/// </summary>
		public delegate void ToolbarEventHandler(object sender, ToolbarEventArgs e);
		private ToolbarEventHandler _toolbarEventHandlerDelegate;
		public event ToolbarEventHandler ToolbarEvent
		{
			add
			{
				ToolbarEventHandler Temp;
				ToolbarEventHandler Input = _toolbarEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarEventHandler TempValue = (ToolbarEventHandler)System.Delegate.Combine(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
			remove
			{
				ToolbarEventHandler Temp;
				ToolbarEventHandler Input = _toolbarEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarEventHandler TempValue = (ToolbarEventHandler)System.Delegate.Remove(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
		}

		/// <summary>
		/// Raised from the native ToolbarOpenEvent.
		/// </summary>
		public delegate void ToolbarOpenEventHandler(object sender, ToolbarOpenEventArgs e);
		private ToolbarOpenEventHandler _toolbarOpenEventHandlerDelegate;
		public event ToolbarOpenEventHandler ToolbarOpenEvent
		{
			add
			{
				ToolbarOpenEventHandler Temp;
				ToolbarOpenEventHandler Input = _toolbarOpenEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarOpenEventHandler TempValue = (ToolbarOpenEventHandler)System.Delegate.Combine(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarOpenEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
			remove
			{
				ToolbarOpenEventHandler Temp;
				ToolbarOpenEventHandler Input = _toolbarOpenEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarOpenEventHandler TempValue = (ToolbarOpenEventHandler)System.Delegate.Remove(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarOpenEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
		}

		/// <summary>
		/// Raised from the native ToolbarCloseEvent.
		/// </summary>
		public delegate void ToolbarCloseEventHandler(object sender, ToolbarCloseEventArgs e);
		private ToolbarCloseEventHandler _toolbarCloseEventHandlerDelegate;
		public event ToolbarCloseEventHandler ToolbarCloseEvent
		{
			add
			{
				ToolbarCloseEventHandler Temp;
				ToolbarCloseEventHandler Input = _toolbarCloseEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarCloseEventHandler TempValue = (ToolbarCloseEventHandler)System.Delegate.Combine(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarCloseEventHandlerDelegate, TempValue, Temp);
				} while ((Input != Temp));
			}
			remove
			{
				ToolbarCloseEventHandler Temp;
				ToolbarCloseEventHandler Input = _toolbarCloseEventHandlerDelegate;
				do
				{
					Temp = Input;
					ToolbarCloseEventHandler TempValue = (ToolbarCloseEventHandler)System.Delegate.Remove(Temp, value);
					Input = System.Threading.Interlocked.CompareExchange(ref _toolbarCloseEventHandlerDelegate, TempValue, Temp);
				} while (Input != Temp);
			}
		}

		#endregion Members : events		

		/// <summary>
		/// Reads the event data referenced by the LParam of a WM_IXEVENT message and dispatches it
		/// through the same path as notifications delivered by the registered delegate.
		/// </summary>
		private void OnImageXViewEvent(ref System.Windows.Forms.Message m)
		{
			EventData eventData;
			IntPtr lParam = m.LParam;
			WorkerImports.IX_GetEventData(lParam, out eventData);
			OnImageXViewWorkerEvent(ref eventData);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Signature of the callback registered with the native view; which member of EventData is
		/// meaningful depends on its Id.
		/// </summary>
		internal delegate void ImageXViewEventsDelegate(ref EventData eventData);

		private ImageXViewEventsDelegate _eventsDelegate;

		/// <summary>
		/// Central dispatcher for native notifications. Each case reads the matching member of
		/// eventData, wraps it in an event-args object and invokes the handler list only when it is
		/// non-null; ids with no case are ignored.
		/// </summary>
		internal void OnImageXViewWorkerEvent(ref EventData eventData)
		{
			switch (eventData.Id)
			{
				case IxEventId.ScrollEvent:
				{
					if (_scrollEventHandlerDelegate != null)
					{
						ScrollBars scrollBar = ScrollBars.None;
						// The native bar code is cast directly to ScrollEventType.
						ScrollEventType scrollEventType = (ScrollEventType)eventData.scroll.ScrollBarCode;
						// The position is read fresh through ScrollPosition, which also moves the
						// WinForms bars to match.
						Point newPoint = this.ScrollPosition;
						Boolean hScroll = (eventData.scroll.nDeltaX != 0);
						Boolean vScroll = (eventData.scroll.nDeltaY != 0);
						// With ScrollBarAll the bar is inferred from the deltas. Example: nDeltaX
						// 12 and nDeltaY 0 give Horizontal, both nonzero give Both, and both zero
						// leave None.
						if (eventData.scroll.ScrollBar == IxScrollBarType.ScrollBarAll)
						{
							if (hScroll && vScroll)
							{
								scrollBar = ScrollBars.Both;
							}
							else if (hScroll)
							{
								scrollBar = ScrollBars.Horizontal;
							}
							else if (vScroll)
							{
								scrollBar = ScrollBars.Vertical;
							}
						}
						else
						{
							// Any other native bar code is cast straight to ScrollBars.
							scrollBar = (ScrollBars)eventData.scroll.ScrollBar;
						}

						// The event is skipped only when nothing moved and no bar could be named.
						if (hScroll || (vScroll || (scrollBar != ScrollBars.None)))
						{
							ScrollEventArgs sea = new ScrollEventArgs(scrollBar, scrollEventType, newPoint);
							_scrollEventHandlerDelegate(this, sea);
						}
					}
				}
				break;
				case IxEventId.PaintImageEvent:
				{
					if (paintImageEventHandlerDelegate != null)
					{
						// A Graphics is wrapped around the native device context for the handlers
						// and disposed right after them, so handlers must not keep it.
						Graphics g = Graphics.FromHdc(eventData.paintImage.hDC);

						Point viewLocation = new Point(eventData.paintImage.viewRect.left, eventData.paintImage.viewRect.top);
						// Native rectangles carry left, top, right and bottom edges, and sizes are
						// their differences. Example: left 10 and right 110 give width 100.
						Size viewSize = new Size(eventData.paintImage.viewRect.right - eventData.paintImage.viewRect.left, eventData.paintImage.viewRect.bottom - eventData.paintImage.viewRect.top);
						Point logicalLocation = new Point(eventData.paintImage.logicalRect.left, eventData.paintImage.logicalRect.top);
						Size logicalSize = new Size(eventData.paintImage.logicalRect.right - eventData.paintImage.logicalRect.left, eventData.paintImage.logicalRect.bottom - eventData.paintImage.logicalRect.top);
						Point updateLocation = new Point(eventData.paintImage.updateRect.left, eventData.paintImage.updateRect.top);
						Size updateSize = new Size(eventData.paintImage.updateRect.right - eventData.paintImage.updateRect.left, eventData.paintImage.updateRect.bottom - eventData.paintImage.updateRect.top);

						Rectangle viewRect = new Rectangle(viewLocation, viewSize);
						Rectangle logicalRect = new Rectangle(logicalLocation, logicalSize);
						Rectangle updateRect = new Rectangle(updateLocation, updateSize);

						PaintImageEventArgs sea = new PaintImageEventArgs(g, viewRect, logicalRect, updateRect, eventData.paintImage.zoomFactor);
						paintImageEventHandlerDelegate(this, sea);
						g.Dispose();
					}
				}
				break;
				case IxEventId.PrintImageEvent:
				{
					if (printImageEventHandlerDelegate != null)
					{
						Graphics g = Graphics.FromHdc(eventData.printImage.hDC);

						// The print rectangle has floating edges; adding 0.5 before truncation
						// rounds non-negative values. Example: left 10.6 becomes 11, and right
						// 110.4 minus left 10.6 is 99.8, giving width 100.
						Point printLocation = new Point((int)(eventData.printImage.printRect.left + 0.5f), (int)(eventData.printImage.printRect.top + 0.5f));
						Size printSize = new Size((int)(eventData.printImage.printRect.right - eventData.printImage.printRect.left + 0.5f), (int)(eventData.printImage.printRect.bottom - eventData.printImage.printRect.top + 0.5f));
						Point imageLocation = new Point(eventData.printImage.imageRect.left, eventData.printImage.imageRect.top);
						Size imageSize = new Size(eventData.printImage.imageRect.right - eventData.printImage.imageRect.left, eventData.printImage.imageRect.bottom - eventData.printImage.imageRect.top);

						Rectangle printRect = new Rectangle(printLocation, printSize);
						Rectangle imageRect = new Rectangle(imageLocation, imageSize);

						PrintImageEventArgs sea = new PrintImageEventArgs(g, printRect, eventData.printImage.units, imageRect, eventData.printImage.printType);
						printImageEventHandlerDelegate(this, sea);
						g.Dispose();
					}
				}
				break;
				case IxEventId.MenuingEvent:
				{
					if (_toolbarContextMenuSelectEventHandlerDelegate != null)
					{
						ToolbarContextMenuEventArgs sea = new ToolbarContextMenuEventArgs(eventData.menu);
						_toolbarContextMenuSelectEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.ToolbarEvent:
				{
					if (_toolbarEventHandlerDelegate != null)
					{
						ToolbarEventArgs sea = new ToolbarEventArgs(eventData.toolbar);
						_toolbarEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.ToolbarOpenEvent:
				{
					if (_toolbarOpenEventHandlerDelegate != null)
					{
						ToolbarOpenEventArgs sea = new ToolbarOpenEventArgs(eventData.toolbarOpen);
						_toolbarOpenEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.ToolbarCloseEvent:
				{
					if (_toolbarCloseEventHandlerDelegate != null)
					{
						ToolbarCloseEventArgs sea = new ToolbarCloseEventArgs(eventData.toolbarClose);
						_toolbarCloseEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.ToolUseEvent:
				{
					if (_toolEventHandlerDelegate != null)
					{
						ToolEventArgs sea = new ToolEventArgs(eventData.tooluse);
						_toolEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.AutoSizeChangedEvent:
				{
					if (_autoResizeChangedEventHandlerDelegate != null)
					{
						AutoResizeChangedEventArgs sea = new AutoResizeChangedEventArgs(eventData.autoSizeChanged);
						_autoResizeChangedEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.ZoomFactorChangedEvent:
				{
					if (_zoomFactorChangedEventHandlerDelegate != null)
					{
						ZoomFactorChangedEventArgs sea = new ZoomFactorChangedEventArgs(eventData.zoomFactorChanged);
						_zoomFactorChangedEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.ScrollbarVisibleChangedEvent:
				{
					if (_scrollbarVisibleChangedEventHandlerDelegate != null)
					{
						ScrollbarVisibleChangedEventArgs sea = new ScrollbarVisibleChangedEventArgs(eventData.scrollbarVisibleChanged);
						_scrollbarVisibleChangedEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.ResizedEvent:
				{
					if (_resizedEventHandlerDelegate != null)
					{
						ResizedEventArgs sea = new ResizedEventArgs(eventData.resized);
						_resizedEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchPanGestureOccurringEvent:
				{
					if (_panGestureOccurringEventHandlerDelegate != null)
					{
						PanGestureOccurringEventArgs sea = new PanGestureOccurringEventArgs(eventData.touchPan);
						_panGestureOccurringEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchPanGestureOccurredEvent:
				{
					if (_panGestureOccurredEventHandlerDelegate != null)
					{
						PanGestureOccurredEventArgs sea = new PanGestureOccurredEventArgs(eventData.touchPan);
						_panGestureOccurredEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchZoomGestureOccurringEvent:
				{
					if (_zoomGestureOccurringEventHandlerDelegate != null)
					{
						ZoomGestureOccurringEventArgs sea = new ZoomGestureOccurringEventArgs(eventData.touchZoom);
						_zoomGestureOccurringEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchZoomGestureOccurredEvent:
				{
					if (_zoomGestureOccurredEventHandlerDelegate != null)
					{
						ZoomGestureOccurredEventArgs sea = new ZoomGestureOccurredEventArgs(eventData.touchZoom);
						_zoomGestureOccurredEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchRotationGestureOccurringEvent:
				{
					if (_rotationGestureOccurringEventHandlerDelegate != null)
					{
						RotationGestureOccurringEventArgs sea = new RotationGestureOccurringEventArgs(eventData.touchRotate);
						_rotationGestureOccurringEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchRotationGestureOccurredEvent:
				{
					if (_rotationGestureOccurredEventHandlerDelegate != null)
					{
						RotationGestureOccurredEventArgs sea = new RotationGestureOccurredEventArgs(eventData.touchRotate);
						_rotationGestureOccurredEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchPressAndTapEvent:
				{
					if (_pressAndTapEventHandlerDelegate != null)
					{
						PressAndTapEventArgs sea = new PressAndTapEventArgs(eventData.touchPressAndTap);
						_pressAndTapEventHandlerDelegate(this, sea);
					}

					// The context menu is shown at the finger position whenever
					// Touch.ImageContextMenuEnabled is true, whether or not a PressAndTap handler
					// exists.
					if (this.Touch.ImageContextMenuEnabled)
					{
						ContextMenu.Show(this, new Point(eventData.touchPressAndTap.fingerX, eventData.touchPressAndTap.fingerY));
					}
				}
				break;
				case IxEventId.TouchPressAndHoldEvent:
				{
					if (_pressAndHoldEventHandlerDelegate != null)
					{
						PressAndHoldEventArgs sea = new PressAndHoldEventArgs(eventData.touchPressAndHold);
						_pressAndHoldEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchTwoFingerTapEvent:
				{
					if (_twoFingerTapEventHandlerDelegate != null)
					{
						TwoFingerTapEventArgs sea = new TwoFingerTapEventArgs(eventData.touchTwoFingerTap);
						_twoFingerTapEventHandlerDelegate(this, sea);
					}
				}
				break;
				case IxEventId.TouchFlickEvent:
				{
					if (_flickEventHandlerDelegate != null)
					{
						FlickEventArgs sea = new FlickEventArgs(eventData.touchFlick);
						_flickEventHandlerDelegate(this, sea);
					}
				}
				break;
			}
			GC.KeepAlive(this);
		}
		/// <summary>
		/// PaintImage and PrintImage toggle native enabling inline in their accessors instead of
		/// through a WorkerSetup method; each change sends whether any handler remains.
		/// </summary>
		private event PaintImageEventHandler paintImageEventHandlerDelegate;
		/// <summary>
		/// <para>Allows drawing on top of the image by the user.</para>
		/// </summary>
		/// <remarks>
		/// <para>The location of the image and the Graphics object being used to draw are available in the event arguments.
		/// These will allow the location and translation between image coordinates and view coordinates to be calculated.</para>
		/// </remarks>
		public event PaintImageEventHandler PaintImage
		{
			add
			{
				paintImageEventHandlerDelegate = (PaintImageEventHandler)System.Delegate.Combine(paintImageEventHandlerDelegate, value);
				// Enabled exactly while at least one handler remains after the change; skipped
				// while unattached.
				Boolean bEnabled = (paintImageEventHandlerDelegate != null);
				if (IsAttached)
				{
					WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PaintImage, bEnabled);
				}
				GC.KeepAlive(this);
			}
			remove
			{
				paintImageEventHandlerDelegate = (PaintImageEventHandler)System.Delegate.Remove(paintImageEventHandlerDelegate, value);
				Boolean bEnabled = (paintImageEventHandlerDelegate != null);
				if (IsAttached)
				{
					WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PaintImage, bEnabled);
				}
				GC.KeepAlive(this);
			}
		}
		#region Members : events

		public delegate void PaintImageEventHandler(object sender, PaintImageEventArgs e);
		/// <summary>
		/// Backing list for PrintImage, invoked from the PrintImageEvent case of the dispatcher
		/// with a Graphics built on the printer device context.
		/// </summary>
		private event PrintImageEventHandler printImageEventHandlerDelegate;
		/// <summary>
		/// <para> Gives the user the ability to print something before or after the image or to alter the way the image is printed.</para>
		/// </summary>
		/// <remarks>
		/// <para>The Graphics object used for printing with all the proper properties set is available in the event arguments.  All of the output will be printed to the same page.</para>
		/// </remarks>
		public event PrintImageEventHandler PrintImage
		{
			add
			{
				printImageEventHandlerDelegate = (PrintImageEventHandler)System.Delegate.Combine(printImageEventHandlerDelegate, value);
				Boolean bEnabled = (printImageEventHandlerDelegate != null);
				if (IsAttached)
				{
					WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PrintImage, bEnabled);
				}
				GC.KeepAlive(this);
			}
			remove
			{
				printImageEventHandlerDelegate = (PrintImageEventHandler)System.Delegate.Remove(printImageEventHandlerDelegate, value);
				Boolean bEnabled = (printImageEventHandlerDelegate != null);
				if (IsAttached)
				{
					WorkerImports.PS_SetEventEnabled(_viewPointer, EventId.PrintImage, bEnabled);
				}
				GC.KeepAlive(this);
			}
		}

		public delegate void PrintImageEventHandler(object sender, PrintImageEventArgs e);

		#endregion Members : events	

		/// <summary>
		/// Designer defaults: the control name and a 100 by 100 starting size.
		/// </summary>
		private void InitializeComponent()
		{
			this.Name = "ImageXView";
			this.Size = new System.Drawing.Size(100, 100);
		}

		#endregion Methods

		#region Methods : protected

		/// <summary>
		/// Native view handle exposed to other classes in the assembly; zero while unattached.
		/// </summary>
		internal IntPtr ViewPointer
		{
			get
			{
				return _viewPointer;
			}
		}

		#endregion Methods

		#region Properties : public

		/// <summary>
		/// Gets or sets the current image's already active ImageX object.
		/// </summary>

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ImageX Image
		{
			// Each read points the image's CurrentView at this control, or clears it once the
			// control is disposed, so the last view that read Image becomes its current view.
			get
			{
				if (_image != null)
				{
					if (!IsDisposed)
					{
						_image.CurrentView = this;

					}
					else
					{
						_image.CurrentView = null;
					}
				}
				return _image;
			}
			set
			{
				// Attaches first so the buffer id can reach a native view. The previous image is
				// released only if it still names this control as CurrentView, and a null value or
				// a disposed control sends id 0; otherwise the image's id goes to both the process
				// and the view buffer.
				CheckForWorkspace();
				if (_image != null && object.ReferenceEquals(_image.CurrentView, this))
				{
					_image.CurrentView = null;
				}
				int requestedImageId = 0;
				_image = value;
				if (_image != null && !IsDisposed)
				{
					_image.CurrentView = this;
					requestedImageId = _image._imageId;
				}
				if (IsAttached)
				{
					WorkerImports.PS_SetProcessBufferID(_viewPointer, requestedImageId);
					WorkerImports.PS_SetViewBufferID(_viewPointer, requestedImageId);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Enables or disables call the current Image's Dispose method when this
		/// object is disposed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(DefaultAutoImageDisposeValue)]
		[Description("Enables or disables Dispose calling the current Image's Dispose method")]
		public bool AutoImageDispose
		{
			get
			{
				return _autoImageDispose;
			}
			set
			{
				// Consulted in ReleaseManagedResources, where it decides whether the current image
				// is disposed together with the control.
				_autoImageDispose = value;
			}
		}

		/// <summary>
		/// Tells the native view that the WinForms context menu opened; ContextMenu_Collapse
		/// reports the matching close.
		/// </summary>
		private void ContextMenu_Popup(object sender, System.EventArgs e)
		{
			if (IsAttached)
			{
				WorkerImports.IX_ContextMenuOpen(_viewPointer);
			}
		}

		private void ContextMenu_Collapse(object sender, System.EventArgs e)
		{
			if (IsAttached)
			{
				WorkerImports.IX_ContextMenuClose(_viewPointer);
			}
		}

		public override ContextMenu ContextMenu
		{
			get
			{
				return base.ContextMenu;
			}
			// Moves the Popup and Collapse hooks from the old menu to the new one, so at most one
			// menu is wired at a time and a null value simply unhooks.
			set
			{
				if (base.ContextMenu != null)
				{
					this.ContextMenu.Popup -= new System.EventHandler(ContextMenu_Popup);
					this.ContextMenu.Collapse -= new System.EventHandler(ContextMenu_Collapse);
				}

				base.ContextMenu = value;

				if (base.ContextMenu != null)
				{
					this.ContextMenu.Popup += new System.EventHandler(ContextMenu_Popup);
					this.ContextMenu.Collapse += new System.EventHandler(ContextMenu_Collapse);
				}
			}
		}

		/// <summary>
		/// When attached, the native view draws into the HDC of the paint Graphics for the client
		/// and clip rectangles, erasing the background itself unless a BackgroundImage exists. The
		/// HDC is released before base.OnPaint uses e.Graphics again. When unattached, a centred
		/// message is drawn instead.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			Rectangle clientRect = this.ClientRectangle;
			Rectangle clipRect = e.ClipRectangle;
			bool fErase = (BackgroundImage == null);
			Result result = Result.Ok;

			if (IsAttached)
			{
				IntPtr hDC = e.Graphics.GetHdc();

				result = WorkerImports.PS_DrawdotNet(_viewPointer, hDC, ref clientRect, ref clipRect, fErase);

				if (result != Result.Ok)
				{
					ErrorHandler.HandleError(this, result);
				}
				e.Graphics.ReleaseHdc(hDC);
			}
			else
			{
				SolidBrush backbrush = new SolidBrush(this.BackColor);
				SolidBrush brush = new SolidBrush(this.ForeColor);

				e.Graphics.FillRectangle(backbrush, this.ClientRectangle);

				string strMsg = "ImageXView not attached to an ImagXpress workspace!\nSet the Workspace property in the ImageXView control.";

				SizeF strSize = e.Graphics.MeasureString(strMsg, this.Font);

				PointF startPoint = new PointF(this.ClientRectangle.Width / 2f, this.ClientRectangle.Height / 2f);
				// The text is centred and clamped to the top-left corner. Example: a client of 200
				// by 100 and text of 300 by 30 give start (100, 50) and paint point (-50, 35),
				// clamped to (0, 35).
				PointF paintPoint = new PointF(startPoint.X - (strSize.Width / 2), startPoint.Y - (strSize.Height / 2));

				if (paintPoint.X < 0.0f)
				{
					paintPoint.X = 0.0f;
				}
				if (paintPoint.Y < 0.0f)
				{
					paintPoint.Y = 0.0f;
				}
				e.Graphics.DrawString(strMsg, this.Font, brush, paintPoint);
				brush.Dispose();
				backbrush.Dispose();
			}
			base.OnPaint(e);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Background painting is left to the native draw in OnPaint unless a BackgroundImage is
		/// set, in which case the base paints it.
		/// </summary>
		protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs pevent)
		{
			// For Transparency
			if (this.BackgroundImage != null)
			{
				base.OnPaintBackground(pevent);
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool result = false;

			result = base.ProcessCmdKey(ref msg, keyData);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Every character typed without Alt counts as an input character for this control, so it
		/// is sent to the control instead of being handled as a dialog character.
		/// </summary>
		protected override bool IsInputChar(char charCode)
		{
			bool result = base.IsInputChar(charCode);
			if (!result && (System.Windows.Forms.Control.ModifierKeys & Keys.Alt) == 0)
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Keys the base rejects are accepted anyway when IX_IsNotateInEditModeAndIsInputKey
		/// returns true for the view.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			bool result = base.IsInputKey(keyData);
			if (!result && IsAttached)
			{
				result = WorkerImports.IX_IsNotateInEditModeAndIsInputKey(_viewPointer, (int)keyData);
			}
			return result;
		}

		/// <summary>
		/// Routes window messages. While attached, most messages go to the native handler and its
		/// result decides whether base.WndProc also runs, since only MessageNotProcessed lets it;
		/// while unattached, a paint request calls CheckForWorkspace and every message goes to the
		/// base.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			int result = MessageNotProcessed;

			if (IsAttached)
			{
				switch (m.Msg)
				{
					case WM_DESTROY:
					{
						// The native view lets go of the window, and clearing _windowHandleSet
						// lets OnHandleCreated bind a recreated handle. The result stays
						// MessageNotProcessed, so the base also handles destruction.
						WorkerImports.PS_DestroyWindow(_viewPointer, false);
						_windowHandleSet = false;
					}
						break;
					case WM_PAINT:
					{
						// With AllowUpdate false the paint is marked processed, so neither the
						// native view nor OnPaint draws.
						if (!_allowUpdate)
						{
							result = MessageProcessed;
							break;
						}

						// The native view lays out for the window and fills both scroll structures
						// by ref; UpdateIxScrollParameters then compares the WinForms step sizes
						// with the structures and sends differences, and the two UpdateBase calls
						// copy the structures onto the WinForms bars.
						result = WorkerImports.PS_ResizeForDraw(_viewPointer, m.HWnd, ref _verticalScrollProperties, ref _horizontalScrollProperties);

						UpdateIxScrollParameters();
						UpdateBaseVerticalScroll();
						UpdateBaseHorizontalScroll();

						// A processed paint normally stops here; in Immediate refresh mode it is
						// passed on, so base.WndProc also paints through OnPaint.
						if (result == MessageProcessed)
						{
							if (this.RefreshMode == RefreshMode.Immediate)
							{
								result = MessageNotProcessed;
							}
						}
					}
						break;
					case WM_ERASEBKGND:
					{
						// Only paint if allow update is true, otherwise update properties
						if (!_allowUpdate)
						{
							result = MessageProcessed;
						}
					}
						break;
					case WM_HSCROLL:
					{
						result = OnHScroll(ref m);
					}
						break;
					case WM_VSCROLL:
					{
						result = OnVScroll(ref m);
					}
						break;
					case WM_RBUTTONDOWN:
					case WM_RBUTTONUP:
					{
						result = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);

						// For a right-button message that came from touch while the touch context
						// menu is disabled, the result is forced to processed so base.WndProc
						// never sees it.
						if (!this.Touch.ImageContextMenuEnabled && (WorkerImports.IX_IsMessageFromTouch()) && (result != MessageProcessed))
						{
							result = MessageProcessed;
						}
					}
						break;
					case WM_IXEVENT:
					{
						// Handled here and not forwarded to the native handler; the result stays
						// MessageNotProcessed, so base.WndProc also receives the message.
						OnImageXViewEvent(ref m);
					}
						break;
					default:
					{
						result = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);
					}
						break;
				}
			}
			else
			{
				switch (m.Msg)
				{
					case WM_PAINT:
					{
						// Painting an unattached control attaches it, creating a workspace if none
						// is found; the base then paints.
						CheckForWorkspace();
					}
						break;
				}
			}

			if (result == MessageNotProcessed)
			{
				base.WndProc(ref m);
			}

			GC.KeepAlive(this);
		}

		/// <summary>
		/// Sends changed step sizes to the native view before it handles the scroll, then reports
		/// the resulting position through ScrollEvent as a horizontal scroll. The native result is
		/// returned so WndProc can decide on base handling.
		/// </summary>
		private int OnHScroll(ref Message m)
		{
			int result = MessageNotProcessed;

			UpdateIxScrollParameters();

			result = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);

			if (_scrollEventHandlerDelegate != null)
			{
				ScrollEventType scrollEventType = TranslateScrollEventType(m.WParam);
				Point newPoint = this.ScrollPosition;

				ScrollEventArgs sea = new ScrollEventArgs(ScrollBars.Horizontal, scrollEventType, newPoint);
				_scrollEventHandlerDelegate(this, sea);
			}
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Copies small and large change values set on the WinForms bars into the structures and
		/// the native view, only when they differ. A failed large-change flag stays set only while
		/// WinForms still reports 1, and while set the 1 is not sent. Example: native 100 and
		/// WinForms 1 with the flag set send nothing; once WinForms reports 20 the flag clears and
		/// 20 is sent.
		/// </summary>
		private void UpdateIxScrollParameters()
		{
			if (this.HorizontalScroll.SmallChange != _horizontalScrollProperties.smallChange)
			{
				_horizontalScrollProperties.smallChange = this.HorizontalScroll.SmallChange;
				WorkerImports.PS_SetScrollBarSmallChangeH(_viewPointer, _horizontalScrollProperties.smallChange);
			}

			_HorizontalLargeChangeFailedUpdate &= (this.HorizontalScroll.LargeChange == 1);
			if (_HorizontalLargeChangeFailedUpdate == false && this.HorizontalScroll.LargeChange != _horizontalScrollProperties.largeChange)
			{
				_horizontalScrollProperties.largeChange = this.HorizontalScroll.LargeChange;
				WorkerImports.PS_SetScrollBarLargeChangeH(_viewPointer, _horizontalScrollProperties.largeChange);
			}

			if (this.VerticalScroll.SmallChange != _verticalScrollProperties.smallChange)
			{
				_verticalScrollProperties.smallChange = this.VerticalScroll.SmallChange;
				WorkerImports.PS_SetScrollBarSmallChangeV(_viewPointer, _verticalScrollProperties.smallChange);
			}

			_VerticalLargeChangeFailedUpdate &= (this.VerticalScroll.LargeChange == 1);
			if (_VerticalLargeChangeFailedUpdate == false && this.VerticalScroll.LargeChange != _verticalScrollProperties.largeChange)
			{
				_verticalScrollProperties.largeChange = this.VerticalScroll.LargeChange;
				WorkerImports.PS_SetScrollBarLargeChangeV(_viewPointer, _verticalScrollProperties.largeChange);
			}
		}

		/// <summary>
		/// Vertical counterpart of OnHScroll, reporting ScrollBars.Vertical.
		/// </summary>
		private int OnVScroll(ref Message m)
		{
			int result = MessageNotProcessed;

			UpdateIxScrollParameters();

			result = WorkerImports.PS_HandleWindowMsg(_viewPointer, m.HWnd, m.Msg, m.WParam, m.LParam);

			if (_scrollEventHandlerDelegate != null)
			{
				ScrollEventType scrollEventType = TranslateScrollEventType(m.WParam);
				Point newPoint = this.ScrollPosition;

				ScrollEventArgs sea = new ScrollEventArgs(ScrollBars.Vertical, scrollEventType, newPoint);
				_scrollEventHandlerDelegate(this, sea);
			}
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Maps the scroll request code to ScrollEventType. Example: wParam 0x00320005 has low word
		/// 5, SB_THUMBTRACK, giving ThumbTrack; codes with no case fall back to First.
		/// </summary>
		private ScrollEventType TranslateScrollEventType(IntPtr wParam)
		{
			ScrollEventType result = ScrollEventType.First;
			// The cast to short keeps only the low word, dropping the high word, which for thumb
			// messages holds the position.
			short wParamU16 = (short)(wParam.ToInt32());

			switch (wParamU16)
			{
				case SB_LINEUP:
				{
					result = ScrollEventType.SmallDecrement;
				}
					break;
				case SB_LINEDOWN:
				{
					result = ScrollEventType.SmallIncrement;
				}
					break;
				case SB_PAGEUP:
				{
					result = ScrollEventType.LargeDecrement;
				}
					break;
				case SB_PAGEDOWN:
				{
					result = ScrollEventType.LargeIncrement;
				}
					break;
				case SB_THUMBPOSITION:
				{
					result = ScrollEventType.ThumbPosition;
				}
					break;
				case SB_THUMBTRACK:
				{
					result = ScrollEventType.ThumbTrack;
				}
					break;
				case SB_TOP:
				{
					result = ScrollEventType.First;
				}
					break;
				case SB_BOTTOM:
				{
					result = ScrollEventType.Last;
				}
					break;
				case SB_ENDSCROLL:
				{
					result = ScrollEventType.EndScroll;
				}
					break;
			}
			return result;
		}
		#endregion Methods

		#region Methods : public

		public override Color BackColor
		{
			set
			{
				// Color.Transparent is rejected with ArgumentException before any change; other
				// colors go to the native view as OLE colors and then to the base.
				Color oldBackColor = value;
				if (oldBackColor == Color.Transparent)
				{
					string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "Control does not support transparent background colors.\n");
					throw new System.ArgumentException(message);
				}

				if (IsAttached)
				{
					int color = System.Drawing.ColorTranslator.ToOle(value);
					WorkerImports.PS_SetBackColor(_viewPointer, color);
				}
				base.BackColor = oldBackColor;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Prints the image using a rectangle and Graphics object.
		/// The image that is printed depends on whether or not anything was copied to the internal rubberband.
		/// </summary>
		/// <param name="graphics">Graphics object to be used to print the image.</param>
		/// <param name="dimensions">Rectangle coordinates and dimensions for the printed image.</param>
		/// <remarks>
		/// <para>Graphics object used to print the image be created by using a printing method that involves a PrintDocument method.</para>
		/// <para>Use the Rubberband.CopyToView to determine what the image will reference.  If there is anything copied to the internal rubberband then it is printed,
		///  otherwise the full image is printed.</para>
		/// </remarks>
		public void Print(System.Drawing.Graphics graphics, Rectangle dimensions)
		{
			// Converts the integer rectangle to floats and delegates; the printed area follows the
			// rubberband rule of the RectangleF overload.
			RectangleF dims = new RectangleF(dimensions.X, dimensions.Y, dimensions.Width, dimensions.Height);
			Print(graphics, dims);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Prints the image from a rectangle.  The image that is printed depends if anything is copied to the internal rubberband.
		/// </summary>
		/// <param name="graphics">Graphics object to be used to print the image.</param>
		/// <param name="dimensions">The rectangle dimensions for where the output will be written.  This is represented by (x, y, width, height) in inches.</param>
		/// <remarks>
		/// <para>Graphics object used to print the image will be created using the printing method that involves a PrintDocument method.</para>
		/// <para>Use the Rubberband.CopyToView to determine what the image will reference.  If there is anything copied to the internal rubberband then it is printed,
		///  otherwise the full image is printed.</para>
		/// </remarks>
		public void Print(System.Drawing.Graphics graphics, RectangleF dimensions)
		{
			// Prints the rubberband region when Rubberband.Enabled is true, otherwise the full
			// image.
			PrintType printType = PrintType.FullImage;

			// Check to see if we should print the rubberband of the full image
			if (this.Rubberband.Enabled)
			{
				printType = PrintType.Rubberband;
			}

			Print(graphics, dimensions, printType);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Prints the image from a rectangle for a specific portion of the image.
		/// </summary>
		/// <param name="graphics">Graphics object to be used to print the image.</param>
		/// <param name="dimensions">The rectangle dimensions for where the output will be written.  This is represented by (x, y, width, height) in inches.</param>
		/// <param name="printType">PrintType enumeration for what area of the image will be printed.</param>
		/// <remarks>
		/// <para>Graphics object used to print the image be created by using a printing method that involves a PrintDocument method.</para>
		/// </remarks>
		public void Print(System.Drawing.Graphics graphics, Rectangle dimensions, PrintType printType)
		{
			// Same conversion as the first overload but keeps the caller's PrintType.
			RectangleF dims = new RectangleF((float)dimensions.X, (float)dimensions.Y, (float)dimensions.Width, (float)dimensions.Height);
			Print(graphics, dims, printType);
		}

		/// <summary>
		/// Prints the image from a rectangle for a specific portion of the image.
		/// </summary>
		/// <param name="graphics">Graphics object to be used to print the image.</param>
		/// <param name="dimensions">The rectangle dimensions for where the output will be written.  This is represented by (x, y, width, height) in inches.</param>
		/// <param name="printType">PrintType enumeration for what area of the image will be printed.</param>
		/// <remarks>
		/// <para>Graphics object used to print the image be created by using a printing method that involves a PrintDocument method.</para>
		/// </remarks>
		public void Print(System.Drawing.Graphics graphics, RectangleF dimensions, PrintType printType)
		{
			// Main print path. The HDC is taken once to check that it belongs to a printer and
			// released, then taken again for the print itself; the Graphics PageUnit is passed
			// along, so the dimensions are read in that unit. Non-Ok results go to ErrorHandler,
			// and an unattached control prints nothing.
			Result result = Result.Ok;

			CheckForWorkspace();

			// The null check comes after CheckForWorkspace, so a null Graphics still attaches the
			// control before the exception is thrown.
			if (graphics == null)
			{
				throw new ArgumentNullException("Graphics argument was null");
			}

			if (IsAttached)
			{
				// Get the DC from the Graphics object
				IntPtr hdc = graphics.GetHdc();

				// Check the DC before moving forward
				bool printerHdc = WorkerImports.IX_IsPrinterHdc(hdc);
				// The HDC is released before the printer check can throw, leaving the Graphics
				// usable by the caller.
				graphics.ReleaseHdc(hdc);

				if (!printerHdc)
				{
					throw new System.ArgumentException("Graphics argument is not a valid printer graphics object");
				}

				GraphicsUnit graphicsUnit = graphics.PageUnit;
				hdc = graphics.GetHdc();

				// A zero HDC is reported as ErrorPrintNotSupported instead of calling the native
				// print.
				if (hdc != IntPtr.Zero)
				{
					result = WorkerImports.PS_PrintImage(_viewPointer, hdc, dimensions.X, dimensions.Y, dimensions.Width, dimensions.Height, graphicsUnit, printType, 1.0);
				}
				else
				{
					result = Result.ErrorPrintNotSupported;
				}
				graphics.ReleaseHdc(hdc);
				
				if (result != Result.Ok)
				{
					ErrorHandler.HandleError(this, result);
				}
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		///  Defines the behavior of the scrollbars of the control.
		/// </summary>
		[DefaultValue(DefaultScrollBarsValue)]
		[Description("Defines the behavior of the scroll bars of the control.")]
		public ScrollBars ScrollBars
		{
			get
			{
				// The native setting arrives as a short and is cast to ScrollBars before being
				// cached.
				if (IsAttached)
				{
					short scrollValue = WorkerImports.PS_GetScrollBars(_viewPointer);
					_scrollBars = (ScrollBars)scrollValue;
				}
				GC.KeepAlive(this);
				return _scrollBars;
			}
			set
			{
				Result result = Result.Ok;

				// Values outside None through Both are reported to ErrorHandler with
				// ErrorInvalidPropertyValue ahead of storing and forwarding.
				if (value < ScrollBars.None || value > ScrollBars.Both)
				{
					System.Globalization.CultureInfo culture = CultureInfo.CurrentUICulture;
					string errMsg = "Invalid Scrollbar: {0}";
					string message = string.Format(culture, errMsg, value);
					System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(message);
					ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, e);
				}
				this._scrollBars = value;
				if (this.IsAttached)
				{
					result = WorkerImports.PS_SetScrollBars(_viewPointer, (short)(this._scrollBars));
					if (result != Result.Ok)
					{
						ErrorHandler.HandleError(this, result);
					}
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Property that determines whether the mousewheel is capture even when the control does not have the focus.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Property that determines whether the mousewheel is capture even when the control does not have the focus.")]
		[Browsable(true)]
		[DefaultValue(DefaultMouseWheelCaptureValue)]
		public bool MouseWheelCapture
		{
			get
			{
				// Cached-property pattern used throughout: when attached the native value is read
				// into the field, here through an out parameter; otherwise the last cached value
				// is returned.
				if (IsAttached)
				{
					WorkerImports.PS_GetMouseWheelCapture(_viewPointer, out _mouseWheelCapture);
				}
				GC.KeepAlive(this);
				return _mouseWheelCapture;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetMouseWheelCapture(_viewPointer, value);
				}
				_mouseWheelCapture = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Gets or sets the scroll position of the view.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Property that determines whether updates allow the control to be repainted.")]
		public Point ScrollPosition
		{
			// Reads the native scroll offsets and moves each WinForms bar to match only when the
			// offset lies within that bar's Minimum and Maximum. Example: a horizontal Maximum of
			// 500 and native X of 620 returns X 620 without touching HorizontalScroll.Value.
			get
			{
				if (IsAttached)
				{
					int x = WorkerImports.PS_GetScrollX(_viewPointer);
					int y = WorkerImports.PS_GetScrollY(_viewPointer);
					_scrollPosition = new Point(x, y);
					if (_scrollPosition.X >= this.HorizontalScroll.Minimum && _scrollPosition.X <= this.HorizontalScroll.Maximum)
					{
						if (_scrollPosition.X != this.HorizontalScroll.Value)
						{
							this.HorizontalScroll.Value = _scrollPosition.X;
						}
					}
					if (_scrollPosition.Y >= this.VerticalScroll.Minimum && _scrollPosition.Y <= this.VerticalScroll.Maximum)
					{
						if (_scrollPosition.Y != this.VerticalScroll.Value)
						{
							this.VerticalScroll.Value = _scrollPosition.Y;
						}
					}
				}
				GC.KeepAlive(this);
				return _scrollPosition;
			}
			set
			{
				// Writes the offsets to the native view when attached, and always to the cache and
				// both scroll structures; WinForms bars are moved under the same range rule as the
				// getter. InitialUpdateProperties replays a nonzero position at attach time.
				if (IsAttached)
				{
					WorkerImports.PS_SetScrollX(_viewPointer, value.X);
					WorkerImports.PS_SetScrollY(_viewPointer, value.Y);
				}
				_scrollPosition = value;

				_horizontalScrollProperties.value = _scrollPosition.X;
				_verticalScrollProperties.value = _scrollPosition.Y;

				if (_scrollPosition.X >= this.HorizontalScroll.Minimum && _scrollPosition.X <= this.HorizontalScroll.Maximum)
				{
					this.HorizontalScroll.Value = _scrollPosition.X;
				}
				if (_scrollPosition.Y >= this.VerticalScroll.Minimum && _scrollPosition.Y <= this.VerticalScroll.Maximum)
				{
					this.VerticalScroll.Value = _scrollPosition.Y;
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Property that determines whether updates allow the control to be repainted.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(DefaultAllowUpdateValue)]
		[Description("Property that determines whether updates allow the control to be repainted.")]
		public bool AllowUpdate
		{
			get
			{
				// WndProc reads the cached _allowUpdate, not this getter, when deciding whether to
				// swallow WM_PAINT and WM_ERASEBKGND, so the setter keeps the field in step even
				// while attached.
				if (IsAttached)
				{
					_allowUpdate = WorkerImports.PS_GetUpdate(_viewPointer);
				}
				GC.KeepAlive(this);
				return _allowUpdate;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetUpdate(_viewPointer, value);
				}
				_allowUpdate = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		///  Property that determines whether the control is refreshed immediately or when the system is ready to paint.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(RefreshMode.Immediate)]
		[Description("Property that determines whether the control is refreshed immediately or when the system is ready to paint.")]
		public RefreshMode RefreshMode
		{
			get
			{
				// WndProc reads this property during WM_PAINT to decide whether base painting also
				// runs after a processed native paint.
				if (IsAttached)
				{
					_refreshMode = WorkerImports.PS_GetViewRefresh(_viewPointer);
				}
				GC.KeepAlive(this);
				return _refreshMode;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewRefresh(_viewPointer, value);
				}
				_refreshMode = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Enables/disables antialiasing when resizing the image to the view.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(DefaultAntialiasValue)]
		[Description("Enables/disables antialiasing when resizing the image to the view.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Antialias
		{
			get
			{
				// Cached-property pattern, like MouseWheelCapture; replayed by
				// InitialUpdateProperties when false.
				if (IsAttached)
				{
					_antialias = WorkerImports.PS_GetViewAntialias(_viewPointer);
				}
				GC.KeepAlive(this);
				return _antialias;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewAntialias(_viewPointer, (System.Boolean)value);
				}
				_antialias = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Enables/disables preserving black pixels when resizing a black and white image to the view.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(DefaultPreserveBlackValue)]
		[Description("Enables/disables preserving black pixels when resizing a black and white image to the view.")]
		public bool PreserveBlack
		{
			get
			{
				if (IsAttached)
				{
					_preserveBlack = WorkerImports.PS_GetViewPreserveBlack(_viewPointer);
				}
				GC.KeepAlive(this);
				return _preserveBlack;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewPreserveBlack(_viewPointer, (System.Boolean)value);
				}
				_preserveBlack = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Enables/disables alpha blending an image to the background of the
		/// control when an alpha channel is present in the image.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(DefaultAlphaBlendValue)]
		[Description("Enables/disables alpha blending an image to the background of the control when an alpha channel is present in the image.")]
		public bool AlphaBlend
		{
			get
			{
				if (IsAttached)
				{
					_alphaBlend = WorkerImports.PS_GetViewAlphaBlend(_viewPointer);
				}
				GC.KeepAlive(this);
				return _alphaBlend;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewAlphaBlend(_viewPointer, value);
				}
				_alphaBlend = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Enables/disables viewing an output image on the display as it is being decoded.
		/// </summary>
		/// <seealso cref="Drarivan.ImagXpressSdk.ImageXView.Progressive">ImageXView.Progressive Property - Visual Basic, Visual C# and Visual C++ Overviews</seealso>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(DefaultProgressiveValue)]
		[Description("Enables/disables viewing an image progressively.")]
		public bool Progressive
		{
			get
			{
				if (IsAttached)
				{
					_progressive = WorkerImports.PS_GetViewProgressive(_viewPointer);
				}
				GC.KeepAlive(this);
				return _progressive;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewProgressive(_viewPointer, value);
				}
				_progressive = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		///  Sets the brightness of the image
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int Brightness
		{
			get
			{
				// Cached as an int but sent to the native view as a short, so values outside the
				// short range wrap. Example: 70000 is sent as 4464 while 70000 stays cached.
				if (IsAttached)
				{
					_brightness = WorkerImports.PS_GetViewBrightness(_viewPointer);
				}
				GC.KeepAlive(this);
				return _brightness;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewBrightness(_viewPointer, (short)value);
				}
				_brightness = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Sets the contrast of the image
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int Contrast
		{
			get
			{
				if (IsAttached)
				{
					_contrast = WorkerImports.PS_GetViewContrast(_viewPointer);
				}
				GC.KeepAlive(this);
				return _contrast;
			}
			set
			{
				// Same short truncation as Brightness applies to the native call.
				if (IsAttached)
				{
					WorkerImports.PS_SetViewContrast(_viewPointer, (short)value);
				}
				_contrast = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Reads the native last error and reports any non-Ok value. Negative codes are negated
		/// first, so -7 is reported as (Result)7. When unattached, ErrorInternalFailure is reported
		/// instead.
		/// </summary>
		private void CheckError()
		{
			int workerLastError = 0;
			Result result = Result.Ok;

			if (IsAttached)
			{
				workerLastError = WorkerImports.PS_GetIXError(_viewPointer, false);
				if (workerLastError != (int)Result.Ok)
				{
					if (workerLastError < 0)
					{
						// Workers are returning -x sometimes
						workerLastError = -workerLastError;
					}
					result = (Result)workerLastError;
					ErrorHandler.HandleError(this, result);
				}
			}
			else
			{
				ErrorHandler.HandleError(this, Result.ErrorInternalFailure);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Checks to see if there is a valid workspace associated with this object.
		/// </summary>
		internal bool IsAttached
		{
			// True whenever a native view handle exists; nearly every accessor uses it to choose
			// between native calls and cached fields.
			get
			{
				return (_viewPointer != System.IntPtr.Zero);
			}
		}

		/// <summary>
		/// Propagates the mouse capture to the first child control <b>within</b> the
		/// ImageXView control that responds to mouse events.
		/// </summary>
		public void CaptureControl()
		{
			// Attaches if needed, forwards the request and reports any native error through
			// CheckError; the capture and clipboard methods below follow the same order.
			CheckForWorkspace();
			if (IsAttached)
			{
				// Forward to worker
				WorkerImports.PS_Capture(_viewPointer);
				CheckError();
			}
			GC.KeepAlive(this);
		}


		/// <summary>
		/// Yokes the mouse capture to the supplied window <i>external</i> to the ImageXView control.
		/// </summary>
		/// <param name="hWnd">Window handle for a window <b>outside</b> the ImageXView control.</param>
		public void CaptureWindow(IntPtr hWnd)
		{
			CheckForWorkspace();
			if (IsAttached)
			{
				// Forward to worker
				WorkerImports.PS_CaptureWindowReq(_viewPointer, hWnd);
				CheckError();
			}
			GC.KeepAlive(this);
		}

		public void CaptureWindow(IntPtr hWnd, Rectangle captureRectangle)
		{
			CheckForWorkspace();
			if (IsAttached)
			{
				// Forward to worker
				WorkerImports.PS_CaptureWindow(_viewPointer, hWnd, captureRectangle.X, captureRectangle.Y, captureRectangle.Width, captureRectangle.Height);
				// The rectangle goes to the native view as four separate values: X, Y, Width and
				// Height.
				CheckError();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Copies the displayed image to the clipboard.
		/// </summary>
		public void CopyToClipboard()
		{
			// Uses ClipboardFormat.Dib.
			CopyToClipboard(ClipboardFormat.Dib);
		}

		/// <summary>
		/// Copies the displayed image to the clipboard in the specified format.
		/// </summary>
		/// <param name="format">ClipboardFormat</param>
		public void CopyToClipboard(ClipboardFormat format)
		{
			CheckForWorkspace();
			if (IsAttached)
			{
				// Forward to worker
				WorkerImports.PS_SetClipboardFormat(_viewPointer, format);
				WorkerImports.PS_Copy(_viewPointer);
				CheckError();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Replaces the displayed image with the contents of the clipboard.
		/// </summary>
		public void PasteFromClipboard()
		{
			CheckForWorkspace();
			if (IsAttached)
			{
				// Forward to worker
				WorkerImports.PS_Paste(_viewPointer);
				CheckError();
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Enables/disables dithering an the display image.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(DefaultDitheredValue)]
		[Description("Enables/disables dithering an the display image.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Dithered
		{
			get
			{
				if (IsAttached)
				{
					_dithered = WorkerImports.PS_GetViewDithered(_viewPointer);
				}
				GC.KeepAlive(this);
				return _dithered;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewDithered(_viewPointer, value);
				}
				_dithered = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Enables/disables the smoothing effect for the display image.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(DefaultSmoothingValue)]
		[Description("Enables/disables the smoothing effect for the display image.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public bool Smoothing
		{
			get
			{
				if (IsAttached)
				{
					_smoothing = WorkerImports.PS_GetViewSmoothing(_viewPointer);
				}
				GC.KeepAlive(this);
				return _smoothing;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetViewSmoothing(_viewPointer, (System.Boolean)value);
				}
				_smoothing = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Returns or sets the horizontal aspect of the display image.  Default resolution is 1:1.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int AspectX
		{
			get
			{
				// Replayed by InitialUpdateProperties when not 1; AspectX and AspectY together
				// form the display aspect, 1 to 1 by default.
				if (IsAttached)
				{
					_aspectX = WorkerImports.PS_GetAspectX(_viewPointer);
				}
				GC.KeepAlive(this);
				return _aspectX;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetAspectX(_viewPointer, value);
				}
				_aspectX = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Returns or sets the vertical aspect of the display image.  Default resolution is 1:1.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public int AspectY
		{
			get
			{
				if (IsAttached)
				{
					_aspectY = WorkerImports.PS_GetAspectY(_viewPointer);
				}
				GC.KeepAlive(this);
				return _aspectY;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetAspectY(_viewPointer, value);
				}
				_aspectY = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		///  Determines the method of viewing/sizing of the image to the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(DefaultAutoSizeValue)]
		[Description("Determines the method of viewing/sizing of the image to the control.")]
		public AutoResizeType AutoResize
		{
			get
			{
				// The enum travels to and from the native view as a short.
				if (IsAttached)
				{
					_autoSize = (AutoResizeType)WorkerImports.PS_GetAutoSize(_viewPointer);
				}
				GC.KeepAlive(this);
				return _autoSize;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetAutoSize(_viewPointer, (short)(int)value);
				}
				_autoSize = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Returns or sets the override zoom value for the display image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("The zooming factor for the image to be displayed at.")]
		[Browsable(true)]
		[DefaultValue(typeof(double), "1")]
		public double ZoomFactor
		{
			get
			{
				if (IsAttached)
				{
					_zoomFactor = WorkerImports.PS_GetZoomFactor(_viewPointer);
				}
				GC.KeepAlive(this);
				return _zoomFactor;
			}
			set
			{
				// Native failures go to ErrorHandler, and the cached value is written after that
				// check.
				Result result = Result.Ok;

				if (IsAttached)
				{
					result = WorkerImports.PS_SetZoomFactor(_viewPointer, value);
					if (result != Result.Ok)
					{
						ErrorHandler.HandleError(this, result);
					}
				}
				_zoomFactor = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Allows the image to be zoomed and panned based on <see cref="Drarivan.ImagXpressSdk.ZoomToFitType">ZoomToFit</see> constant chosen to fit the image to its best site.
		/// </summary>
		/// <param name="zoomToFitType">Amount to alter the view.</param>
		/// <seealso cref="Drarivan.ImagXpressSdk.ZoomToFitType">ZoomToFitType Enumeration</seealso>
		public void ZoomToFit(ZoomToFitType zoomToFitType)
		{
			// Attaches first; no result is checked, and the resulting zoom can be read back
			// through ZoomFactor, which queries the native view.
			CheckForWorkspace();
			if (IsAttached)
			{
				WorkerImports.PS_ZoomToFit(_viewPointer, zoomToFitType);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		///  The minimum bounding size of the control.
		/// </summary>
		[Browsable(true)]
		[DefaultValue(typeof(System.Drawing.Size), "1, 1")]
		[Description("The minimum bounding size of the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public System.Drawing.Size Minimum
		{
			get
			{
				// Width and height are read and written with separate native calls; Maximum works
				// the same way.
				if (IsAttached)
				{
					_minimum.Width = WorkerImports.PS_GetMinWidth(_viewPointer);
					_minimum.Height = WorkerImports.PS_GetMinHeight(_viewPointer);
				}
				GC.KeepAlive(this);
				return _minimum;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetMinWidth(_viewPointer, value.Width);
					WorkerImports.PS_SetMinHeight(_viewPointer, value.Height);
				}
				_minimum = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The maximum bounding size of the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(typeof(System.Drawing.Size), "0, 0")]
		[Description("The maximum bounding size of the control.")]
		[Browsable(true)]
		public System.Drawing.Size Maximum
		{
			get
			{
				if (IsAttached)
				{
					_maximum.Width = WorkerImports.PS_GetMaxWidth(_viewPointer);
					_maximum.Height = WorkerImports.PS_GetMaxHeight(_viewPointer);
				}
				GC.KeepAlive(this);
				return _maximum;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetMaxWidth(_viewPointer, value.Width);
					WorkerImports.PS_SetMaxHeight(_viewPointer, value.Height);
				}
				_maximum = value;
				GC.KeepAlive(this);
			}
		}

		///<summary>
		/// The horizontal alignment of the image.
		/// </summary>
		[DefaultValue(DefaultAlignHorizontalValue)]
		[Description("The horizontal alignment of the image.")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public AlignHorizontal AlignHorizontal
		{
			get
			{
				// Alignment enums travel to and from the native view as shorts.
				if (IsAttached)
				{
					_alignHorizontal = (AlignHorizontal)WorkerImports.PS_GetAlignH(_viewPointer);
				}
				GC.KeepAlive(this);
				return _alignHorizontal;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetAlignH(_viewPointer, (short)(int)value);
				}
				_alignHorizontal = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Selects the vertical alignment of the image.  This property is used when the AutoResize property
		/// is set to either <b>ISizeNone</b> or <b>IscaleToFit</b> to determine the placement of the image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[DefaultValue(DefaultAlignVerticalValue)]
		[Description("The vertical alignment of the image.")]
		[Browsable(true)]
		public AlignVertical AlignVertical
		{
			get
			{
				if (IsAttached)
				{
					_alignVertical = (AlignVertical)WorkerImports.PS_GetAlignV(_viewPointer);
				}
				GC.KeepAlive(this);
				return _alignVertical;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetAlignV(_viewPointer, (short)(int)value);
				}
				_alignVertical = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Selects the window border style for the control.
		/// </summary>
		[Description("Selects the window border style for the control.")]
		[DefaultValue(DefaultBorderStyleValue)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public ImageXViewBorderStyle BorderStyle
		{
			get
			{
				// Reads the native border type and derives the style from it, so _borderType is
				// the value that reaches the native view and _borderStyle follows it.
				if (IsAttached)
				{
					_borderType = (BorderType)WorkerImports.PS_GetBorderType(_viewPointer);
				}
				_borderStyle = MapFromBorderType(_borderType);
				GC.KeepAlive(this);
				return _borderStyle;
			}
			set
			{
				// Values outside None through Size3DThick are reported to ErrorHandler; the value
				// is then stored and mapped to a border type by UpdateBorderStyle.
				if (value < ImageXViewBorderStyle.None || value > ImageXViewBorderStyle.Size3DThick)
				{
					System.Globalization.CultureInfo culture = CultureInfo.CurrentUICulture;
					string errMsg = "Invalid BorderStyle: {0}";
					string message = string.Format(culture, errMsg, value);
					System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(message);
					ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, e);
				}
				_borderStyle = value;
				UpdateBorderStyle(true);
				GC.KeepAlive(this);
			}
		}

		private BorderType MapFromBorderStyle(ImageXViewBorderStyle borderStyle)
		{
			// Maps each style to its native border type, for example FixedSingle to Flat and
			// Size3DThick to InsetThickResizer; anything else becomes None. MapFromBorderType
			// reverses this for the seven named values.
			BorderType borderType = BorderType.None;
			switch (borderStyle)
			{
				case ImageXViewBorderStyle.None:
					borderType = BorderType.None;
					break;
				case ImageXViewBorderStyle.FixedSingle:
					borderType = BorderType.Flat;
					break;
				case ImageXViewBorderStyle.Fixed3D:
					borderType = BorderType.Inset;
					break;
				case ImageXViewBorderStyle.Fixed3DRaised:
					borderType = BorderType.Raised;
					break;
				case ImageXViewBorderStyle.Size3D:
					borderType = BorderType.InsetResizer;
					break;
				case ImageXViewBorderStyle.Size3DRaised:
					borderType = BorderType.RaisedResizer;
					break;
				case ImageXViewBorderStyle.Size3DThick:
					borderType = BorderType.InsetThickResizer;
					break;
				default:
					borderType = BorderType.None;
					break;
			}
			return borderType;
		}

		private ImageXViewBorderStyle MapFromBorderType(BorderType borderType)
		{
			// Reverse of MapFromBorderStyle; unmatched border types map to None.
			ImageXViewBorderStyle borderStyle = ImageXViewBorderStyle.None;
			switch (borderType)
			{
				case BorderType.None:
					borderStyle = ImageXViewBorderStyle.None;
					break;
				case BorderType.Inset:
					borderStyle = ImageXViewBorderStyle.Fixed3D;
					break;
				case BorderType.Raised:
					borderStyle = ImageXViewBorderStyle.Fixed3DRaised;
					break;
				case BorderType.Flat:
					borderStyle = ImageXViewBorderStyle.FixedSingle;
					break;
				case BorderType.RaisedResizer:
					borderStyle = ImageXViewBorderStyle.Size3DRaised;
					break;
				case BorderType.InsetResizer:
					borderStyle = ImageXViewBorderStyle.Size3D;
					break;
				case BorderType.InsetThickResizer:
					borderStyle = ImageXViewBorderStyle.Size3DThick;
					break;
				default:
					borderStyle = ImageXViewBorderStyle.None;
					break;
			}
			return borderStyle;
		}

		private void UpdateBorderStyle(bool bFromSetBorderStyle)
		{
			// The flag says which side was just set: true derives the border type from the style,
			// false derives the style from the type. The border type is then sent to the native
			// view.
			if (bFromSetBorderStyle)
			{
				_borderType = MapFromBorderStyle(_borderStyle);
			}
			else
			{
				_borderStyle = MapFromBorderType(_borderType);
			}
			if (IsAttached)
			{
				WorkerImports.PS_SetBorderType(_viewPointer, (short)(int)_borderType);
			}
			GC.KeepAlive(this);
		}
		/// <summary>
		/// Selects the window border type for the control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[DefaultValue(BorderType.Inset)]
		[Description("Selects the window border type for the control.")]
		[Obsolete]
		public BorderType BorderType
		{
			get
			{
				if (IsAttached)
				{
					_borderType = (BorderType)WorkerImports.PS_GetBorderType(_viewPointer);
				}
				// Also refreshes the derived _borderStyle so both caches agree.
				_borderStyle = MapFromBorderType(_borderType);
				GC.KeepAlive(this);
				return _borderType;
			}
			set
			{
				// An unchanged value skips validation and the native call entirely.
				if (_borderType != value)
				{
					if (value < BorderType.None || value > BorderType.InsetThickResizer)
					{
						System.Globalization.CultureInfo culture = CultureInfo.CurrentUICulture;
						string errMsg = "Invalid BorderType: {0}";
						string message = string.Format(culture, errMsg, value);
						System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(message);
						ErrorHandler.HandleError(this, Result.ErrorInvalidPropertyValue, message, e);
					}
					_borderType = value;
					UpdateBorderStyle(false);
				}
				GC.KeepAlive(this);
			}
		}

		public void ShowImageInfo()
		{
			// Needs both an attached view and an image; the image id tells the native side which
			// image to use.
			CheckForWorkspace();
			if (IsAttached && (_image != null))
			{
				WorkerImports.PS_ShowImageInfo(_viewPointer, _image._imageId);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		///  Selects the clipping rectangle for the image.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Browsable(true)]
		[DefaultValue(typeof(System.Drawing.Rectangle), "0, 0, 0, 0")]
		[Description("Selects the clipping rectangle for the image.")]
		public System.Drawing.Rectangle ClipRectangle
		{
			get
			{
				if (IsAttached)
				{
					// The native crop rectangle is written straight into the cached field through
					// out.
					WorkerImports.PS_GetViewCropRectangle(_viewPointer, out _clipRectangle);
				}
				GC.KeepAlive(this);
				return _clipRectangle;
			}
			set
			{
				// The field is assigned first because it is passed by ref to the native call.
				_clipRectangle = value;
				if (IsAttached)
				{
					WorkerImports.PS_SetViewCropRectangle(_viewPointer, ref _clipRectangle);
				}
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Returns or sets a value indicating the maximum color depth used to render an image. Default value is DisplayMode.TrueColor.
		/// </summary>
		[Description("Returns or sets a value indicating the maximum color depth used to render an image.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(DefaultDisplayModeValue)]
		public DisplayMode DisplayMode
		{
			get
			{
				if (IsAttached)
				{
					_displayMode = (DisplayMode)WorkerImports.PS_GetDisplayMode(_viewPointer);
				}
				GC.KeepAlive(this);
				return _displayMode;
			}
			set
			{
				// The display mode goes to the native view as a short.
				if (IsAttached)
				{
					WorkerImports.PS_SetDisplayMode(_viewPointer, (short)(int)value);
				}
				_displayMode = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Specifies the High Grayscale transformation method.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("The high grayscale transformation method.")]
		[DefaultValue(DefaultGrayModeValue)]
		[Browsable(false)]
		public GrayMode GrayMode
		{
			get
			{
				if (IsAttached)
				{
					_grayMode = WorkerImports.PS_GetViewGrayMode(_viewPointer);
				}
				GC.KeepAlive(this);
				return _grayMode;
			}
			set
			{
				// Unlike most setters, this one checks the native error state with CheckError
				// right after the call.
				if (IsAttached)
				{
					WorkerImports.PS_SetViewGrayMode(_viewPointer, value);
					CheckError();
				}
				_grayMode = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// <para>Gives the Developer access to the medical image viewing properties.</para>
		/// </summary>
		/// <remarks>
		/// <para>This is only used when the ImageX object is capable and detects a medical image being loaded.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Medical Medical
		{
			get
			{
				// Created in Initialize with the view handle; null until then.
				return _medical;
			}
			set
			{
				// The assigned object is flushed to the current view handle, so CheckForWorkspace
				// runs first to make sure one exists.
				CheckForWorkspace();
				_medical = value;
				_medical.Flush(_viewPointer);
			}
		}

		/// <summary>
		///  The color under the cursor in RGB format.
		/// </summary>
		[Browsable(false)]
		public Color PixelColor
		{
			get
			{
				// The native value is an OLE color converted with ColorTranslator.FromOle; while
				// unattached the last read value, initially Black, is returned.
				if (IsAttached)
				{
					int oleColorHook = WorkerImports.PS_GetPixelColor(_viewPointer);
					_pixelColor = System.Drawing.ColorTranslator.FromOle(oleColorHook);
				}
				GC.KeepAlive(this);
				return _pixelColor;
			}
		}

		/// <summary>
		/// The current position of the cursor on the view.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Point CursorPosition
		{
			get
			{
				// Refreshed on every read while attached; otherwise the last read point is
				// returned. ImageCursorPosition follows the same pattern with PS_GetDIBCursorPos.
				if (IsAttached)
				{
					int x = 0;
					int y = 0;
					WorkerImports.PS_GetCursorPos(_viewPointer, out x, out y);
					_cursorPosition.X = x;
					_cursorPosition.Y = y;
				}
				GC.KeepAlive(this);
				return _cursorPosition;
			}
		}

		/// <summary>
		/// The current position of the cursor on the image
		/// </summary>
		[Browsable(false)]
		public System.Drawing.Point ImageCursorPosition
		{
			get
			{
				if (IsAttached)
				{
					int x = 0;
					int y = 0;
					WorkerImports.PS_GetDIBCursorPos(_viewPointer, out x, out y);
					_imageCursorPosition.X = x;
					_imageCursorPosition.Y = y;
				}
				GC.KeepAlive(this);
				return _imageCursorPosition;
			}
		}

		/// <summary>
		/// Translates the location that was input to the alternate location being requested.
		/// Mainly used to find out what is the relationship of one image coordinate to the view or for one view
		/// coordinate to the image.
		/// </summary>
		/// <param name="point">Point that needs to be translated</param>
		/// <param name="translationType">Translation enumeration that includes information about what direction the conversion is for.</param>
		/// <remarks>
		/// <para>This method is mainly used inside of the Paint event handler for determining where the coordinate is in relation to the view or the image.</para>
		/// </remarks>
		public PointF Translate(PointF point, TranslateType translationType)
		{
			// Each axis is converted independently by its own native call, with translationType
			// giving the direction; an unattached control returns (0, 0).
			PointF result = new PointF(0.0f, 0.0f);

			CheckForWorkspace();
			if (IsAttached)
			{
				result.X = (float)WorkerImports.PS_TranslateX(_viewPointer, point.X, translationType);
				result.Y = (float)WorkerImports.PS_TranslateY(_viewPointer, point.Y, translationType);
			}
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Specifies the palette type (i.e., standard or optimized) used to optimize the color mapping
		/// when an image is being rendered at 256 colors.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public PaletteType PaletteType
		{
			get
			{
				// The native palette type is cached on read; replayed by InitialUpdateProperties
				// when not Optimized.
				if (IsAttached)
				{
					_paletteType = WorkerImports.PS_GetPalette(_viewPointer);
				}
				GC.KeepAlive(this);
				return _paletteType;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetPalette(_viewPointer, value);
				}
				_paletteType = value;
				GC.KeepAlive(this);
			}
		}

		public Color GetPaletteColor(int Index)
		{
			// Index is truncated to short and the native Win32 color is converted with
			// ColorTranslator.FromWin32; White is returned while unattached.
			Color colorResult = Color.White;
			int win32Color = 0;

			CheckForWorkspace();
			if (IsAttached)
			{
				win32Color = WorkerImports.PS_GetPRGBColors(_viewPointer, (short)Index);
				colorResult = System.Drawing.ColorTranslator.FromWin32(win32Color);
			}
			GC.KeepAlive(this);
			return colorResult;
		}

		public void SetPaletteColor(int Index, Color color)
		{
			// The color is converted with ColorTranslator.ToWin32 and the index truncated to
			// short, matching GetPaletteColor.
			int win32Color = 0;

			CheckForWorkspace();
			if (IsAttached)
			{

				win32Color = System.Drawing.ColorTranslator.ToWin32(color);

				WorkerImports.PS_SetPRGBColors(_viewPointer, (short)Index, win32Color);
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Specifies the filename that contains the palette for the control.
		/// </summary>
		[DefaultValue("")]
		[Browsable(false)]
		[Description("Specifies the filename that contains the palette for the control.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string PaletteFilename
		{
			get
			{
				// The native side returns a pointer to a UTF-16 string, copied into the cache with
				// PtrToStringUni.
				IntPtr paletteFilenamePtr = System.IntPtr.Zero;

				if (IsAttached)
				{
					paletteFilenamePtr = WorkerImports.PS_GetPFileName(_viewPointer);
					_paletteFilename = System.Runtime.InteropServices.Marshal.PtrToStringUni(paletteFilenamePtr);
				}
				GC.KeepAlive(this);
				return _paletteFilename;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetPFileName(_viewPointer, value);
				}
				_paletteFilename = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// Gets the rubberband of the view.
		/// </summary>
		[Browsable(false)]
		public Rubberband Rubberband
		{
			get
			{
				// Each read refreshes the rubberband's bit depth from the current image before
				// returning it.
				if (_image != null)
				{
					_rubberband.ImageBpp = _image.BitsPerPixel;
				}
				return _rubberband;
			}
		}

		/// <summary>
		/// Created in Initialize with the view handle; null before attachment, as are Toolbar and
		/// Touch.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Sprite Sprite
		{
			get
			{
				return _sprite;
			}
		}

		[Browsable(false)]
		public Toolbar Toolbar
		{
			get
			{
				return _toolbar;
			}
		}

		/// <summary>
		/// WndProc and the press-and-tap dispatch read Touch.ImageContextMenuEnabled from this
		/// object.
		/// </summary>
		[Browsable(false)] 
		public Touch Touch
		{
			get 
			{
				return _touch;
			}
		}

		/// <summary>
		/// Retrieves the currently active tool.
		/// </summary>
		[Browsable(false)]
		[Description("Retrieves the currently active tool.")]
		public Tool ToolActive
		{
			get
			{
				// Unlike most getters, this one attaches the control first via CheckForWorkspace.
				CheckForWorkspace();
				if (IsAttached)
				{
					_activeTool = WorkerImports.PS_GetToolActive(_viewPointer);
				}
				GC.KeepAlive(this);
				return _activeTool;
			}
		}

		#region MouseWheel : Protected Implements : Process

		private Tool TranslateMouseWheelActionToTool(MouseWheelAction action)
		{
			// Maps a wheel action to its wheel tool id. An unknown action is reported through
			// ErrorHandler with ErrorInvalidOption, and the returned tool then stays Tool.None.
			Tool tool = Tool.None;
			switch (action)
			{
				case MouseWheelAction.None:
					tool = Tool.None;
					break;
				case MouseWheelAction.VerticalScroll:
					tool = (Tool)(TOOL_MouseWheelVertScroll);
					break;
				case MouseWheelAction.HorizontalScroll:
					tool = (Tool)(TOOL_MouseWheelHorizScroll);
					break;
				case MouseWheelAction.Zoom:
					tool = (Tool)(TOOL_MouseWheelZoom);
					break;
				default:
					{
						string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "MouseWheelAction is out of range.");
						System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(string.Format(System.Globalization.CultureInfo.CurrentUICulture, "MouseWheelAction"), action, message);
						ErrorHandler.HandleError(this, Result.ErrorInvalidOption, message, e);
					}
					break;
			}
			return tool;
		}

		private MouseWheelAction TranslateToolToMouseWheelAction(Tool tool)
		{
			// Reverse mapping; any tool that is not a wheel tool reads as None without an error.
			MouseWheelAction action = MouseWheelAction.None;
			switch (tool)
			{
				case Tool.None:
					action = MouseWheelAction.None;
					break;
				case (Tool)(TOOL_MouseWheelVertScroll):
					action = MouseWheelAction.VerticalScroll;
					break;
				case (Tool)(TOOL_MouseWheelHorizScroll):
					action = MouseWheelAction.HorizontalScroll;
					break;
				case (Tool)(TOOL_MouseWheelZoom):
					action = MouseWheelAction.Zoom;
					break;
				default:
					action = MouseWheelAction.None;
					break;
			}
			return action;
		}

		#endregion

		public MouseWheelAction MouseWheelGet(Keys key)
		{
			// Looks up the tool bound to the wheel pseudo-button for the given modifier keys.
			// Example: Keys.Control becomes mask 2, and if tool 103 is bound there, Zoom is
			// returned; None is returned while unattached.
			Int16 shiftKeyTranslated = 0;
			Tool tool = Tool.None;
			MouseWheelAction toolTranslated = MouseWheelAction.None;

			shiftKeyTranslated = TranslateShiftKey(key);

			CheckForWorkspace();
			if (IsAttached)
			{
				tool = WorkerImports.PS_GetTool(_viewPointer, MouseWheelButton, shiftKeyTranslated);
				toolTranslated = TranslateToolToMouseWheelAction(tool);
			}
			GC.KeepAlive(this);
			return toolTranslated;
		}

		public void MouseWheelSet(MouseWheelAction action, Keys key)
		{
			Int16 shiftKeyTranslated = 0;
			// The action and keys are translated, and bad values reported, before
			// CheckForWorkspace runs. The native error is read back directly, without the sign
			// handling in CheckError.
			Tool toolTranslation = TranslateMouseWheelActionToTool(action);

			shiftKeyTranslated = TranslateShiftKey(key);

			CheckForWorkspace();
			if (IsAttached)
			{
				WorkerImports.PS_SetTool(_viewPointer, toolTranslation, MouseWheelButton, shiftKeyTranslated);
				Result result = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
				if (result != Result.Ok)
				{
					ErrorHandler.HandleError(this, result);
				}
			}
			GC.KeepAlive(this);
		}

		public int MouseWheelGetAttribute(MouseWheelAttribute attribute)
		{
			// Each attribute selects both the wheel tool and the attribute with the same number;
			// ZoomPercent, for example, becomes tool 103 with attribute 103. Returns 0 while
			// unattached.
			int value = 0;

			CheckForWorkspace();
			if (IsAttached)
			{

				Tool tool = GetToolFromMouseWheelAttribute(attribute);

				ToolAttribute toolAttribute = GetToolAttributeFromMouseWheelAttribute(attribute);

				value = WorkerImports.PS_GetToolAttribute(_viewPointer, tool, toolAttribute);
				Result workerError = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
				if (workerError != Result.Ok)
				{
					ErrorHandler.HandleError(this, workerError);
				}
			}
			GC.KeepAlive(this);
			return value;
		}

		public void MouseWheelSetAttribute(MouseWheelAttribute attribute, int newValue)
		{
			// Same tool and attribute selection as MouseWheelGetAttribute, followed by a direct
			// read of the native error.
			CheckForWorkspace();
			if (IsAttached)
			{
				Tool tool = GetToolFromMouseWheelAttribute(attribute);
				ToolAttribute toolAttribute = GetToolAttributeFromMouseWheelAttribute(attribute);
				WorkerImports.PS_SetToolAttribute(_viewPointer, tool, toolAttribute, newValue);
				Result workerError = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
				if (workerError != Result.Ok)
				{

					ErrorHandler.HandleError(this, workerError);

				}
			}
			GC.KeepAlive(this);
		}

		private Tool GetToolFromMouseWheelAttribute(MouseWheelAttribute attribute)
		{
			// Unknown attributes go to ErrorHandler and leave Tool.None.
			Tool tool = Tool.None;
			switch (attribute)
			{
				case MouseWheelAttribute.VerticalScroll:
					tool = (Tool)TOOL_MouseWheelVertScroll;
					break;
				case MouseWheelAttribute.HorizontalScroll:
					tool = (Tool)TOOL_MouseWheelHorizScroll;
					break;
				case MouseWheelAttribute.ZoomPercent:
					tool = (Tool)TOOL_MouseWheelZoom;
					break;
				default:
					{
						string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "MouseWheelAttribute is out of range.");
						System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(string.Format(System.Globalization.CultureInfo.CurrentUICulture, "MouseWheelAttribute"), attribute, message);
						ErrorHandler.HandleError(this, Result.ErrorInvalidOption, message, e);
					}
					break;
			}
			return tool;
		}

		private ToolAttribute GetToolAttributeFromMouseWheelAttribute(MouseWheelAttribute attribute)
		{
			// Starts from ZoomInFactor, which is what an unknown attribute is left with after the
			// error report.
			ToolAttribute toolAttribute = ToolAttribute.ZoomInFactor;
			switch (attribute)
			{
				case MouseWheelAttribute.VerticalScroll:
					toolAttribute = (ToolAttribute)TOOLATTR_MouseWheelVertScroll;
					break;
				case MouseWheelAttribute.HorizontalScroll:
					toolAttribute = (ToolAttribute)TOOLATTR_MouseWheelHorizScroll;
					break;
				case MouseWheelAttribute.ZoomPercent:
					toolAttribute = (ToolAttribute)TOOLATTR_MouseWheelZoom;
					break;
				default:
					{
						string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "MouseWheelAttribute is out of range.");
						System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(string.Format(System.Globalization.CultureInfo.CurrentUICulture, "MouseWheelAttribute"), attribute, message);
						ErrorHandler.HandleError(this, Result.ErrorInvalidOption, message, e);
					}
					break;
			}
			return toolAttribute;
		}

		public Tool ToolGet(MouseButtons mouseButton, Keys key)
		{
			// Returns the tool bound to a mouse button plus modifier combination, or Tool.None
			// while unattached.
			Int16 mouseButtonTranslated = 0;
			Int16 shiftKeyTranslated = 0;
			Tool tool = Tool.None;

			mouseButtonTranslated = TranslateMouseButton(mouseButton);

			shiftKeyTranslated = TranslateShiftKey(key);

			CheckForWorkspace();
			if (IsAttached)
			{
				tool = WorkerImports.PS_GetTool(_viewPointer, mouseButtonTranslated, shiftKeyTranslated);
			}
			GC.KeepAlive(this);
			return tool;
		}

		public void ToolSet(Tool tool, MouseButtons mouseButton, Keys key)
		{
			// Button and keys are translated before attaching; a native failure is read back with
			// PS_GetIXError and reported.
			Int16 mouseButtonTranslated = 0;
			Int16 shiftKeyTranslated = 0;

			mouseButtonTranslated = TranslateMouseButton(mouseButton);

			shiftKeyTranslated = TranslateShiftKey(key);

			CheckForWorkspace();
			if (IsAttached)
			{
				WorkerImports.PS_SetTool(_viewPointer, tool, mouseButtonTranslated, shiftKeyTranslated);
				Result workerError = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
				if (workerError != Result.Ok)
				{
					ErrorHandler.HandleError(this, workerError);
				}
			}
			GC.KeepAlive(this);
		}

		private Int16 TranslateMouseButton(MouseButtons mouseButton)
		{
			// Converts a single MouseButtons value to the native button code: None 0, Left 1,
			// Right 2, Middle 4. XButton1, XButton2 or combined flags are reported as
			// ErrorInvalidOption and leave 0. The wheel uses MouseWheelButton, 8, instead.
			Int16 mouseButtonTranslated = 0;
			switch (mouseButton)
			{
				case MouseButtons.None:
					mouseButtonTranslated = 0;
					break;
				case MouseButtons.Left:
					mouseButtonTranslated = 1;
					break;
				case MouseButtons.Right:
					mouseButtonTranslated = 2;
					break;
				case MouseButtons.Middle:
					mouseButtonTranslated = 4;
					break;
				default:
					{
						string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "MouseButtons.None, MouseButtons.Left, MouseButtons.Middle, MouseButtons.Right are only supported.");
						System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(string.Format(System.Globalization.CultureInfo.CurrentUICulture, "mouseButton"), mouseButton, message);
						ErrorHandler.HandleError(this, Result.ErrorInvalidOption, message, e);
					}
					break;
			}
			return mouseButtonTranslated;
		}

		private Int16 TranslateShiftKey(Keys key)
		{
			// Builds the native modifier mask: 1 for Shift, 2 for Control, 4 for Alt. Example:
			// Keys.Shift with Keys.Alt gives 5. A few low key codes listed in validKeys are also
			// accepted and set bits through the tests below.
			ushort shiftKeyTranslatedU16 = 0;
			Int16 shiftKeyTranslated = 0;
			Keys validKeys = Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift | Keys.Control | Keys.Alt;

			// Example: Keys.A, 0x41, carries the 0x40 bit outside validKeys and is reported as
			// ErrorInvalidOption.
			if ((key & ~validKeys) != 0)
			{
				string message = string.Format(System.Globalization.CultureInfo.CurrentUICulture, "Shift, Alt and Control keys only allowable");
				System.ArgumentOutOfRangeException e = new System.ArgumentOutOfRangeException(string.Format(System.Globalization.CultureInfo.CurrentUICulture, "key"), key, message);
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, message, e);
			}

			// Keys.ShiftKey, 16, appears in both this test and the next, so it alone gives mask 3.
			if ((key & (Keys.LButton | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Shift)) != 0)
			{
				shiftKeyTranslatedU16 |= 1;
			}
			if ((key & (Keys.LButton | Keys.RButton | Keys.ShiftKey | Keys.Space | Keys.F17 | Keys.Control)) != 0)
			{
				shiftKeyTranslatedU16 |= 2;
			}
			if ((key & Keys.Alt) != 0)
			{
				shiftKeyTranslatedU16 |= 4;
			}
			shiftKeyTranslated = (Int16)shiftKeyTranslatedU16;
			return shiftKeyTranslated;
		}

		public int ToolGetAttribute(Tool tool, ToolAttribute attribute)
		{
			// Returns 0 while unattached; native failures are read back with PS_GetIXError and
			// reported.
			int value = 0;

			CheckForWorkspace();
			if (IsAttached)
			{
				value = WorkerImports.PS_GetToolAttribute(_viewPointer, tool, attribute);
				Result workerError = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
				if (workerError != Result.Ok)
				{
					ErrorHandler.HandleError(this, workerError);
				}
			}
			GC.KeepAlive(this);
			return value;
		}

		public void ToolSetAttribute(Tool tool, ToolAttribute attribute, int newValue)
		{
			// Native failures after setting the attribute are reported through ErrorHandler.
			CheckForWorkspace();
			if (IsAttached)
			{
				WorkerImports.PS_SetToolAttribute(_viewPointer, tool, attribute, newValue);
				Result workerError = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
				if (workerError != Result.Ok)
				{
					ErrorHandler.HandleError(this, workerError);
				}
			}
			GC.KeepAlive(this);
		}

		public bool ToolIsAttributeSupported(Tool tool, ToolAttribute attribute)
		{
			// False while unattached; a native failure during the query is reported.
			bool support = false;

			CheckForWorkspace();
			if (IsAttached)
			{
				support = WorkerImports.PS_ToolIsAttributeSupported(_viewPointer, tool, attribute);
				Result workerError = (Result)WorkerImports.PS_GetIXError(_viewPointer, false);
				if (workerError != Result.Ok)
				{
					ErrorHandler.HandleError(this, workerError);
				}
			}
			GC.KeepAlive(this);
			return support;
		}

		/// <summary>
		/// This property supplies the monitor’s profile filename.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[Description("This property supplies the monitor’s profile filename.")]
		[DefaultValue("")]
		public string MonitorProfileName
		{
			get
			{
				// The native side hands back a UTF-16 string pointer through out, copied with
				// PtrToStringUni into the cache.
				IntPtr monitorProfileNamePtr = System.IntPtr.Zero;
				string monitorProfileName = string.Empty;
				if (IsAttached)
				{
					WorkerImports.PS_GetMonitorProfileName(_viewPointer, out monitorProfileNamePtr);
					monitorProfileName = System.Runtime.InteropServices.Marshal.PtrToStringUni(monitorProfileNamePtr);
					_monitorProfileName = monitorProfileName;
				}
				GC.KeepAlive(this);
				return _monitorProfileName;
			}
			set
			{
				// The ICM setters below each call CheckError after the native call, so a rejected
				// setting is reported before the cached value is updated.
				if (IsAttached)
				{
					WorkerImports.PS_SetMonitorProfileName(_viewPointer, value);
					CheckError();
				}
				_monitorProfileName = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This property supplies the target profile’s filename.
		/// </summary>
		[Description("This property supplies the target profile’s filename.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string TargetProfileName
		{
			get
			{
				// Same string retrieval as MonitorProfileName, for the target profile.
				IntPtr targetProfileNamePtr = System.IntPtr.Zero;
				string targetProfileName = string.Empty;
				if (IsAttached)
				{
					WorkerImports.PS_GetTargetProfileName(_viewPointer, out targetProfileNamePtr);
					targetProfileName = System.Runtime.InteropServices.Marshal.PtrToStringUni(targetProfileNamePtr);
					_targetProfileName = targetProfileName;
				}
				GC.KeepAlive(this);
				return _targetProfileName;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetTargetProfileName(_viewPointer, value);
					CheckError();
				}
				_targetProfileName = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This property supplies the printer’s profile filename.
		/// </summary>
		[Description("This property supplies the printer’s profile filename.")]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue("")]
		public string PrinterProfileName
		{
			get
			{
				// Same string retrieval as MonitorProfileName, for the printer profile.
				IntPtr printerProfileNamePtr = System.IntPtr.Zero;
				string printerProfileName = string.Empty;
				if (IsAttached)
				{
					WorkerImports.PS_GetPrinterProfileName(_viewPointer, out printerProfileNamePtr);
					printerProfileName = System.Runtime.InteropServices.Marshal.PtrToStringUni(printerProfileNamePtr);
					_printerProfileName = printerProfileName;
				}
				GC.KeepAlive(this);
				return _printerProfileName;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetPrinterProfileName(_viewPointer, value);
					CheckError();
				}
				_printerProfileName = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This is the property that enables/disables color management.
		/// </summary>
		[DefaultValue(DefaultIcmEnabledValue)]
		[Browsable(false)]
		[Description("This is the property that enables/disables color management.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IcmEnabled
		{
			get
			{
				// Cached on read; replayed by InitialUpdateProperties when true.
				if (IsAttached)
				{
					_icmEnabled = WorkerImports.PS_GetICMEnabled(_viewPointer);
				}
				GC.KeepAlive(this);
				return _icmEnabled;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetICMEnabled(_viewPointer, value);
					CheckError();
				}
				_icmEnabled = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This property enables/disables ICM target proofing.
		/// </summary>
		[DefaultValue(DefaultIcmProofingEnabledValue)]
		[Browsable(false)]
		[Description("This property enables/disables ICM target proofing.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IcmProofingEnabled
		{
			get
			{
				if (IsAttached)
				{
					_icmProofingEnabled = WorkerImports.PS_GetICMProofingEnabled(_viewPointer);
				}
				GC.KeepAlive(this);
				return _icmProofingEnabled;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetICMProofingEnabled(_viewPointer, value);
					CheckError();
				}
				_icmProofingEnabled = value;
				GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// This property specifies how the color profiles should be applied.
		/// </summary>
		[Browsable(false)]
		[Description("This property specifies how the color profiles should be applied.")]
		[DefaultValue(DefaultColorRenderIntentValue)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RenderIntent ColorRenderIntent
		{
			get
			{
				// Cached on read; replayed by InitialUpdateProperties when not
				// RenderIntent.Images.
				if (IsAttached)
				{
					_colorRenderIntent = WorkerImports.PS_GetRenderIntent(_viewPointer);
				}
				GC.KeepAlive(this);
				return _colorRenderIntent;
			}
			set
			{
				if (IsAttached)
				{
					WorkerImports.PS_SetRenderIntent(_viewPointer, value);
					CheckError();
				}
				_colorRenderIntent = value;
				GC.KeepAlive(this);
			}
		}

		#endregion Methods : public


		private int ToPixelX(Graphics g, float x)
		{
			// Converts a length in the Graphics page unit to device pixels along X using DpiX and
			// PageScale, truncating the result. Example: Inch with DpiX 600 and PageScale 1 turns
			// 2.5 into 1500, and Millimeter at 300 dpi turns 25.4 into 300. Point divides by 72,
			// Document by 300 and Display by 75; other units keep scale 1.
			float scale = 1.0f;
			switch (g.PageUnit)
			{
				case GraphicsUnit.World:
				case GraphicsUnit.Pixel:
					scale = g.PageScale;
					break;
				case GraphicsUnit.Document:
					scale = g.PageScale * g.DpiX / 300.0f;
					break;
				case GraphicsUnit.Display:
					scale = g.PageScale * g.DpiX / 75.0f;
					break;
				case GraphicsUnit.Inch:
					scale = g.PageScale * g.DpiX;
					break;
				case GraphicsUnit.Millimeter:
					scale = g.PageScale * g.DpiX / 25.4f;
					break;
				case GraphicsUnit.Point:
					scale = g.PageScale * g.DpiX / 72.0f;
					break;
			}

			float pixels = x * scale;
			return (int)pixels;
		}

		private int ToPixelY(Graphics g, float y)
		{
			// Y counterpart of ToPixelX, using DpiY.
			float scale = 1.0f;
			switch (g.PageUnit)
			{
				case GraphicsUnit.World:
				case GraphicsUnit.Pixel:
					scale = g.PageScale;
					break;
				case GraphicsUnit.Document:
					scale = g.PageScale * g.DpiY / 300.0f;
					break;
				case GraphicsUnit.Display:
					scale = g.PageScale * g.DpiY / 75.0f;
					break;
				case GraphicsUnit.Inch:
					scale = g.PageScale * g.DpiY;
					break;
				case GraphicsUnit.Millimeter:
					scale = g.PageScale * g.DpiY / 25.4f;
					break;
				case GraphicsUnit.Point:
					scale = g.PageScale * g.DpiY / 72.0f;
					break;
			}
			float pixels = y * scale;
			return (int)pixels;
		}

		/// <summary>
		/// Sets the cursor for the specific tool cursor used by the toolbar.
		/// </summary>
		/// <param name="cursorType">Tool cursor type to set.</param>
		/// <param name="cursor">Cursor to set.</param>
		public void SetToolCursor(ToolCursor cursorType, Cursor cursor)
		{
			// Attaches first, then validates the cursor type against 0 through ToolPanDefault. A
			// null cursor sends a zero handle, which ResetToolCursor relies on; otherwise
			// Cursor.CopyHandle gives the native view a copy of the cursor handle.
			CheckForWorkspace();

			if (cursorType >= 0 && cursorType <= ToolCursor.ToolPanDefault)
			{
				if (IsAttached)
				{
					MousePointer mousePointer = MapToolCursorToMousePointer(cursorType);
					IntPtr cursorHandle = System.IntPtr.Zero;
					if (cursor != (Cursor)null)
					{
						cursorHandle = cursor.CopyHandle();
					}

					WorkerImports.PS_SetCustomMousePointer(ViewPointer, mousePointer, cursorHandle);
				}
			}
			else
			{
				// Out-of-range cursor types go to ErrorHandler with ErrorInvalidOption and nothing
				// is sent.
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, "ToolCursor out of bounds");
			}
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Resets the cursor for the specific tool cursor used by the toolbar.
		/// </summary>
		/// <param name="cursorType">Tool cursor type to reset.</param>
		public void ResetToolCursor(ToolCursor cursorType)
		{
			SetToolCursor(cursorType, null);
		}

		/// <summary>
		/// Identifies if the cursor specified uses the default cursor or not.
		/// </summary>
		/// <param name="cursorType">Tool cursor type to be checked.</param>
		/// <returns>Returns true if the cursor type uses the default, otherwise false.</returns>
		public bool IsToolCursorBuiltin(ToolCursor cursorType)
		{
			// Starts true, so an unattached control reports every cursor as built-in; out-of-range
			// types go to ErrorHandler.
			bool isBuiltin = true;

			CheckForWorkspace();

			if (cursorType >= 0 && cursorType <= ToolCursor.ToolPanDefault)
			{
				if (IsAttached)
				{
					MousePointer mousePointer = MapToolCursorToMousePointer(cursorType);
					isBuiltin = WorkerImports.PS_IsMousePointerBuiltin(ViewPointer, mousePointer);
				}
			}
			else
			{
				ErrorHandler.HandleError(this, Result.ErrorInvalidOption, "ToolCursor out of bounds");
			}
			GC.KeepAlive(this);
			return isBuiltin;
		}

		internal MousePointer MapToolCursorToMousePointer(ToolCursor cursorType)
		{
			// Maps each toolbar cursor type to its native pointer id; anything unmatched stays
			// MP_ToolZoomIn.
			MousePointer mousePointer = MousePointer.MP_ToolZoomIn;
			switch (cursorType)
			{
				case ToolCursor.ToolZoomIn:
					mousePointer = MousePointer.MP_ToolZoomIn;
					break;
				case ToolCursor.ToolZoomOut:
					mousePointer = MousePointer.MP_ToolZoomOut;
					break;
				case ToolCursor.ToolZoomRect:
					mousePointer = MousePointer.MP_ToolZoomRect;
					break;
				case ToolCursor.ToolHandOpen:
					mousePointer = MousePointer.MP_ToolHandOpen;
					break;
				case ToolCursor.ToolHandClose:
					mousePointer = MousePointer.MP_ToolHandClose;
					break;
				case ToolCursor.ToolMagnifier:
					mousePointer = MousePointer.MP_ToolMagnifier;
					break;
				case ToolCursor.ToolSelect:
					mousePointer = MousePointer.MP_ToolSelect;
					break;

				case ToolCursor.ToolPanNorth:
					mousePointer = MousePointer.MP_ToolPanN;
					break;
				case ToolCursor.ToolPanNorthwest:
					mousePointer = MousePointer.MP_ToolPanNW;
					break;
				case ToolCursor.ToolPanNortheast:
					mousePointer = MousePointer.MP_ToolPanNE;
					break;
				case ToolCursor.ToolPanSouth:
					mousePointer = MousePointer.MP_ToolPanS;
					break;
				case ToolCursor.ToolPanSoutheast:
					mousePointer = MousePointer.MP_ToolPanSE;
					break;
				case ToolCursor.ToolPanSouthwest:
					mousePointer = MousePointer.MP_ToolPanSW;
					break;
				case ToolCursor.ToolPanEast:
					mousePointer = MousePointer.MP_ToolPanE;
					break;
				case ToolCursor.ToolPanWest:
					mousePointer = MousePointer.MP_ToolPanW;
					break;
				case ToolCursor.ToolPanDefault:
					mousePointer = MousePointer.MP_ToolPanX;
					break;
			}
			return mousePointer;
		}
		#endregion

		#region dotNet_only : Static_Methods
		/// <summary>
		/// Static lock shared by every ImageXView; Initialize and Dispose take it, so native view
		/// creation and destruction never overlap across instances.
		/// </summary>
		private static Object dllProtector = new object();
		#endregion
	}
}
