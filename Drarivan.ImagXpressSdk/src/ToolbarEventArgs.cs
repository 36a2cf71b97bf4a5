/*
 * Reports a toolbar event with the active tool and two user integers, all read from a
 * ToolbarEventInfo record. The public constructor sets Tool.None and zeros, and the internal one
 * keeps the record it is given.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for toolbar events.
    /// </summary>
    public class ToolbarEventArgs : System.EventArgs
    {
        private ToolbarEventInfo _eventInfo;

        /// <summary>
        /// Initializes ToolbarEventArgs instance.
        /// </summary>
        public ToolbarEventArgs()
        {
            Initialize();
        }
        private void Initialize()
        {
            _eventInfo.tool = Tool.None;
            _eventInfo.user1 = 0;
            _eventInfo.user2 = 0;
        }

        /// <summary>
        /// No validation is done; the properties return the record's fields unchanged.
        /// </summary>
        internal ToolbarEventArgs(ToolbarEventInfo eventInfo)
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
        /// Gets User field 1.
        /// </summary>
        public int User1
        {
            get { return _eventInfo.user1; }
        }
        /// <summary>
        /// Gets User field 2.
        /// </summary>
        public int User2
        {
            get { return _eventInfo.user2; }
        }

    }
}
