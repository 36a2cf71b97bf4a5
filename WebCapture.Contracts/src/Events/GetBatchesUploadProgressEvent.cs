/*
 * Event carrying per-batch upload progress; EventId defaults to its matching event kind.
 */
using System.Collections.Generic;

namespace WebCapture.Contracts.Events
{
    public class GetBatchesUploadProgressEvent: IEvent
    {
        public System.Guid InstanceId { get; set; }
        public WebCaptureEvent EventId { get; set; } = WebCaptureEvent.GetBatchesUploadProgressEvent;

        /// <summary>
        /// Null until assigned, since no list is created here.
        /// </summary>
        public List<IUploadProgress> BatchesUploadProgress { get; set; }
    }
}
