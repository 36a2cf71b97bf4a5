/*
 * Holds email metadata such as addresses, subject, dates, attachment count, importance and
 * sensitivity as settable properties, with no logic of its own. LMConverter returns a fresh empty
 * instance when it has no file container.
 */
namespace EVVIVO.FileConvert.AsposeFileConvert.LegacyMessage
{
    using System;
    using global::Contracts.MSGConvert;
    using EVVIVO.FileConvert.Contracts;
    using MSGConvert = global::Contracts.MSGConvert;

    public class LMFileMetadata : IMSGFileMetadata
    {
        #region Properties
        public FileType FileType { get; set; }
        public string Title { get; set; }
        public string Subject { get; set; }
        public string To { get; set; }
        public string From { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public DateTime SentOn { get; set; }
        public DateTime ReceivedTime { get; set; }
        public int AttachCount { get; set; }
        public MSGConvert.MessageImportance Importance { get; set; }
        public MSGConvert.MessageSensitivity Sensitivity { get; set; }
        #endregion
    }
}
