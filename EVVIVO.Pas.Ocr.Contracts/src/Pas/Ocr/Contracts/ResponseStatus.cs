/*
 * Pairs an OK or ERROR code with an optional message, set only through the constructor.
 */
using System;

namespace EVVIVO.Pas.Ocr.Contracts
{
    public class ResponseStatus
    {
        public enum Status
        {
            OK = 0,
            ERROR = 1
        }
        Status Stat;
        String Message;

        public ResponseStatus(Status status, String message = null)
        {
            Stat = status;
            Message = message;
        }

        /// <summary>
        /// Yields OK with no message; OcrResponse falls back to it when given no status.
        /// </summary>
        public static ResponseStatus Default()
        {
            return new ResponseStatus(ResponseStatus.Status.OK);
        }
    }
}
