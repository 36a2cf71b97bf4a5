/*
 * Reports a toolbar context-menu event: the tool, the top-level and submenu item IDs, and two user
 * integers, all read from one MenuEventInfo value. The internal constructor takes that value
 * whole, the public one fills it with neutral defaults, and every property is a read-only view of
 * one of its fields.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for toolbar context menu events.
    /// </summary>
    public class ToolbarContextMenuEventArgs : System.EventArgs
    {
        private MenuEventInfo _eventInfo;

        /// <summary>
        /// Initializes ToolbarContextMenuEventArgs instance.
        /// </summary>
        public ToolbarContextMenuEventArgs()
        {
            // Defaults are Tool.None, Menu.Toolbar and zero for both menu IDs and both user
            // fields, so a default instance names no tool and no item.
            Initialize();
        }
        private void Initialize()
        {
            _eventInfo.tool = Tool.None;
            _eventInfo.menu = Menu.Toolbar;
            _eventInfo.topMenuId = 0;
            _eventInfo.subMenuId = 0;
            _eventInfo.user1 = 0;
            _eventInfo.user2 = 0;
        }

        /// <summary>
        /// Stores the record exactly as received; no field is checked, so the properties return
        /// whatever the record held.
        /// </summary>
        internal ToolbarContextMenuEventArgs(MenuEventInfo eventInfo)
        {
            _eventInfo = eventInfo;
        }

        /// <summary>
        /// Gets the current tool.
        /// </summary>
        public Tool Tool
        {
            get { return _eventInfo.tool; }
        }
        /// <summary>
        /// Gets the unique ID of top level menu item.
        /// </summary>
        public int TopMenuId
        {
            get { return _eventInfo.topMenuId; }
        }
        /// <summary>
        /// Gets the unique ID of sub menu item.
        /// </summary>
        public int SubMenuId
        {
            get { return _eventInfo.subMenuId; }
        }
        /// <summary>
        /// Gets user field 1.
        /// </summary>
        public int User1
        {
            get { return _eventInfo.user1; }
        }
        /// <summary>
        /// Gets user field 2.
        /// </summary>
        public int User2
        {
            get { return _eventInfo.user2; }
        }

    }
}
