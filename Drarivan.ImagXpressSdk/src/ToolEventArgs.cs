/*
 * Reports the use of a tool: which tool, what action and where, all taken from a ToolUseEventInfo
 * record. The public constructor fills in Tool.None, ToolAction.Clicked and location (0,0), and
 * the internal one keeps the record it receives.
 */
using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Represents a class for tool events.
    /// </summary>
    public class ToolEventArgs : System.EventArgs
    {
        private ToolUseEventInfo _eventInfo;

        /// <summary>
        /// Initializes ToolEventArgs instance.
        /// </summary>
        public ToolEventArgs()
        {
            Initialize();
        }
        private void Initialize()
        {
            _eventInfo.tool = Tool.None;
            _eventInfo.action = ToolAction.Clicked;
            _eventInfo.x = 0;
            _eventInfo.y = 0;
        }

        /// <summary>
        /// Keeps the record whole; Location is assembled from its x and y fields each time it is
        /// read.
        /// </summary>
        internal ToolEventArgs(ToolUseEventInfo eventInfo)
        {
            _eventInfo = eventInfo;
        }

        /// <summary>
        /// Gets the tool being used.
        /// </summary>
        public Tool Tool
        {
            get { return _eventInfo.tool; }
        }
        /// <summary>
        /// Gets the action being performed.
        /// </summary>
        public ToolAction Action
        {
            get { return _eventInfo.action; }
        }
        /// <summary>
        /// Gets the location where the tool is being used.
        /// </summary>
        public System.Drawing.Point Location
        {
            get 
            {
                // Builds a new Point on every call from the stored coordinates; for example, x 10
                // and y 20 give (10,20).
                System.Drawing.Point p = new System.Drawing.Point(_eventInfo.x, _eventInfo.y);
                return p;
            }
        }

    }
}
