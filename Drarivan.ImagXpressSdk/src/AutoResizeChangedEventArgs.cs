using System;

namespace Drarivan.ImagXpressSdk
{
	/// <summary>
	/// Provides data for the <see cref="ImagXpress.AutoResizeChanged">ImagXpress.AutoResizeChanged</see> event.
	/// </summary>
	public class AutoResizeChangedEventArgs : EventArgs
	{		   
		private AutoResizeType _oldValue = AutoResizeType.CropImage;

		private AutoResizeType _newValue = AutoResizeType.CropImage;		
	
		public AutoResizeChangedEventArgs()
			: base()
		{}

		internal AutoResizeChangedEventArgs(AutoSizeChangedEventInfo eventInfo)
		{
			_newValue = eventInfo.newValue;
			_oldValue = eventInfo.oldValue;
		}

		/// <summary>
		/// Gets the type of AutoResize state the control will move to
		/// </summary>
		public AutoResizeType NewValue
		{
			get { return _newValue; }
		}

		/// <summary>
		/// Gets the type of AutoResize state the control is currently in
		/// </summary>
		public AutoResizeType OldValue
		{
			get { return _oldValue; }
		}
	}
}
