/*
 * Delivers an OCR result, already reduced to confidence and text by OcrResponseDTO. EventId is
 * preset.
 */
namespace WebCapture.Contracts.Events
{
   using System;
   using Ocr;

   public class OcrCompletedEvent : IEvent
   {
      public Guid InstanceId { set; get; }

      public OcrResponseDTO OcrResponse { set; get; }

      public WebCaptureEvent EventId { set; get; } = WebCaptureEvent.OcrCompletedEvent;
   }
}
