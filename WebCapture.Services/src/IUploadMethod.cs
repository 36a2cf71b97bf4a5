/*
 * Upload contract: check a queued file's availability, then upload it with a cancellation
 * callback.
 */
using WebCapture.Contracts;

namespace WebCapture.Services
{
	public interface IUploadMethod
	{
		bool TestAvailibility(IQueuedUpload queuedFile);
		void Upload(IQueuedUpload queuedFile, System.Func<bool> shouldCancel);
	}
}
