using System;

namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Passes the licence data of an ImagXpress workspace to the worker.
    /// </summary>
    public class Licensing
    {
        private IntPtr _worker;

        public Licensing(IntPtr worker)
        {
            _worker = worker;
        }

        public void SetSolutionName(string solutionName)
        {
            Result result = WorkerImports.IX_SetSolutionName(_worker, solutionName);
            if (result != Result.Ok)
                ErrorHandler.HandleError(this, result);
        }

        public void SetSolutionKey(long pw1, long pw2, long pw3, long pw4)
        {
            Result result = WorkerImports.IX_SetSolutionKey(_worker, (uint)pw1, (uint)pw2, (uint)pw3, (uint)pw4);
            if (result != Result.Ok)
                ErrorHandler.HandleError(this, result);
        }

        public void SetOEMLicenseKey(string oemLicenseKey)
        {
            Result result = WorkerImports.IX_SetOEMLicenseKey(_worker, oemLicenseKey);
            if (result != Result.Ok)
                ErrorHandler.HandleError(this, result);
        }
    }
}
