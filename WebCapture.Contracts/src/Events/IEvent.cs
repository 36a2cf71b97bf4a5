/*
 * Common shape of event messages: a WebCaptureEvent tag and an InstanceId, mirroring the
 * tag-plus-instance pair in ICommand. ImageTransmittedQuality picks thumbnail or preview for
 * images sent through IHostCommunication.SendImage.
 */
using System;
namespace WebCapture.Contracts.Events
{
    public interface IEvent
    {
        WebCaptureEvent EventId { get; set; }
        Guid InstanceId { get; set; }
    }

    public enum ImageTransmittedQuality { Thumbnail, Preview }

    /// <summary>
    /// Values are implicit by position, with ImageRotated at 0 and ImageDeleted at 1, so reordering
    /// or inserting members renumbers the rest.
    /// </summary>
    public enum WebCaptureEvent { ImageRotated, ImageDeleted, ImageScanned, ImageTransmitted, ImageReorderedEvent, CurrentWorkingBatch, SetDocumentMetadata, GetAllBatches, RequestApplicationVersion, ImageCopiedEvent, DocumentManipulationEvent, BatchReleaseInProgressFailed, GetScannerSettings, GetAvailableScanners, OcrCompletedEvent, ScannerUnavailable, ScanStarted, ScanCompleted, ScanFailed, ImagesDeleted, GetSeparationSettings, BatchReleasedEvent, ImportStarted, ImportCompleted, ImportFailed, BatchReleaseFailed, BatchStatusChangedEvent, ScanMessages, GetBarcodeDetections, GetPopulationSettings, GetPageRemovalSettings, ImportExtFailed, GetWindowsEvent, DocumentExportedEvent, DocumentExportFailedEvent, ImageSnippedEvent, GetBatchesUploadProgressEvent }
}
