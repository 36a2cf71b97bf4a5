/*
 * Holds the file names of the 32-bit and 64-bit worker libraries as constants.
 */
namespace Drarivan.Common
{
    internal class WorkerName
    {

        public const string workerDLL = "Drarivan.BarcodeXpress12.WorkerExports.ssm";
        public const string worker64DLL = "Drarivan.BarcodeXpress12.WorkerExports64.ssm";

        /// <summary>
        /// The private constructor stops other code from creating instances of this class.
        /// </summary>
        private WorkerName()
        { 
        }
    }
}
