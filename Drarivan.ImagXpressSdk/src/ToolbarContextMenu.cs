/*
 * Wraps the native context menus of a view's toolbar tools. Every method forwards to a
 * WorkerImports function, passing the stored view pointer and Menu.Toolbar, and it does so only
 * while IsAttached is true. An instance built with the public constructor, or with a zero pointer,
 * is detached: queries return false, an empty string or zero IDs, and changes are dropped without
 * any error. Menu items are addressed by a tool plus a top-level ID and a submenu ID, and
 * GetFirstItemId followed by repeated GetNextItemId calls walks those IDs for one tool.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for toolbar context menu.
    /// </summary>
    public class ToolbarContextMenu
    {
        /// <summary>
        /// Initializes ToolbarContextMenu instance.
        /// </summary>
        public ToolbarContextMenu()
        {
        }
        /// <summary>
        /// The pointer is only stored here and passed on to the native calls; this class never
        /// frees or replaces it, so the view it refers to must outlive the menu object.
        /// </summary>
        internal ToolbarContextMenu(IntPtr viewPointer)
        {
            _viewPointer = viewPointer;
        }
        /// <summary>
        /// Stays IntPtr.Zero for instances made with the public constructor, which keeps every
        /// method on its detached path.
        /// </summary>
        private IntPtr _viewPointer = IntPtr.Zero;

        /// <summary>
        /// This is the single guard used by every method, so no call reaches native code with a
        /// zero pointer.
        /// </summary>
        internal bool IsAttached
        { get { return (_viewPointer != IntPtr.Zero); } }

        /// <summary>
        /// Gets a Boolean value indicating whether the specified tool is enabled.
        /// </summary>
        /// <param name="tool">The tool to query.</param>
        public bool GetEnabled(Tool tool)
        {
            // Starts as false, so a detached menu reports every tool as disabled whatever its real
            // state.
            bool retVal = false;
            if (IsAttached)
            {
                retVal = WorkerImports.PS_MenuGetEnabled(_viewPointer, Menu.Toolbar, tool);
            }
            return retVal;
        }

        /// <summary>
        /// Enables or disables the specified tool.
        /// </summary>
        /// <param name="tool">The tool to change.</param>
        /// <param name="enabled">A Boolean value indicating whether the tool is enabled.</param>
        public void SetEnabled(Tool tool, bool enabled)
        {
            // When detached, the request is dropped without reporting anything, so a later
            // GetEnabled still returns false.
            if (IsAttached)
            {
                WorkerImports.PS_MenuSetEnabled(_viewPointer, Menu.Toolbar, tool, enabled);
            }
        }

        /// <summary>
        /// Adds an item to the context menu for the specified tool.
        /// </summary>
        /// <param name="tool">The tool to change.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to add or 0 to add the item to the top level of the menu.</param>
        /// <param name="subMenuId">A unique ID for the submenu item (or top level menu item if TopMenuId is 0).</param>
        /// <param name="menuText">The menu text of the item.</param>
        /// <param name="user1">User field 1 of the menu item. (Optional value, default = 0)</param>
        /// <param name="user2">User field 2 of the menu item. (Optional value, default = 0)</param>
        public void AddItem(Tool tool, int topMenuId, int subMenuId, string menuText, int user1, int user2)
        {
            // The text and both user fields go to native code unchanged. A detached menu adds
            // nothing and gives no sign of it, because the method returns no result.
            if (IsAttached)
            {
                WorkerImports.PS_MenuAddItem(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId, menuText, user1, user2);
            }
        }
        /// <summary>
        /// Deletes an item from the context menu for the specified tool.
        /// </summary>
        /// <param name="tool">The tool to change.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to delete. Specify 0 to delete the item in the top level of the menu.</param>
        /// <param name="subMenuId">A unique ID for the submenu item (or top level menu item if TopMenuId = 0).</param>
        /// <returns>Returns a Boolean value. True if function successfully removed the specified items; Otherwise false.</returns>
        public bool DeleteItem(Tool tool, int topMenuId, int subMenuId)
        {
            // Returns false both when the native removal fails and when the menu is detached, so
            // the result alone cannot tell these cases apart.
            bool retVal = false;
            if (IsAttached)
            {
                retVal = WorkerImports.PS_MenuDeleteItem(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId);
            }
            return retVal;
        }
        /// <summary>
        /// Changes the text of an item in the context menu for the specified tool.
        /// </summary>
        /// <param name="tool">The tool to change.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to change. Specify 0 to change an item in the top level of the menu.</param>
        /// <param name="subMenuId">A unique ID for the submenu item to change (or the top level menu item if TopMenuId = 0).</param>
        /// <param name="menuText">The new menu text of the item.</param>
        public bool ChangeItem(Tool tool, int topMenuId, int subMenuId, string menuText)
        {
            // Follows the same result rule as DeleteItem: false when detached or when the native
            // call reports failure, true only when the native call reports success.
            bool retVal = false;
            if (IsAttached)
            {
                retVal = WorkerImports.PS_MenuChangeItem(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId, menuText);
            }
            return retVal;
        }
        /// <summary>
        /// Gets the text of an item in the context menu for the specified tool.
        /// </summary>
        /// <param name="tool">The tool to query.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item. Specify 0 to query an item in the top level of the menu.</param>
        /// <param name="subMenuId">The unique ID for the submenu item to query (or the top level menu item if TopMenuId = 0).</param>
        public string GetItem(Tool tool, int topMenuId, int subMenuId)
        {
            // Starts as string.Empty, which is also the result for a detached menu; when attached,
            // the native call supplies the text through its out parameter.
            string retVal = string.Empty;
            if (IsAttached)
            {
                WorkerImports.PS_MenuGetItem(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId, out retVal);
            }
            return retVal;

        }
        /// <summary>
        /// Retrieves the first item ID of the current context menu.
        /// </summary>
        /// <param name="tool">The tool to query.</param>
        /// <param name="topMenuId">The unique ID of the first top level menu item.</param>
        /// <param name="subMenuId">The unique ID for the submenu item.</param>
        public void GetFirstItemId(Tool tool, out int topMenuId, out int subMenuId)
        {
            // When attached, both IDs come from native code; when detached, both are set to 0,
            // since out parameters must be assigned on every path.
            if (IsAttached)
            {
                WorkerImports.PS_MenuGetFirstItemID(_viewPointer, Menu.Toolbar, tool, out topMenuId, out subMenuId);
            }
            else
            {
                topMenuId = 0;
                subMenuId = 0;
            }
        }
        /// <summary>
        /// Retrieves the next item ID of the current context menu.
        /// </summary>
        /// <param name="tool">The tool to query.</param>
        /// <param name="topMenuId">The unique ID of the next top level menu item.</param>
        /// <param name="subMenuId">The unique ID for the next submenu item.</param>
        public void GetNextItemId(Tool tool, out int topMenuId, out int subMenuId)
        {
            // Continues the walk that GetFirstItemId started for the same tool. When detached it
            // returns 0 and 0, the same as the first call, so a loop over a detached menu sees
            // only zeros.
            if (IsAttached)
            {
                WorkerImports.PS_MenuGetNextItemID(_viewPointer, Menu.Toolbar, tool, out topMenuId, out subMenuId);
            }
            else
            {
                topMenuId = 0;
                subMenuId = 0;
            }
        }
        /// <summary>
        /// Gets a Boolean value indicating whether a context menu item is checked.
        /// </summary>
        /// <param name="tool">The tool to query.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to query. Specify 0 to query an item in the top level of the menu.</param>
        /// <param name="subMenuId">The unique ID for the submenu item to query (or the top level menu item if TopMenuId = 0).</param>
        public bool GetItemChecked(Tool tool, int topMenuId, int subMenuId)
        {
            // Defaults to false, so a detached menu reports every item as unchecked.
            bool retVal = false;
            if (IsAttached)
            {
                retVal = WorkerImports.PS_MenuGetItemChecked(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId);
            }
            return retVal;
        }
        /// <summary>
        /// Checks or unchecks a context menu item.
        /// </summary>
        /// <param name="tool">The tool to change.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to change.
        /// Specify 0 to change an item in the top level of the menu.</param>
        /// <param name="subMenuId">The unique ID for the submenu item to change (or the top level menu item if TopMenuId = 0).</param>
        /// <param name="isChecked">A Boolean value indicating whether a menu item is checked.</param>
        /// <param name="exclusive">A Boolean value indicating whether to check the menu item exclusive of all other items in the
        ///                         specified context menu.</param>
        public void SetItemChecked(Tool tool, int topMenuId, int subMenuId, bool isChecked, bool exclusive)
        {
            // Both isChecked and exclusive are passed through unchanged; the effect of exclusive
            // on the other items is left to the native call.
            if (IsAttached)
            {
                WorkerImports.PS_MenuSetItemChecked(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId, isChecked, exclusive);
            }
        }
        /// <summary>
        /// Gets a Boolean value indicating whether the context menu item is enabled.
        /// </summary>
        /// <param name="tool">The tool to query.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to query. Specify 0 to query an item in the top level of the menu.</param>
        /// <param name="subMenuId">The unique ID for the submenu item to query (or the top level menu item if TopMenuId = 0).</param>
        public bool GetItemEnabled(Tool tool, int topMenuId, int subMenuId)
        {
            // Defaults to false, so a detached menu reports every item as disabled.
            bool retVal = false;
            if (IsAttached)
            {
                retVal = WorkerImports.PS_MenuGetItemEnabled(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId);
            }
            return retVal;
        }
        /// <summary>
        /// Enables or disables a context menu item.
        /// </summary>
        /// <param name="tool">The tool to change.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to change. Specify 0 to change an item in the top level of the menu.</param>
        /// <param name="subMenuId">The unique ID for the submenu item to change (or the top level menu item if TopMenuId = 0).</param>
        /// <param name="enabled">A Boolean value indicating whether the menu item is enabled.</param>
        /// <param name="exclusive">A Boolean value indicating whether to enable the menu item exclusive of all other items in the specified context menu.</param>
        public void SetItemEnabled(Tool tool, int topMenuId, int subMenuId, bool enabled, bool exclusive)
        {
            // Both enabled and exclusive are passed through unchanged; when detached, nothing
            // changes and nothing is reported.
            if (IsAttached)
            {
                WorkerImports.PS_MenuSetItemEnabled(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId, enabled, exclusive);
            }
        }
        /// <summary>
        /// Gets a Boolean value indicating whether the context menu item is visible.
        /// </summary>
        /// <param name="tool">The tool to query.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to query. Specify 0 to query an item in the top level of the menu.</param>
        /// <param name="subMenuId">The unique ID for the submenu item to query (or the top level menu item if TopMenuId = 0).</param>
        public bool GetItemVisible(Tool tool, int topMenuId, int subMenuId)
        {
            // Defaults to false, so a detached menu reports every item as hidden.
            bool retVal = false;
            if (IsAttached)
            {
                retVal = WorkerImports.PS_MenuGetItemVisible(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId);
            }
            return retVal;
        }
        /// <summary>
        /// Sets the visible state of a context menu item.
        /// </summary>
        /// <param name="tool">The tool to change.</param>
        /// <param name="topMenuId">The unique ID of the top level menu item to change.
        /// Specify 0 to change an item in the top level of the menu.</param>
        /// <param name="subMenuId">The unique ID for the submenu item to change (or the top level menu item if TopMenuId = 0).</param>
        /// <param name="visible">A Boolean value indicating whether the menu item is visible.</param>
        /// <param name="exclusive">A Boolean value indicating whether to make the menu item visible exclusive of all other items in the specified context menu.</param>
        public void SetItemVisible(Tool tool, int topMenuId, int subMenuId, bool visible, bool exclusive)
        {
            // Both visible and exclusive are passed through unchanged; when detached, the call is
            // skipped silently like every other setter here.
            if (IsAttached)
            {
                WorkerImports.PS_MenuSetItemVisible(_viewPointer, Menu.Toolbar, tool, topMenuId, subMenuId, visible, exclusive);
            }
        }
    }
}
