/*
 * Builds a right-click menu for ImageXView with fixed zoom percentages, fit modes, antialias and
 * smoothing toggles and an image info command. The items are created once in the constructor and
 * kept in fields. No view is stored: every Popup and Click handler reads the view afresh from
 * SourceControl and writes straight to its properties. The top-level Popup copies the view's
 * antialias, smoothing and image state into the items, and the Zoom submenu's Popup decides which
 * single zoom or fit item carries the check. Clicks funnel into Zoom or AutoSize, and Dispose
 * unhooks and disposes every item once, under a lock.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Drarivan.ImagXpressSdk
{
	/// <summary>
	/// A default ContextMenu provided for the ImageXView control.
	/// </summary>
	/// <example>The ImageXView uses the *DefaultContextMenu* by default so you do not 
	/// need to do anything for it to display if you are using the 
	/// C# *ImagXpressSdk.*NET demo sample
	/// 
	/// If, however, you want to change a state of a menu item just modify the
	/// ImagXpressDefaultContextMenu in your code.
	/// </example>
	/// <remarks>
	///		<para>
	///		When the context menu is popping up, it takes the *SourceControl* from the *ContextMenu*
	///		and downloads the current state of that *ImageXView* control.
	///		</para>
	///		<para>
	///		Example:
	///		<code>
	///		void this_Popup(object sender, EventArgs e)
	///		{
	///			ContextMenu theMenu = (ContextMenu) sender;
	///			ImageXView theView = theMenu.SourceControl as ImageXView;
	///			if(theView != null)
	///			{
	///				menuItemAntialias.Checked = theView.Antialias;
	///				menuItemSmooth.Checked = theView.Smoothing;
	///				menuItemImageInfo.Enabled = (theView.Image != null);
	///			}
	///		}
	///		</code>
	///		</para>
	///		<para>
	///		Every time you click an item in the menu, the <b>Popup</b> event occurs.  This event brings
	///		up the context menu.  In this event, the menu gets the <b>SourceControl</b>, which in
	///		this case, is the ImageXView that the menu is for.  This allows you to set
	///		the correct attributes of the menu (i.e., <b>Antialias</b> and <b>Smoothing</b>),
	///		
	///		What is the advantage to this, you might ask.  The ContextMenu gets the correct
	///		attributes for the current ImageXView, but you will only see one context menu for
	///		your form.  The ContextMenu class thinks that it is being used by only one
	///		ImageXView.  But, the point of this example is to be able to have multiple ImageXViews
	///		controls on your form (every ContextMenu can be paired with multiple ImageXViews).
	///		To use this feature, you need to create an override class, and implement
	///		the logic in the <b>Overrides-Popup</b> method.
	///		</para>
	///		<para>
	///		The following is an example of the full-blown *ImagXpressDefaultContextMenu* class for a simple viewer
	///		application:
	///		<code>
	///		public class ImagXpressDefaultContextMenu : ContextMenu
	///		{
	///			MenuItem menuItemZoomMain;
	///			MenuItem menuItemZoom25;
	///			MenuItem menuItemZoom50;
	///			MenuItem menuItemZoom100;
	///			MenuItem menuItemZoom200;
	///			MenuItem menuItemZoom300;
	///			MenuItem menuItemZoom400;
	///			MenuItem menuItemZoom500;
	///			MenuItem menuItemZoomBestFit;
	///			MenuItem menuItemZoomFitToWidth;
	///			MenuItem menuItemZoomFitToHeight;
	///			MenuItem menuItemAntialias;
	///			MenuItem menuItemSmooth;
	///			MenuItem menuItemImageInfo;
	///
	///			public ImagXpressDefaultContextMenu()
	///			{
	///				LoadContextMenu();
	///			}
	///
	///			void LoadContextMenu()
	///			{
	///
	///				menuItemZoomMain = new MenuItem("Zoom");
	///
	///				menuItemZoom25 = new MenuItem("25%",   new EventHandler(menuItemZoom25_Click));
	///				menuItemZoom50 = new MenuItem("50%",   new EventHandler(menuItemZoom50_Click));
	///				menuItemZoom100 = new MenuItem("100%",   new EventHandler(menuItemZoom100_Click));
	///				menuItemZoom200 = new MenuItem("200%",   new EventHandler(menuItemZoom200_Click));
	///				menuItemZoom300 = new MenuItem("300%",   new EventHandler(menuItemZoom300_Click));
	///				menuItemZoom400 = new MenuItem("400%",   new EventHandler(menuItemZoom400_Click));
	///				menuItemZoom500 = new MenuItem("500%",   new EventHandler(menuItemZoom500_Click));
	///				menuItemZoomBestFit = new MenuItem("Best Fit",   new EventHandler(menuItemZoomBestFit_Click));
	///				menuItemZoomFitToWidth = new MenuItem("Fit To Width",   new EventHandler(menuItemZoomFitToWidth_Click));
	///				menuItemZoomFitToHeight = new MenuItem("Fit To Height",   new EventHandler(menuItemZoomFitToHeight_Click));
	///				menuItemAntialias = new MenuItem("Antialias",   new EventHandler(menuItemAntialias_Click));
	///				menuItemSmooth = new MenuItem("Smooth",   new EventHandler(menuItemSmooth_Click));
	///				menuItemImageInfo = new MenuItem("Image Info",   new EventHandler(menuItemImageInfo_Click));
	///
	///				// Initial Population of the Menu and its children
	///				this.Popup += new EventHandler(this_Popup);
	///				menuItemZoomMain.Popup += new EventHandler(menuItemZoomMain_Popup);
	///				menuItemZoomMain.MenuItems.Add( menuItemZoom25 );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoom50 );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoom100 );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoom200 );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoom300 );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoom400 );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoom500 );
	///				menuItemZoomMain.MenuItems.Add( new MenuItem("-") );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoomBestFit );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoomFitToWidth );
	///				menuItemZoomMain.MenuItems.Add( menuItemZoomFitToHeight );
	///				  
	///				this.MenuItems.Add(menuItemZoomMain);
	///				this.MenuItems.Add(menuItemAntialias);
	///				this.MenuItems.Add(menuItemSmooth);
	///				this.MenuItems.Add( new MenuItem("-") );
	///				this.MenuItems.Add(menuItemImageInfo);
	///			}
	///
	///			void this_Popup(object sender, EventArgs e)
	///			{
	///				ContextMenu theMenu = (ContextMenu) sender;
	///				ImageXView theView = theMenu.SourceControl as ImageXView;
	///				if(theView != null)
	///				{
	///					menuItemAntialias.Checked = theView.Antialias;
	///					menuItemSmooth.Checked = theView.Smoothing;
	///					menuItemImageInfo.Enabled = (theView.Image!=null);
	///				}
	///			}
	///
	///			void menuItemAntialias_Click(object sender, EventArgs e)
	///			{
	///				MenuItem theMenuItem = (MenuItem) sender;
	///				ContextMenu theMenu = theMenuItem.GetContextMenu();
	///				ImageXView theView = theMenu.SourceControl as ImageXView;
	///				if(theView != null)
	///				{
	///					theView.Antialias = ! theMenuItem.Checked;
	///				}			}
	///
	///			void menuItemSmooth_Click(object sender, EventArgs e)
	///			{
	///				MenuItem theMenuItem = (MenuItem) sender;
	///				ContextMenu theMenu = theMenuItem.GetContextMenu();
	///				ImageXView theView = theMenu.SourceControl as ImageXView;
	///				if(theView != null)
	///				{
	///					theView.Smoothing = ! theMenuItem.Checked;
	///				}
	///			}
	///
	///			void menuItemImageInfo_Click(object sender, EventArgs e)
	///			{
	///				MenuItem theMenuItem = (MenuItem) sender;
	///				ContextMenu theMenu = theMenuItem.GetContextMenu();
	///				ImageXView theView = theMenu.SourceControl as ImageXView;
	///				if(theView != null)
	///				{
	///					theView.ShowImageInfo();
	///				}
	///			}
	///		
	///			void menuItemZoomMain_Popup(object sender, EventArgs e)
	///			{
	///				MenuItem theMenuItem = (MenuItem) sender;
	///				ContextMenu theMenu = theMenuItem.GetContextMenu();
	///				ImageXView theView = theMenu.SourceControl as ImageXView;
	///				if(theView != null)
	///				{
	///					AutoResizeType a = theView.AutoResize;
	///					double d = theView.ZoomFactor*100;
	///					int p = (int) d;
	///					menuItemZoom25.Checked = false;
	///					menuItemZoom50.Checked = false;
	///					menuItemZoom100.Checked = false;
	///					menuItemZoom200.Checked = false;
	///					menuItemZoom300.Checked = false;
	///					menuItemZoom400.Checked = false;
	///					menuItemZoom500.Checked = false;
	///					menuItemZoomBestFit.Checked = false;
	///					menuItemZoomFitToWidth.Checked = false;
	///					menuItemZoomFitToHeight.Checked = false;
	///
	///					switch(a)
	///					{
	///						case AutoResizeType.BestFit:
	///							menuItemZoomBestFit.Checked = true;
	///							return;
	///						case AutoResizeType.FitWidth:
	///							menuItemZoomFitToWidth.Checked = true;
	///							return;
	///						case AutoResizeType.FitHeight:
	///							menuItemZoomFitToHeight.Checked = true;
	///							return;
	///					}
	///				
	///					switch(p)
	///					{
	///						case 25:
	///							menuItemZoom25.Checked = true;
	///							break;
	///						case 50:
	///							menuItemZoom50.Checked = true;
	///							break;
	///						case 100:
	///							menuItemZoom100.Checked = true;
	///							break;
	///						case 200:
	///							menuItemZoom200.Checked = true;
	///							break;
	///						case 300:
	///							menuItemZoom300.Checked = true;
	///							break;
	///						case 400:
	///							menuItemZoom400.Checked = true;
	///							break;
	///						case 500:
	///							menuItemZoom500.Checked = true;
	///							break;
	///					}
	///				}
	///			}
	///
	///			void menuItemZoom25_Click(object sender, EventArgs e)
	///			{
	///				Zoom(sender, e, 25 );
	///			}
	///			
	///			void menuItemZoom50_Click(object sender, EventArgs e) 
	///			{
	///				Zoom(sender, e, 50);			
	///			}
	///
	///			void menuItemZoom100_Click(object sender, EventArgs e)
	///			{
	///				Zoom(sender, e, 100);		
	///			}
	///
	///			void menuItemZoom200_Click(object sender, EventArgs e)
	///			{
	///				Zoom(sender, e, 200);			
	///			}
	///
	///			void menuItemZoom300_Click(object sender, EventArgs e)
	///			{
	///				Zoom(sender, e, 300);			
	///			}
	///
	///			void menuItemZoom400_Click(object sender, EventArgs e)
	///			{
	///				Zoom(sender, e, 400);			
	///			}
	///
	///			void menuItemZoom500_Click(object sender, EventArgs e)
	///			{
	///				Zoom(sender, e, 500);		
	///			}
	///
	///			void Zoom(object sender, EventArgs e, int percent)
	///			{
	///				MenuItem theMenuItem = (MenuItem) sender;
	///				ContextMenu theMenu = theMenuItem.GetContextMenu();
	///				ImageXView theView = theMenu.SourceControl as ImageXView;
	///				if(theView != null)
	///				{
	///					switch(theView.AutoResize)
	///					{
	///						case AutoResizeType.BestFit:
	///						case AutoResizeType.FitWidth:
	///						case AutoResizeType.FitHeight:
	///						case AutoResizeType.ResizeImage:
	///							theView.AutoResize = AutoResizeType.CropImage;
	///							break;
	///						default:
	///							break;
	///					}
	///				
	///					switch (percent)
	///					{
	///						case 25:
	///							theView.ZoomFactor = 0.25F;
	///							break;
	///						case 50:
	///							theView.ZoomFactor = 0.50F;
	///							break;
	///						case 100:
	///							theView.ZoomFactor = 1;
	///							break;
	///						case 200:
	///							theView.ZoomFactor = 2;
	///							break;
	///						case 300:
	///							theView.ZoomFactor = 3;
	///							break;
	///						case 400:
	///							theView.ZoomFactor = 4;
	///							break;
	///						case 500:
	///							theView.ZoomFactor = 5;
	///							break;
	///						default:
	///							theView.ZoomFactor = (float)(percent / 100d);
	///							break;
	///					}
	///				}
	///			}
	///
	///			void menuItemZoomBestFit_Click(object sender, EventArgs e)
	///			{
	///				AutoSize(sender, e, AutoResizeType.BestFit);
	///			}
	///
	///			void menuItemZoomFitToWidth_Click(object sender, EventArgs e)
	///			{
	///				AutoSize(sender, e, AutoResizeType.FitWidth);
	///			}
	///
	///			void menuItemZoomFitToHeight_Click(object sender, EventArgs e)
	///			{
	///				AutoSize(sender, e, AutoResizeType.FitHeight);
	///			}
	///
	///			void AutoSize(object sender, EventArgs e, AutoResizeType autoSize)
	///			{
	///				MenuItem theMenuItem = (MenuItem) sender;
	///				ContextMenu theMenu = theMenuItem.GetContextMenu();
	///				ImageXView theView = theMenu.SourceControl as ImageXView;
	///				if(theView != null)
	///				{
	///					theView.AutoResize = autoSize;
	///				}
	///			}
	///		}
	///		</code>
	///		</para>
	///	</remarks>
	 [DesignTimeVisible(false)]
	 [ToolboxItem(false)]
	public class ImagXpressDefaultContextMenu : System.Windows.Forms.ContextMenu
	{
		/// <summary>
		/// Each item is held in a field because the Popup handlers set Checked and Enabled on it
		/// later, and ReleaseManagedResources needs the same instance to unhook the handler it was
		/// built with and to dispose it.
		/// </summary>
		private MenuItem menuItemZoomMain;
		private MenuItem menuItemZoom25;
		private MenuItem menuItemZoom50;
		private MenuItem menuItemZoom100;
		private MenuItem menuItemZoom200;
		private MenuItem menuItemZoom300;
		private MenuItem menuItemZoom400;
		private MenuItem menuItemZoom500;
		private MenuItem menuItemZoomBestFit;
		private MenuItem menuItemZoomFitToWidth;
		private MenuItem menuItemZoomFitToHeight;
		private MenuItem menuItemAntialias;
		private MenuItem menuItemSmooth;
		private MenuItem menuItemImageInfo;
		/// <summary>
		/// Set only after base.Dispose has run, so any later Dispose call finds it true and does
		/// nothing.
		/// </summary>
		private bool disposed;
		/// <summary>
		/// Dispose takes this lock so that two calls on different threads cannot both pass the
		/// disposed check and release the items twice.
		/// </summary>
		private object thisLock = new object();

		/// <summary>
		///		**Summary**
		///		Default constructor for ImageXViewContextMenu.
		///	</summary>
		public ImagXpressDefaultContextMenu()
		{
			// The whole item tree and every handler are in place before the constructor returns,
			// so the menu can be assigned to a view and shown at once.
			LoadContextMenu();
		}

		/// <summary>
		///		**Summary**
		///		Finalize the ImagXpressDefaultContextMenu.
		///	</summary>
		~ImagXpressDefaultContextMenu()
		{
			// Call Dispose with false.  Since we're in the
			// destructor call, the managed resources will be
			// disposed of anyways.
			Dispose(false);
		}

		/// <summary>
		///	**Summary**
		///	When called, releases resources used by the class
		///	</summary>
		///	<remarks>The Dispose method calls the ReleaseManagedResources/ReleaseNativeResources method
		///	to handle the actual deconstruction of the object.
		///	This method by default is set to Protected, however, the developer may choose
		///	to make it Public and Virtual if they wish to dispose of the object themselves.</remarks>
		///	<param name="disposing">true to release both managed and unmanaged resources; false to release 
		///	only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			lock (thisLock)
			{
				// The first call releases the items and runs base.Dispose; every later call skips
				// straight out, so repeat calls are harmless.
				if (!disposed)
				{
					// The finally block makes base.Dispose run and disposed become true even if
					// releasing an item throws, so a throwing release is not attempted a second
					// time.
					try
					{
						// Only an explicit Dispose(true) touches the menu items; from the
						// finalizer, disposing is false and the managed items are left alone.
						if (disposing)
						{
							ReleaseManagedResources();
						}
					}
					finally
					{
						// ContextMenu releases what it owns here, on both the explicit path and
						// the finalizer path.
						base.Dispose(disposing);
						// Set last, inside the finally, so the flag turns true only after the base
						// class has been asked to release its resources.
						disposed = true;
					}
				}
			}
		}

		/// <summary>
		///	**Summary**
		///	Releases managed resources used by the class.
		///	</summary>
		private void ReleaseManagedResources()
		{

			// Remove all handlers that we added to built-in events.
            // This needs to be done before setting them to null below.
            // Removed event handlers so that the GC can clean up event handlers
            //      this class is subscribed to.
            this.Popup -= new System.EventHandler(this.default_Popup);
            // Every item goes through the same three steps: unhook the exact handler it was given
            // in LoadContextMenu, dispose it, then null the field. The null check lets the method
            // run over fields that are already cleared without a NullReferenceException.
            if (menuItemZoom25 != null)
            {
                menuItemZoom25.Click -= new System.EventHandler(this.menuItemZoom25_Click);
                menuItemZoom25.Dispose();
                menuItemZoom25 = null;
            }
            if (menuItemZoom50 != null)
            {
                menuItemZoom50.Click -= new System.EventHandler(this.menuItemZoom50_Click);
                menuItemZoom50.Dispose();
                menuItemZoom50 = null;
            }
            if (menuItemZoom100 != null)
            {
                menuItemZoom100.Click -= new System.EventHandler(this.menuItemZoom100_Click);
                menuItemZoom100.Dispose();
                menuItemZoom100 = null;
            }
            if (menuItemZoom200 != null)
            {
                menuItemZoom200.Click -= new System.EventHandler(this.menuItemZoom200_Click);
                menuItemZoom200.Dispose();
                menuItemZoom200 = null;
            }
            if (menuItemZoom300 != null)
            {
                menuItemZoom300.Click -= new System.EventHandler(this.menuItemZoom300_Click);
                menuItemZoom300.Dispose();
                menuItemZoom300 = null;
            }
            if (menuItemZoom400 != null)
            {
                menuItemZoom400.Click -= new System.EventHandler(this.menuItemZoom400_Click);
                menuItemZoom400.Dispose();
                menuItemZoom400 = null;
            }
            if (menuItemZoom500 != null)
            {
                menuItemZoom500.Click -= new System.EventHandler(this.menuItemZoom500_Click);
                menuItemZoom500.Dispose();
                menuItemZoom500 = null;
            }
            if (menuItemZoomBestFit != null)
            {
                menuItemZoomBestFit.Click -= new System.EventHandler(this.menuItemZoomBestFit_Click);
                menuItemZoomBestFit.Dispose();
                menuItemZoomBestFit = null;
            }
            if (menuItemZoomFitToWidth != null)
            {
                menuItemZoomFitToWidth.Click -= new System.EventHandler(this.menuItemZoomFitToWidth_Click);
                menuItemZoomFitToWidth.Dispose();
                menuItemZoomFitToWidth = null;
            }
            if (menuItemZoomFitToHeight != null)
            {
                menuItemZoomFitToHeight.Click -= new System.EventHandler(this.menuItemZoomFitToHeight_Click);
                menuItemZoomFitToHeight.Dispose();
                menuItemZoomFitToHeight = null;
            }
            // The Zoom parent carries a Popup handler rather than a Click handler, so that is the
            // event removed here; its children were disposed and nulled above before it.
            if (menuItemZoomMain != null)
            {
                menuItemZoomMain.Popup -= new System.EventHandler(this.menuItemZoomMain_Popup);
                menuItemZoomMain.Dispose();
                menuItemZoomMain = null;
            }
            if (menuItemAntialias != null)
            {
                menuItemAntialias.Click -= new System.EventHandler(this.menuItemAntialias_Click);
                menuItemAntialias.Dispose();
                menuItemAntialias = null;
            }
            if (menuItemSmooth != null)
            {
                menuItemSmooth.Click -= new System.EventHandler(this.menuItemSmooth_Click);
                menuItemSmooth.Dispose();
                menuItemSmooth = null;
            }
            if (menuItemImageInfo != null)
            {
                menuItemImageInfo.Click -= new System.EventHandler(this.menuItemImageInfo_Click);
                menuItemImageInfo.Dispose();
                menuItemImageInfo = null;
            }

			EventHelper.RemoveAllEventHandlers(this);
		}

		/// <summary>
		///	**Summary**
		///	Loads menu items and attributes for this class.
		///	</summary>
		///	<remarks>The LoadContextMenu method loads menu items and attributes for this class.</remarks>
		void LoadContextMenu()
		{

			// The Zoom parent has no click handler; it only opens the submenu, and its children
			// are attached to it below.
			menuItemZoomMain = new MenuItem("Zoom");

			// The MenuItem(text, handler) constructor wires each Click handler at creation, so
			// these items need no separate +=; ReleaseManagedResources removes these same
			// handlers.
			menuItemZoom25 = new MenuItem("25%",   new EventHandler(menuItemZoom25_Click));
			menuItemZoom50 = new MenuItem("50%",   new EventHandler(menuItemZoom50_Click));
			menuItemZoom100 = new MenuItem("100%",   new EventHandler(menuItemZoom100_Click));
			menuItemZoom200 = new MenuItem("200%",   new EventHandler(menuItemZoom200_Click));
			menuItemZoom300 = new MenuItem("300%",   new EventHandler(menuItemZoom300_Click));
			menuItemZoom400 = new MenuItem("400%",   new EventHandler(menuItemZoom400_Click));
			menuItemZoom500 = new MenuItem("500%",   new EventHandler(menuItemZoom500_Click));
			menuItemZoomBestFit = new MenuItem("Best Fit",   new EventHandler(menuItemZoomBestFit_Click));
			menuItemZoomFitToWidth = new MenuItem("Fit To Width",   new EventHandler(menuItemZoomFitToWidth_Click));
			menuItemZoomFitToHeight = new MenuItem("Fit To Height",   new EventHandler(menuItemZoomFitToHeight_Click));
			menuItemAntialias = new MenuItem("Antialias",   new EventHandler(menuItemAntialias_Click));
			menuItemSmooth = new MenuItem("Smooth",   new EventHandler(menuItemSmooth_Click));
			menuItemImageInfo = new MenuItem("Image Info",   new EventHandler(menuItemImageInfo_Click));

			
			// Initial Population of the Menu and its children
			this.Popup += new EventHandler(default_Popup);
			// Both Popup hooks matter. The menu's own Popup refreshes Antialias, Smooth and Image
			// Info each time the menu opens. The submenu's Popup recomputes the zoom check only
			// when Zoom is expanded, so the state shown always comes from the view that was
			// right-clicked.
			menuItemZoomMain.Popup += new EventHandler(menuItemZoomMain_Popup);
			menuItemZoomMain.MenuItems.Add( menuItemZoom25 );
			menuItemZoomMain.MenuItems.Add( menuItemZoom50 );
			menuItemZoomMain.MenuItems.Add( menuItemZoom100 );
			menuItemZoomMain.MenuItems.Add( menuItemZoom200 );
			menuItemZoomMain.MenuItems.Add( menuItemZoom300 );
			menuItemZoomMain.MenuItems.Add( menuItemZoom400 );
			menuItemZoomMain.MenuItems.Add( menuItemZoom500 );
			// A "-" caption makes a separator, here between the fixed percentages and the three
			// fit modes.
			menuItemZoomMain.MenuItems.Add( new MenuItem("-") );
			menuItemZoomMain.MenuItems.Add( menuItemZoomBestFit );
			menuItemZoomMain.MenuItems.Add( menuItemZoomFitToWidth );
			menuItemZoomMain.MenuItems.Add( menuItemZoomFitToHeight );
			  
            // The final top-level order is Zoom, Antialias, Smooth, a separator, then Image Info.
            this.MenuItems.Add(menuItemZoomMain);
			this.MenuItems.Add(menuItemAntialias);
			this.MenuItems.Add(menuItemSmooth);
			this.MenuItems.Add( new MenuItem("-") );
			this.MenuItems.Add(menuItemImageInfo);
		}

		/// <summary>
		///	**Summary**
		///	Handles the Popup event of the default context menu.
		///	</summary>
		///	<remarks>The default_Popup method handles the Popup event of the default context menu.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the ContextMenu.</param>
		///	<param name="e">An EventArgs object.</param>
		private void default_Popup(object sender, EventArgs e)
		{
			// The cast to ContextMenu relies on this handler being attached only to this menu's
			// own Popup event.
			ContextMenu theMenu = (ContextMenu) sender;
			// The view is looked up on every popup and not cached. If the menu opens over a
			// control that is not an ImageXView, the cast gives null and the items keep the state
			// they last had.
			ImageXView theView = theMenu.SourceControl as ImageXView;
			if(theView != null)
			{
				// Gets the current state of the ImageXView and update the menus state accordingly		 
				menuItemAntialias.Checked = theView.Antialias;
				// The click handlers later invert these Checked values, so they must reflect the
				// view before any click happens.
				menuItemSmooth.Checked = theView.Smoothing;
				// Image Info is greyed out while the view has no image, so its click handler can
				// only be reached when an image was present at popup time.
				menuItemImageInfo.Enabled = (theView.Image != null);
			}
		}


		/// <summary>
		///	**Summary**
		///	The handler for the Click event of the Antialias menu item.
		///	</summary>
		///	<remarks>The menuItemAntialias_Click method handles the Click event of the Antialias menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Antialias menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemAntialias_Click(object sender, EventArgs e)
		{
			// Click senders are the items themselves. GetContextMenu walks up from the item to the
			// ContextMenu it belongs to, and that menu's SourceControl is the view that was
			// right-clicked.
			MenuItem theMenuItem = (MenuItem) sender;
			ContextMenu theMenu = theMenuItem.GetContextMenu();
			ImageXView theView = theMenu.SourceControl as ImageXView;
			if(theView != null)
			{
				// Windows Forms does not flip Checked on click, so Checked still holds the value
				// default_Popup copied from the view. Setting the inverse toggles the view: for
				// example, Checked true turns Antialias off, and the next popup shows the new
				// state.
				theView.Antialias = ! theMenuItem.Checked;
			}
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of the Smooth menu item.
		///	</summary>
		///	<remarks>The menuItemSmooth_Click method handles the Click event of the Smooth menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Smooth menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemSmooth_Click(object sender, EventArgs e)
		{
			// Same item-to-menu-to-view lookup as the antialias handler; a null view makes the
			// click do nothing.
			MenuItem theMenuItem = (MenuItem) sender;
			ContextMenu theMenu = theMenuItem.GetContextMenu();
			ImageXView theView = theMenu.SourceControl as ImageXView;
			if(theView != null)
			{
				// Same toggle as antialias: Smoothing becomes the inverse of the check shown when
				// the menu opened.
				theView.Smoothing = ! theMenuItem.Checked;
			}
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of the Image Info menu item.
		///	</summary>
		///	<remarks>The menuItemImageInfo_Click method handles the Click event of the Image Info menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Image Info menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemImageInfo_Click(object sender, EventArgs e)
		{
			MenuItem theMenuItem = (MenuItem) sender;
			ContextMenu theMenu = theMenuItem.GetContextMenu();
			ImageXView theView = theMenu.SourceControl as ImageXView;
			if(theView != null)
			{
				// This handler only forwards the request to the view. Because default_Popup
				// disables the item when the view has no image, this line is reached only if an
				// image was present when the menu opened.
				theView.ShowImageInfo();
			}
		}
	
		/// <summary>
		///	**Summary**
		///	Handles the Popup event of the Zoom menu item.
		///	</summary>
		///	<remarks>The menuItemZoomMain_Popup method handles the Popup event of the Zoom menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoomMain_Popup(object sender, EventArgs e)
		{
			// The sender here is the Zoom parent item, which needs GetContextMenu to reach the
			// owning ContextMenu and its SourceControl.
			MenuItem theMenuItem = (MenuItem) sender;
			ContextMenu theMenu = theMenuItem.GetContextMenu();
			ImageXView theView = theMenu.SourceControl as ImageXView;
			if(theView != null)
			{
				// Check the correct zoom size based on the AutoResize type and ZoomFactor
				AutoResizeType a = theView.AutoResize;
				// Multiplying by 100 turns the factor into a percentage, for example 2 becomes
				// 200.
				double d = theView.ZoomFactor*100;
				// The cast truncates rather than rounds. 0.25 gives 25 and checks 25%, while 0.333
				// gives 33 and leaves every percentage item unchecked.
				int p = (int) d;
				// All ten checks are cleared first, so at most one item ends up checked, whatever
				// was checked the last time the submenu opened.
				menuItemZoom25.Checked = false;
				menuItemZoom50.Checked = false;
				menuItemZoom100.Checked = false;
				menuItemZoom200.Checked = false;
				menuItemZoom300.Checked = false;
				menuItemZoom400.Checked = false;
				menuItemZoom500.Checked = false;
				menuItemZoomBestFit.Checked = false;
				menuItemZoomFitToWidth.Checked = false;
				menuItemZoomFitToHeight.Checked = false;

				// A fit mode takes priority over the zoom factor. While AutoResize is BestFit,
				// FitWidth or FitHeight, the matching fit item is checked and the method returns;
				// any other AutoResize value falls through to the percentage switch.
				switch(a)
				{
					case AutoResizeType.BestFit:
						menuItemZoomBestFit.Checked = true;
						// Returning here skips the percentage switch entirely, so a factor that
						// happens to be 1.0 does not add a second check next to the fit item.
						return;
					case AutoResizeType.FitWidth:
						menuItemZoomFitToWidth.Checked = true;
						return;
					case AutoResizeType.FitHeight:
						menuItemZoomFitToHeight.Checked = true;
						return;
				}
				
				// Only exact matches to 25, 50, 100, 200, 300, 400 or 500 check an item; any other
				// percentage leaves the whole submenu unchecked.
				switch(p)
				{
					case 25:
						menuItemZoom25.Checked = true;
						break;
					case 50:
						menuItemZoom50.Checked = true;
						break;
					case 100:
						menuItemZoom100.Checked = true;
						break;
					case 200:
						menuItemZoom200.Checked = true;
						break;
					case 300:
						menuItemZoom300.Checked = true;
						break;
					case 400:
						menuItemZoom400.Checked = true;
						break;
					case 500:
						menuItemZoom500.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom 25 menu item.
		///	</summary>
		///	<remarks>The menuItemZoom25_Click method handles the Click event of the Zoom25 menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom 25 menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoom25_Click(object sender, EventArgs e)
		{
			// The seven percentage handlers differ only in the number they pass; Zoom turns that
			// number into a factor.
			Zoom(sender, e, 25 );
		}
			
		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom 50 menu item.
		///	</summary>
		///	<remarks>The menuItemZoom50_Click method handles the Click event of the Zoom50 menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom 50 menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoom50_Click(object sender, EventArgs e) 
		{
			Zoom(sender, e, 50);			
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom 100 menu item.
		///	</summary>
		///	<remarks>The menuItemZoom100_Click method handles the Click event of the Zoom 100 menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom 100 menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoom100_Click(object sender, EventArgs e)
		{
			Zoom(sender, e, 100);		
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom 200 menu item.
		///	</summary>
		///	<remarks>The menuItemZoom200_Click method handles the Click event of the Zoom 200 menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom 200 menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoom200_Click(object sender, EventArgs e)
		{
			Zoom(sender, e, 200);			
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom 300 menu item.
		///	</summary>
		///	<remarks>The menuItemZoom300_Click method handles the Click event of the Zoom 300 menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom 300 menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoom300_Click(object sender, EventArgs e)
		{
			Zoom(sender, e, 300);			
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom 400 menu item.
		///	</summary>
		///	<remarks>The menuItemZoom400_Click method handles the Click event of the Zoom 400 menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom 400 menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoom400_Click(object sender, EventArgs e)
		{
			Zoom(sender, e, 400);			
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom 500 menu item.
		///	</summary>
		///	<remarks>The menuItemZoom500_Click method handles the Click event of the Zoom 500 menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Zoom 500 menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoom500_Click(object sender, EventArgs e)
		{
			Zoom(sender, e, 500);		
		}

		/// <summary>
		///	**Summary**
		///	Helper class that performs needed actions when a zoom menu item is selected.
		///	</summary>
		///	<remarks>The menuItemZoom_Click method, used as a helper class to Zoom to the correct
		///	percentage of zoom, handles the Click event of all menu items under Zoom.</remarks>
		///	<param name="sender">The object that sent the Click event.  Specifically one of the Zoom menu items.</param>
		///	<param name="e">An EventArgs object.</param>
		///	<param name="percent">Percent to zoom in or out on the image.</param>
		private void Zoom(object sender, EventArgs e, int percent)
		{
			// Same SourceControl lookup as the toggle handlers; with a null view the click does
			// nothing.
			MenuItem theMenuItem = (MenuItem) sender;
			ContextMenu theMenu = theMenuItem.GetContextMenu();
			ImageXView theView = theMenu.SourceControl as ImageXView;
			if(theView != null)
			{
				// If a fit mode stayed on, the Zoom submenu would still check that fit item and
				// return before looking at the percentage. Switching BestFit, FitWidth, FitHeight
				// and ResizeImage to CropImage first makes the chosen percentage the one that gets
				// checked; any other mode is kept as it is.
				switch(theView.AutoResize)
				{
					case AutoResizeType.BestFit:
					case AutoResizeType.FitWidth:
					case AutoResizeType.FitHeight:
					case AutoResizeType.ResizeImage:
						theView.AutoResize = AutoResizeType.CropImage;
						break;
					default:
						break;
				}
				
				// Each listed percentage maps to its factor, for example 200 gives 2 and 25 gives
				// 0.25F.
				switch (percent)
				{
					case 25:
						theView.ZoomFactor = 0.25F;
						break;
					case 50:
						theView.ZoomFactor = 0.50F;
						break;
					case 100:
						theView.ZoomFactor = 1;
						break;
					case 200:
						theView.ZoomFactor = 2;
						break;
					case 300:
						theView.ZoomFactor = 3;
						break;
					case 400:
						theView.ZoomFactor = 4;
						break;
					case 500:
						theView.ZoomFactor = 5;
						break;
					default:
						// Any other percentage is divided in double precision and then narrowed to
						// float, for example 150 gives 1.5F.
						theView.ZoomFactor = (float)(percent / 100d);
						break;
				}
			}
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of the Best Fit menu item.
		///	</summary>
		///	<remarks>The menuItemZoomBestFit_Click method handles the Click event of the Best Fit menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Best Fit menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoomBestFit_Click(object sender, EventArgs e)
		{
			// The three fit handlers pass their mode straight to AutoSize, which sets only
			// AutoResize and leaves ZoomFactor untouched.
			AutoSize(sender, e, AutoResizeType.BestFit);
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of the Fit To Width menu item.
		///	</summary>
		///	<remarks>The menuItemZoomFitToWidth_Click method handles the Click event of the Fit To Width menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Fit To Width menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoomFitToWidth_Click(object sender, EventArgs e)
		{
			// Selecting Fit To Width makes the next Zoom popup check this item instead of any
			// percentage.
			AutoSize(sender, e, AutoResizeType.FitWidth);
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of the Fit To Height menu item.
		///	</summary>
		///	<remarks>The menuItemZoomFitToHeight_Click method handles the Click event of the Fit To Height menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Fit To Height menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		private void menuItemZoomFitToHeight_Click(object sender, EventArgs e)
		{
			// Selecting Fit To Height makes the next Zoom popup check this item instead of any
			// percentage.
			AutoSize(sender, e, AutoResizeType.FitHeight);
		}

		/// <summary>
		///	**Summary**
		///	The handler for the Click event of any of the Zoom menu items.
		///	</summary>
		///	<remarks>The AutoSize method, a handler for the Click event of any of the Zoom menu items,
		///	calls the AutoSize method of the select menu item.</remarks>
		///	<param name="sender">The object that sent the Popup event.  Specifically the Fit To Height menu item.</param>
		///	<param name="e">An EventArgs object.</param>
		///	<param name="autoSize">The AutoResizeType.</param>
		private void AutoSize(object sender, EventArgs e, AutoResizeType autoSize)
		{
			// Same SourceControl lookup as Zoom. Unlike Zoom, the current AutoResize value is not
			// examined, so choosing the mode already in force simply sets it again.
			MenuItem theMenuItem = (MenuItem) sender;
			ContextMenu theMenu = theMenuItem.GetContextMenu();
			ImageXView theView = theMenu.SourceControl as ImageXView;
			if(theView != null)
			{
				// On its next popup the Zoom submenu checks the matching fit item, because
				// menuItemZoomMain_Popup tests AutoResize before the percentage.
				theView.AutoResize = autoSize;
			}
		}
	}
}//End of namespace
