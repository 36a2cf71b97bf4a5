using EVVIVO.Ocr.Pas.Host;
using EVVIVO.Pas.Ocr.Contracts;
using System;

namespace EVVIVO.Ocr.Pas.Worker
{
    public class OcrResponse
	{
		public const String OCR_RESPONSE_NAME = "OcrResponsePipe";
			
		//This is the result of the OCR operation, as defined by the provider of the DLL wrapper.
		public OcrContainer Result;
		
		//symbolic status which allows us to match the outcome with a pretty error message in the main app
		public ResponseStatus Status;

		//a guide to match the request against this response
		public Guid Guid;

		/// <summary>
		/// Creates a response for the given work item. When no status is supplied the default (OK) status is used.
		/// </summary>
		/// <param name="result">result of the OCR operation</param>
		/// <param name="ocrWork">the work item this response answers; its Guid is copied when present</param>
		/// <param name="status">Response status, such as OK or ERROR</param>
		public OcrResponse(OcrContainer result, OcrWork ocrWork, ResponseStatus status = null)
        {
			Result = result;
			if(ocrWork != null)
			{
				Guid = ocrWork.Guid;
			}
			if(status == null)
            {
				Status = ResponseStatus.Default();
			}
			else
            {
				Status = status;
            }
        }
	}
}
