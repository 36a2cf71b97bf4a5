/*
 * Describes the header fields read from a message file, on top of the file type from
 * IFileMetadata. These are the addresses, subject, send and receive times, attachment count,
 * importance and sensitivity.
 */
using EVVIVO.ImageConvert.Contracts;
using System;

namespace Contracts.MSGConvert {
    public interface IMSGFileMetadata : IFileMetadata {
        string Title { get; set; }
        string Subject { get; set; }
        string To { get; set; }
        string From { get; set; }
        string CC { get; set; }
        string BCC { get; set; }
        DateTime SentOn { get; set; }
        DateTime ReceivedTime { get; set; }
        int AttachCount { get; set; }
        MessageImportance Importance { get; set; }
        MessageSensitivity Sensitivity { get; set; }
    }

    /// <summary>
    /// Both enums start at zero, so an unset Importance reads as Low and an unset Sensitivity as
    /// Normal.
    /// </summary>
    public enum MessageImportance { Low, Normal, High }
    public enum MessageSensitivity { Normal, Personal, Private }
}
