using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;
using System.Runtime.InteropServices;
using Drarivan.HdibMethods;

namespace Drarivan.BarcodeXpressSdk
{
	/// <summary>
	/// Summary description for BarcodeXpress.
	/// </summary>
	[ToolboxBitmap(typeof(BarcodeXpress), "BX.ico")]
    public class BarcodeXpress : Component
	{

		#region Private Data Members
		private const int USELESS_PARAM = 17;
		private bool disposed = false;
		private const int CONTROL_TYPE_DotNet = 0;

	    public Writer writer; 
        public Reader reader; 
        private Licensing licensing;

        internal IntPtr BarcodeId = new IntPtr();

        private IntPtr PegLicenseId = new IntPtr();
        private IntPtr pBarcodeId = new IntPtr();

        private IntPtr WorkspaceId = new IntPtr();

        internal WorkerImports.DesignRunProc ptrDesignRun;

		#endregion

		#region Public Functions

		/// <summary>
		/// Constructor
		/// </summary>
		public BarcodeXpress()
		{
           
            //load the worker dll if not already loaded
            int retVal = 0;
            WorkerImports.LoadWorkerDllFromResource();

            //set the runtime value
			int RunTimeTemp;
			if(DesignMode)
				RunTimeTemp = 0;
			else
				RunTimeTemp = 1;


            ptrDesignRun = new WorkerImports.DesignRunProc(OnDesignRun);

            //initialize the workspace.
            retVal = WorkerImports.WorkerInitialize(out WorkspaceId, "BarcodeXpress12", CONTROL_TYPE_DotNet, ptrDesignRun, IntPtr.Zero);
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);

            retVal = WorkerImports.WorkerInitializeBarcode(WorkspaceId, out pBarcodeId);
            BarcodeId = pBarcodeId;
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);

            //set the run time value
            retVal = WorkerImports.WorkerSetRunTime(BarcodeId, RunTimeTemp);
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);
        
            retVal = WorkerImports.WorkerInitialize2(WorkspaceId, out PegLicenseId);
            if(retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);

            //create our new barcode class instances
            this.licensing = new Licensing(this.BarcodeId);
            this.writer = new Writer(this);
            this.reader = new Reader(this.BarcodeId);

            
		}

		~BarcodeXpress()
		{
			Dispose(false);
		}

		/// <summary>
		/// Used to free any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (!disposed)
			{
				try
				{
                    if (disposing && this.writer != null)
                    {
                        writer.Dispose();
                        this.writer = null;
                    }

                    if (BarcodeId != IntPtr.Zero)
                    {
                        
                        int retVal = 0;

                        //destroy the barcode and workspace
                        retVal = WorkerImports.WorkerDestroyBarcode(BarcodeId);
                        //mark the barcode address as null so we don't try and destory it again
                        BarcodeId = IntPtr.Zero;

                        if(retVal !=0)
                            ErrorHandler.HandleBarcodeError( retVal );
                        
                        retVal = WorkerImports.WorkerDestroyWorkspace(this.WorkspaceId);

                        if(retVal != 0)
                            ErrorHandler.HandleBarcodeError(retVal);
                    }

                    //unload the dll
                    WorkerImports.UnloadWorkerDll();
                    
                }
				finally 
				{
					base.Dispose(disposing);
					this.disposed=true;
				}

				GC.KeepAlive(this);
			}
		}

        
        /// <summary>
        /// Show default About box
        /// </summary>
        [Category("BarcodeXpress")]
        public void AboutBox()
        {
            Common.Net.AboutBox aboutBox = null;
            try
            {
                aboutBox = new Common.Net.AboutBox();
                aboutBox.ShowDialog();
            }
            finally
            {
                if (aboutBox != null)
                    aboutBox.Dispose();
            }
        }

		/// <summary>
		/// This property is use to turn debugging on and off.  Turn this property
		/// on and the Debug Log File will get populated with debugging messages
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Debug
		{
			get 
			{
                int retVal = 0;
                int returnVal = 0;
                retVal = WorkerImports.WorkerGetDebug(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                return Convert.ToBoolean(returnVal);
			}
			set 
			{
                int retVal = 0;
                retVal = WorkerImports.WorkerSetDebug(BarcodeId, Convert.ToInt32(value));
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
			}
		}

		/// <summary>
		/// This property allows the debug log file to be changed.  Messages
		/// will be written to this file if Debug property is true
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public String DebugLogFile
		{
			get 
			{
                int retVal = 0;
				String tempString = "";
                IntPtr retString;

                retVal = WorkerImports.WorkerGetDebugLogFile(BarcodeId, out retString);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
				tempString = Marshal.PtrToStringUni(retString);
				return tempString;
			}
			set 
			{
                int retVal = 0;
                retVal = WorkerImports.WorkerSetDebugLogFile(BarcodeId, value);
                if(retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
			}
		}
		
		/// <summary>
		/// This property can filter the debug messages written to the debug file.
		/// Possible values are Off, fcbs, params, or all.  Off will result in no debug
		/// messages written.... fcbs will result in only function entry and exit messages
		/// being written.... params will result in FCBs and function parameters and return
		/// values being written.... all will write function entry and exit, parameter,
		/// return values, and low level debug messages.
		/// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Obsolete("Use DebugErrorLevel")]
		public ErrorLevelInfo ErrorLevel
		{
			get 
			{
                int retVal = 0;
                int returnVal = 0;
                retVal = WorkerImports.WorkerGetErrorLevel(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
				return (ErrorLevelInfo)returnVal;
			}
			set 
			{
                int retVal = 0;
                retVal = WorkerImports.WorkerSetErrorLevel(BarcodeId, (int)value);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
			}
		}

	    /// <summary>
        /// Debug option to write parameters, return values, etc. to debug log
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ErrorLevelInfo DebugErrorLevel
	    {
	        get
	        {
                int retVal = 0;
                int returnVal = 0;
                retVal = WorkerImports.WorkerGetErrorLevel(BarcodeId, out returnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
                return (ErrorLevelInfo)returnVal;
	        }

	        set
	        {
                int retVal = 0;
                retVal = WorkerImports.WorkerSetErrorLevel(BarcodeId, (int)value);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);
	        }
	    }

	    [Browsable(true)]
        public string Performance
	    {
	        get
	        {
                int retVal = 0;
                string returnVal = "";
                IntPtr retString;

                retVal = WorkerImports.WorkerGetPerformance(BarcodeId, out retString);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);

                returnVal = Marshal.PtrToStringUni(retString);

                return returnVal;
	        }
	    }

        /// <summary>
        /// Enhance Functionality 
        /// </summary>
        [Browsable(false)]
	    public Licensing Licensing
	    {
	        get
	        {
                return licensing;
	        }

	    }


        bool OnDesignRun(IntPtr dwID)
        {
            if (DesignMode == true)
                return true;
            else
                return false;
        }
        
        /// <summary>
        /// Reads the barcode values in from a stream
        /// </summary>
        /// <param name="streamIn">Barcode value</param>
        [Browsable(true)]
        public void ReadFromStream(String streamIn)
        {
            int retVal = WorkerImports.WorkerBarcodeReadFromStream(BarcodeId, streamIn);
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);
        }

        /// <summary>
        /// Writes the barcode class instance values to a stream
        /// </summary>
        [Browsable(true)]
        public String WriteToStream()
        {
            int retVal;
            String returnVal = "";
            IntPtr streamPtr;

            retVal = WorkerImports.WorkerBarcodeWriteToStream(BarcodeId, out streamPtr);
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);
                        
            returnVal = Marshal.PtrToStringUni(streamPtr);

            return returnVal;
        }


		#endregion

    }
}
