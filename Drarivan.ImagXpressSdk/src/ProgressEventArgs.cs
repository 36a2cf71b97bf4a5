/*
 * Wraps one progress report from the imaging worker for the Progress event. The report sits in a
 * ProgressEventInfo, and every public property returns one of its fields without computation. The
 * internal constructor pairs a report with the ImageX it concerns. The public one builds an empty
 * report with no image, zero progress, no operation and an Ok result.
 */
using System;
using System.IO;
using System.Drawing;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;


namespace Drarivan.ImagXpressSdk
{
	/// <summary>
	///	**Summary**
	///	The ProgressEventArgs object is used for reporting the Progress event.
	///	</summary>
	///	<remarks>The Progress event is for reporting possible Progress during timeconsuming operations.
	///	Certain operations may send you one progress report and others may send dozens. The progress
	///	events are reported on the same worker thread that created the event.
	///	
	///	With all the various operations possible, you are assured to receive one Progress report of
	///	100 percent done.
	///	
	///	Each progress report contains Operation, IsAsync (indicates if the reported operation is part of
	///	an asynchronous path, i.e. AcquirePage(...)), BytesProcessed, TotalBytes, PercentDone,
	///	IsComplete (indicates this is the final progress report for the operation), and the reported
	///	Result, which is mostly internally used as a filter.
	///	
	///	The ImageXView control uses the Progress Event to update its own status bar if the
	///	StatusBar property is set to True. In addition, the ImageXView has a ShowProgressBar
	///	property to control the display of its own internal progress bar.
	///	
	///	ImageXView uses filtering logic to not spam your application with many progress reports.
	///	ImageXView does not report progress if any of the following rules match:
	///		1.	Said operation is Async, not complete, and replacing the previous progress report
	///			would be acceptable. This filter portion exists due to uncertainty of when the
	///			Async operation will be serviced.
	///		2.	Said operation is Sync and a "barber pole" type feedback can instead be created.
	///			This filter applies to sync operations causing progress events whose total byte count
	///			is unknown, i.e. loading from a not-just-opened-stream.
	///		3.	Said operation is reporting its final progress and there was no need to insert
	///			'barber pole' feedback.
	///		4.	The difference between the last progress report and this new progress report operation
	///			are not sufficient to warrant full blown progress dialog feedback. This applies to Sync
	///			operations only.
	///	</remarks>
	///	<example>
	///	Create an event that handles the Progress event.
	///	<code lang="CS">
	///	imagXView1.ImageX.Progress+=new Drarivan.ImagXpressSdk.Progress(imageX1_Progress);
	///	
	///	private void imageX1_Progress(object sender, Drarivan.ImagXpressSdk.ProgressEventArgs e)
	///	{
	///		progressBar1.Value = e.PercentDone;
	///	}
	///	</code>
	///	</example>

	public class ProgressEventArgs : System.EventArgs
	{
		/// <summary>
		/// Holds the raw report; nothing in this class changes it after construction, so each
		/// property returns what the worker sent.
		/// </summary>
		private ProgressEventInfo _eventInfo;
		/// <summary>
		/// Null for instances made with the public constructor.
		/// </summary>
		private ImageX _image;

		/// <summary>
		///	**Summary**
		///	Default constructor for ProgressEventArgs.
		///	</summary>
		///	<remarks>The default constructor for the ProressEventArgs object.
		///	</remarks>
		public ProgressEventArgs()
		{
			Initialize();
		}

		private void Initialize()
		{
			this._image = null;
			// Neutral values: not async, not done, nothing processed, 0 percent, Operation.None,
			// and Result.Ok stored as its integer value.
			this._eventInfo.async = false;
			this._eventInfo.bytesProcessed = 0;
			this._eventInfo.done = false;
			this._eventInfo.error = (int)ImagXpressSdk.Result.Ok;
			this._eventInfo.operation = ImagXpressSdk.Operation.None;
			this._eventInfo.percent = 0;
		}

		internal ProgressEventArgs(ImageX image, ProgressEventInfo eventInfo)
		{
			this._image = image;
			// Stored as given; nothing checks that the report belongs to this image.
			this._eventInfo = eventInfo;
		}

		/// <summary>
		///	**Summary**
		///	The ImageX object the progress is reported for.
		///	</summary>
		///	<remarks>The Image property references the ImageX object the progress is reported for.
		///	</remarks>
		public ImageX Image
		{
			get
			{
				return _image;
			}
		}

		/// <summary>
		///	**Summary**
		///	Gets the Operation the progress is being reported for.
		///	</summary>
		///	<remarks>The Operation property gets the operation that the progress event is being reported for.
		///	Certain operations will report back multiple progress reports. Riff files, Pcx files,
		///	Bmp files, PrintPage(), and all of the TagX processing can all report many progress reports.
		///	Other operations only back a few progress events.
		///	</remarks>
		public Drarivan.ImagXpressSdk.Operation Operation
		{
			get
			{
				return _eventInfo.operation;
			}
		}

		/// <summary>
		///	**Summary**
		///	The current number of bytes completed for this operation.
		///	</summary>
		///	<remarks>The BytesProcessed property holds the current number of bytes completed for
		///	this operation.
		///	
		///	A special case arrises for certain operations, such as manual serialization,
		///	legacy serialization, File-Open, Stream-Open. All of these value operations allow the
		///	underlying image type to determine how much information is really needed. Once the
		///	image determines how many bytes will be really processed, a doubling algorithm is employed
		///	to indicate this new worst case 'total bytes'. This way the progress dialog may jump back
		///	and forth between different percentages up until the worst case percentages. This may
		///	affect outcomes of calculations.
		///	</remarks>
		public int BytesProcessed
		{
			get
			{
				// With TotalBytes a handler can work out its own ratio, for example 512 of 2048
				// bytes is 25 percent. TotalBytes can be zero, so test it before dividing.
				return _eventInfo.bytesProcessed;
			}
		}

		/// <summary>
		///	**Summary**
		///	The estimated total number of bytes.
		///	</summary>
		///	<remarks>The TotalBytes property holds the estimated total number of bytes needing processing.
		///	This value can sometimes be zero, which implies a total progress is unknowable.
		///	</remarks>
		public int TotalBytes
		{
			get
			{
				return _eventInfo.totalBytes;
			}
		}

		/// <summary>
		///	**Summary**
		///	The best calculation of the Percentage of completion for an operation.
		///	</summary>
		///	<remarks>The PercentDone property holds the best calculation of the percentage of completion for the
		///	operation as long as this is not Async. If the operation is Async, calculation of progress percentage
		///	may be too ambiguous to report. If this is the case, the calculation of progress percentage is not
		///	done.
		///	</remarks>
		public int PercentDone
		{
			get
			{
				// Passed through exactly as reported, not recomputed from BytesProcessed and
				// TotalBytes.
				return _eventInfo.percent;
			}
		}

		/// <summary>
		///	**Summary**
		///	Determines if the operation is complete.
		///	</summary>
		///	<remarks>The IsComplete property determines if the operation is complete. Although this might not
		///	necessarily mean the progress report is the final (100% done) report the UI may wish to service,
		///	it is still indication that future calculations performed with the BytesProcessed and TotalBytes
		///	properties are not accurate.
		///	</remarks>
		public bool IsComplete
		{
			get
			{
				return _eventInfo.done;
			}
		}

		/// <summary>
		///	**Summary**
		///	Determines whether or not the progress reports are being sent asynchronously.
		///	</summary>
		///	<remarks>The IsAsync property will determine whether or not the progress reports are being sent asynchronously.
		///	</remarks>
		public bool IsAsync
		{
			get
			{
				return _eventInfo.async;
			}
		}

		/// <summary>
		///	**Summary**
		///	Not currently used.
		///	</summary>
		///	<remarks>Currently, the Result property is not used and returns an Int value but could be updated
		///	in future releases.
		///	</remarks>
		public Int32 Result
		{
			get
			{
				// The raw error code as an integer; compare it with (int)Result.Ok, the value the
				// public constructor stores.
				return _eventInfo.error;
			}
		}
	}
}
