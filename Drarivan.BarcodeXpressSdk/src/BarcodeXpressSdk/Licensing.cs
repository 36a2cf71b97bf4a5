/*
 * Exposes the evaluation and license settings of one native barcode instance, chosen by the handle
 * given to the constructor. Every member forwards to a WorkerImports call on that handle. Where a
 * call's status is checked, a nonzero status goes to ErrorHandler.HandleBarcodeError, which throws
 * an exception picked from the code.
 */
using System;

namespace Drarivan.BarcodeXpressSdk {
	/// <summary>
	/// Summary description for Licensing.
	/// </summary>
	public class Licensing
	{
        private IntPtr BarcodeId = IntPtr.Zero;

        public Licensing( IntPtr instanceId )
		{
            this.BarcodeId = instanceId;
        }

        public EvaluationMode EvaluationMode
        {
            get
            {
                // If the native mode is not 0, 1 or 2, none of the cases below match and the
                // getter returns TrialDialog.
                EvaluationMode returnVal = EvaluationMode.TrialDialog;
                int retVal = 0;
                int tempReturnVal = 0;
                    
                retVal = WorkerImports.WorkerGetEvalMode(BarcodeId, out tempReturnVal);
                if (retVal != 0)
                    ErrorHandler.HandleBarcodeError(retVal);

                switch(tempReturnVal)
                {
                    case 0:
                        returnVal = EvaluationMode.TrialDialog;
                        break;

                    case 1:
                        returnVal = EvaluationMode.Timeout;
                        break;

                    case 2:
                        returnVal = EvaluationMode.Watermark;
                        break;
                }
                
                return returnVal;
            }

            set
            {
                // Unlike the other members, this setter does not pass the native status to
                // ErrorHandler.
                WorkerImports.WorkerSetEvalMode(BarcodeId, value);
            }
        }

        public void SetOEMLicenseKey(String OEMLicenseKey)
		{
            int retVal = WorkerImports.WorkerSetOEMLicenseKey(BarcodeId, OEMLicenseKey);
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);
		}

        public void SetSolutionName(String solutionName)
        {
            int retVal = WorkerImports.WorkerSetSolutionName(BarcodeId, solutionName);
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);        
        }

        public void SetSolutionKey(long pw1, long pw2, long pw3, long pw4)
        {
            // Each long is narrowed to uint. In an unchecked context only the low 32 bits are
            // passed, so 0x100000005 arrives as 5.
            int retVal = WorkerImports.WorkerSetSolutionKey(BarcodeId, (uint)pw1, (uint)pw2, (uint)pw3, (uint)pw4 );
            if (retVal != 0)
                ErrorHandler.HandleBarcodeError(retVal);                
        }
	}
}
