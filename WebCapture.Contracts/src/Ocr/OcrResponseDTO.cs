/*
 * Reduces an OCR worker response to its confidence and text.
 */
namespace WebCapture.Contracts.Ocr
{
   using EVVIVO.Ocr.Pas.Worker;

   public class OcrResponseDTO 
   {
      public float Confidence { set; get; }

      public string Text { set; get; }

      public OcrResponseDTO(OcrResponse ocrResponse)
      {
         // If the response or its Result is null, nothing is copied, so Confidence stays 0 and
         // Text stays null.
         if (ocrResponse != null && ocrResponse.Result != null) {
            this.Confidence = ocrResponse.Result.Confidence;
            this.Text = ocrResponse.Result.Text;
         }
      }
   }
}
