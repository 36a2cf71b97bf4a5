/*
 * Message setting a document's content type, display name and metadata fields in a named batch,
 * plus an IndexUser string. BatchName, DocumentId, ContentTypeId and Metadata match the leading
 * parameters of IBatchProcessor.SetDocumentMetadata.
 */
using WebCapture.Contracts.Structure;
using System;
using System.Collections.Generic;

namespace WebCapture.Contracts.Commands
{
    public class SetDocumentMetadataCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public string BatchName { get; set; }
        public Guid DocumentId { get; set; }
        public string ContentTypeId { get; set; }
        public string ContentTypeDisplayName { get; set; }
        public List<MetadataField> Metadata { get; set; }
        public string IndexUser { get; set; }
        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.SetDocumentMetadataCommand;
    }
}
