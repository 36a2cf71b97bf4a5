using System.Collections.Generic;

namespace WebCapture.Contracts.Events
{
    public class GetBatchesUploadProgressEvent: IEvent
    {
        public WebCaptureEvent EventId { get; set; } = WebCaptureEvent.GetBatchesUploadProgressEvent;

        public List<IUploadProgress> BatchesUploadProgress { get; set; }
    }
}
