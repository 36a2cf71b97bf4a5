/*
 * Message asking to split a document at PageId, with a ContentTypeId and a Metadata list. Its
 * fields match the IBatchProcessor.SplitDocument overload that also takes metadata.
 */
using WebCapture.Contracts.Structure;
using System;
using System.Collections.Generic;
namespace WebCapture.Contracts.Commands
{
    public class SplitDocumentCommand : ICommand
    {
        public Guid InstanceId { get; set; }
        public string BatchName { get; set; }
        public Guid DocumentId { get; set; }
        public Guid PageId { get; set; }
        public string ContentTypeId { get; set; }
        public List<MetadataField> Metadata { get; set; }

        public WebCaptureCommand Command { get; set; } = WebCaptureCommand.SplitDocumentCommand;
    }
}
