/*
 * Wraps the native toolbar of an image view. Every property and method forwards to a PS_ worker
 * call, keyed by the view handle stored at construction. The internal constructor binds that
 * handle and builds the context menu from it. The public constructor leaves the handle at zero, so
 * that instance stays detached. Each member checks IsAttached first: when detached, setters and
 * tool methods do nothing, and getters return fixed defaults (false, 0, IntPtr.Zero,
 * ToolbarIconSize.Large or an empty string) without calling native code.
 */
using System;
using System.Runtime.InteropServices;

namespace Drarivan.ImagXpressSdk
{
    #region ToolBar
    /// <summary>
    /// Provides control over the built-in toolbar that exists on an 
    /// <see cref="ImageXView"/> control.
    /// </summary>
    public class Toolbar
    {
        /// <summary>
        /// Only the internal constructor assigns this, so a toolbar built with the public
        /// constructor returns null from ContextMenu.
        /// </summary>
        private ToolbarContextMenu _contextMenu;
        /// <summary>
        /// Native view handle passed to every worker call; IntPtr.Zero is the detached state.
        /// </summary>
        private System.IntPtr _viewPointer = System.IntPtr.Zero;

        /// <summary>
        /// A regular constructor just to satisfy csc
        /// </summary>
        public Toolbar()
        {
        }

        /// <summary>
        /// Internal Constructor for our ImageXView.
        /// Our toolbar is a member that we wish to expose through ImageXView.Toolbar
        /// </summary>
        internal Toolbar(IntPtr viewPointer)
        {
            _viewPointer = viewPointer;
            // The menu gets the same handle, so it acts on the same native view as the toolbar.
            _contextMenu = new ToolbarContextMenu(_viewPointer);
        }
        /// <summary>
        /// Gets whether the toolbar is attached to an <see cref="ImageXView"/>
        /// </summary>
        internal bool IsAttached
        {
            get
            {
                // Attachment is judged only by the handle being non-zero.
                if (_viewPointer != System.IntPtr.Zero)
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Gets or sets whether the toolbar is active for the control
        /// </summary>
        public bool Activated
        {
            get
            {
                bool activated = false;
                if (IsAttached)
                    activated = WorkerImports.PS_GetRequireToolbar(_viewPointer);

                return activated;
            }
            set
            {
                // On a detached toolbar the value is dropped with no exception, so a later get
                // still returns false.
                if (IsAttached)
                    WorkerImports.PS_SetRequireToolbar(_viewPointer, value);
            }
        }
        
        /// <summary>
        /// Gets or sets whether all of the tools are enabled on the control
        /// </summary>
        public bool Enabled
        {
            get
            {
                bool e = false;
                if (IsAttached)
                    e = WorkerImports.PS_GetToolbarEnabled(_viewPointer);
                
                return e;
            }
            set
            {
                if (IsAttached)
                    WorkerImports.PS_SetToolbarEnabled(_viewPointer, value);
            }
        }
        
        /// <summary>
        /// This property gets or sets whether the toolbar is visible
        /// </summary>
        public bool Visible
        {
            get
            {
                bool v = false;
                if (IsAttached)
                    v = WorkerImports.PS_GetToolbarVisible(_viewPointer);
                
                return v;
            }
            set
            {
                if (IsAttached)
                    WorkerImports.PS_SetToolbarVisible(_viewPointer, value);
            }
        }
        
        /// <summary>
        /// This property gets or sets the size of the icons in the toolbar.
        /// </summary>
        public ToolbarIconSize IconSize
        {
            get
            {
                // Large is also what a detached toolbar reports.
                ToolbarIconSize s = ToolbarIconSize.Large;
                if (IsAttached)
                {
                    // The native side keeps the size as two separate flags, not one value, so both
                    // are read.
                    bool sm = WorkerImports.PS_GetToolbarSmallIcons(_viewPointer);
                    bool lg = WorkerImports.PS_GetToolbarLargeIcons(_viewPointer);
                    // The large flag wins when both are set, and neither flag set means Medium;
                    // e.g. sm=true, lg=true gives Large, and sm=false, lg=false gives Medium.
                    if (lg == true)
                        s = ToolbarIconSize.Large;
                    else if (sm == true)
                        s = ToolbarIconSize.Small;
                    else
                        s = ToolbarIconSize.Medium;
                }
                return s;
            }
            set
            {
                if (IsAttached == true)
                {
                    // Every branch writes both flags so that no flag from an earlier size
                    // survives; e.g. going from Small to Large clears the small flag before
                    // setting the large one.
                    if (value == ToolbarIconSize.Large)
                    {
                        WorkerImports.PS_SetToolbarSmallIcons(_viewPointer, false);
                        WorkerImports.PS_SetToolbarLargeIcons(_viewPointer, true);
                        return;
                    }
                    else if (value == ToolbarIconSize.Medium)
                    {
                        WorkerImports.PS_SetToolbarSmallIcons(_viewPointer, false);
                        WorkerImports.PS_SetToolbarLargeIcons(_viewPointer, false);
                        return;
                    }
                    else
                    {
                        // Small and any value other than Large or Medium end up here, giving
                        // small=true and large=false.
                        WorkerImports.PS_SetToolbarSmallIcons(_viewPointer, true);
                        WorkerImports.PS_SetToolbarLargeIcons(_viewPointer, false);
                    }
                }
            }
        }

        /// <summary>
        /// This property gets or sets the height of the toolbar.
        /// </summary>
        public int Height
        {
            get
            {
                int h = 0;
                if (IsAttached)
                    h = WorkerImports.PS_GetToolbarHeight(_viewPointer);

                return h;
            }
            set
            {
                if (IsAttached)
                    WorkerImports.PS_SetToolbarHeight(_viewPointer, value);
            }
        }
        /// <summary>
        /// This property gets or sets the width of the toolbar.
        /// </summary>
        public int Width
        {
            get
            {
                int w = 0;
                if (IsAttached)
                    w = WorkerImports.PS_GetToolbarWidth(_viewPointer);
                
                return w;
            }
            set
            {
                if (IsAttached)
                    WorkerImports.PS_SetToolbarWidth(_viewPointer, value);
            }
        }
        /// <summary>
        /// This property gets the HWND of the toolbar.
        /// </summary>
        public IntPtr Hwnd
        {
            get
            {
                // A detached toolbar returns IntPtr.Zero, so check the handle before treating it
                // as a window.
                IntPtr h = System.IntPtr.Zero;
                if (IsAttached)
                    h = WorkerImports.PS_ToolbarHwnd(_viewPointer);

                return h;
            }
        }

        /// <summary>
        /// Removes the specified tool from the toolbar.
        /// </summary>
        public void DeleteTool(Tool tool)
        {
            // The tool is removed through the native view, and a detached toolbar ignores the
            // call.
            if (IsAttached)
                WorkerImports.PS_ToolbarDeleteTool(_viewPointer, tool);
        }

        /// <summary>
        /// Sets the tooltip for the specified tool.
        /// </summary>
        public void SetToolTip(Tool tool,string tipText)
        {
            if (IsAttached)
                WorkerImports.PS_ToolbarSetToolTip(_viewPointer,tool,tipText);
        }

        /// <summary>
        /// Retrieves the tooltip text for a an individual tool.
        /// </summary>
        public string GetToolTip(Tool tool)
        {
            // Stays empty when the toolbar is detached, so callers never get null from this path.
            string s = string.Empty;
            IntPtr p = System.IntPtr.Zero;
            if (IsAttached)
            {
                // The worker hands the text back as a BSTR through the out pointer, and that BSTR
                // is turned into a managed string.
                WorkerImports.PS_ToolbarGetToolTip(_viewPointer, tool, out p);
                s = Marshal.PtrToStringBSTR(p);
            }
            return s;
        }

        /// <summary>
        /// Sets a tools visibility within the toolbar.
        /// </summary>
        public void SetToolVisible(Tool tool,bool visible)
        {
            if (IsAttached)
                WorkerImports.PS_ToolbarSetToolVisible(_viewPointer, tool, visible);
        }

        /// <summary>
        /// Retrieves the visibility state for a tool.
        /// </summary>
        public bool GetToolVisible(Tool tool)
        {
            bool v = false;
            if (IsAttached)
                v = WorkerImports.PS_ToolbarGetToolVisible(_viewPointer,tool);

            return v;
        }

        /// <summary>
        /// Sets the enabled state for a specified tool.
        /// </summary>
        public void SetToolEnabled(Tool tool,bool enabled)
        {
            if (IsAttached)
                WorkerImports.PS_ToolbarSetToolEnabled(_viewPointer,tool,enabled);
        }
        
        /// <summary>
        /// Returns the enabled state for a specified tool
        /// </summary>
        public bool GetToolEnabled(Tool tool)
        {
            bool e = false;
            if (IsAttached)
                e = WorkerImports.PS_ToolbarGetToolEnabled(_viewPointer, tool);

            return e;
        }

        /// <summary>
        /// Allows access to the Context menu of the toolbar.
        /// </summary>
        public ToolbarContextMenu ContextMenu
        {
            get
            {
                // Returns the menu built in the internal constructor, or null for a detached
                // toolbar.
                return _contextMenu;
            }
        }
    }
    #endregion

}
