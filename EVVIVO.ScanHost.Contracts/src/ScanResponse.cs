/*
 * Reply message from the scan host, stored under the pipe name in PIPE_NAME. Its private
 * constructors can only be reached through static factories, one for each kind of reply: messages,
 * an error, a finished page, the end of a scan, or the scanner list. Only ScanFinished and
 * ScannerList produce Finished true; every other reply leaves it false.
 */
using System.Collections.Generic;

namespace EVVIVO.ScanHost.Contracts
{
    public class ScanResponse
    {
        public const string PIPE_NAME = "KLScanResponsePipe";

        public bool Finished { get; set; }
        public string FileName { get; set; }
        public List<ScannerInformation> Scanners { get; set; }

        public bool WasCompressed { get; set; }

        public List<string> Messages { get; set; }

        public string Error { get; set; }

        #region Constructors

        /// <summary>
        /// Not called by any factory in this class.
        /// </summary>
        private ScanResponse()
        {
            Finished = false;
        }

        private ScanResponse(string error)
        {
            Error = error;
            Finished = false;
        }

        private ScanResponse(bool finished)
        {
            Finished = finished;
        }

        private ScanResponse(bool wasCompressed, string filename)
        {
            FileName = filename;
            Finished = false;
            WasCompressed = wasCompressed;
        }

        private ScanResponse(List<ScannerInformation> scanners)
        {
            Scanners = scanners;
            Finished = true;
        }

        /// <summary>
        /// Finished is not assigned here and keeps its default of false.
        /// </summary>
        private ScanResponse(List<string> messages)
        {
            Messages = messages;
        }

        public static ScanResponse ScanMessages(List<string> messages)
        {
            return new ScanResponse(messages);
        }

        public static ScanResponse ScanError(string error)
        {
            return new ScanResponse(error);
        }

        public static ScanResponse ScanFinished()
        {
            return new ScanResponse(true);
        }

        /// <summary>
        /// The file name is optional and stays null when it is omitted.
        /// </summary>
        public static ScanResponse PageFinished(bool wasCompressed, string filename = null)
        {
            return new ScanResponse(wasCompressed, filename);
        }

        /// <summary>
        /// Marks the reply as finished, because the scanner list is a complete answer in a single
        /// message.
        /// </summary>
        public static ScanResponse ScannerList(List<ScannerInformation> scanners)
        {
            return new ScanResponse(scanners);
        }

        #endregion
    }
}
