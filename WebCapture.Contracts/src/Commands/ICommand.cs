/*
 * Common shape of every command message: a WebCaptureCommand tag naming the operation and an
 * InstanceId Guid. Each command class in this namespace implements it, and most preset Command to
 * their own enum value. ICommandProcessor.ProcessCommand takes this tag beside the raw message
 * string.
 */
using System;

namespace WebCapture.Contracts.Commands
{
    public interface ICommand
    {
        WebCaptureCommand Command { get; set; }
        Guid InstanceId { get; set; }
    }

    /// <summary>
    /// Member values are implicit by position: GetImageThumbnailCommand is 0,
    /// GetImagePreviewCommand 1 and ImageRotateCommand 2. Inserting or reordering members renumbers
    /// every later one and changes what any stored or numeric value means.
    /// </summary>
    public enum WebCaptureCommand { GetImageThumbnailCommand, GetImagePreviewCommand, ImageRotateCommand, ImageDeleteCommand, ImportScanCommand, ImageReorderCommand, GetWorkingBatchCommand, SyncBatchCommand, SetDocumentMetadataCommand, AddBatchCommand, GetAllBatchesCommand, RequestApplicationVersionCommand, SplitDocumentCommand, DocumentDeleteCommand, CopyDocumentCommand, ImageCopyCommand, AddDocumentCommand, ImportFileCommand, GetBatchesUploadProgressCommand, ShowScannerConfigurationDialogCommand, GetScannerSettingsCommand, SetScannerSettingsCommand, ReleaseBatchCommand, GetAvailableScannersCommand, OpenBatchCommand, DeleteBatchCommand, StopBatchCommand, OcrRegionCommand, DeleteImagesCommand, MoveImagesCommand, GetBarcodeDetectionsCommand, SetBarcodeDetectionsCommand, GetSeparationSettingsCommand, SetSeparationSettingsCommand, GetPopulationSettingsCommand, SetPopulationSettingsCommand, GetPageRemovalSettingsCommand, SetPageRemovalSettingsCommand, GetWindowsCommand, CaptureScreenShotCommand, ExportDocumentCommand, OpenExportedDocumentCommand, SnipRegionCommand }
}
