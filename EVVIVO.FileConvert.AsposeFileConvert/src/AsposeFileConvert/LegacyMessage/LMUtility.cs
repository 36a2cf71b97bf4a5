/*
 * Builds message metadata from an Aspose.Email MailMessage and the stream it was loaded from.
 * GetMSGMetada fills each field by calling the helpers below, which turn recipients into
 * semicolon-joined text, take a received time from the headers, and map priority and sensitivity
 * onto the contract enums. Every helper accepts a null message and returns a neutral value: 0,
 * Normal, an empty string or the current time.
 */
using Aspose.Email;
using Contracts.MSGConvert;
using EVVIVO.FileConvert.Contracts;
using System;
using System.IO;

namespace AsposeFileConvert.LegacyMessage
{
    public static class LMUtility
    {
        public static IMSGFileMetadata GetMSGMetada(MailMessage message, FileStream msgStream)
        {
            // A null message yields a metadata object with every property at its default, not
            // null.
            if (message == null)
            {
                return new EVVIVO.FileConvert.AsposeFileConvert.MSG.MSGFileMetadata();
            }
            // Title is the stream's file name without extension, for example "report" for a
            // FileStream named C:\in\report.msg, and empty when there is no stream or name.
            return new EVVIVO.FileConvert.AsposeFileConvert.MSG.MSGFileMetadata()
            {
                FileType = FileType.Msg,
                Title = msgStream != null && !string.IsNullOrWhiteSpace(msgStream.Name) ? Path.GetFileNameWithoutExtension(msgStream.Name) : string.Empty,
                Subject = message.Subject,
                To = ConvertMailAddressesToString(message.To),
                From = message.From != null ? message.From.Address : "",
                CC = ConvertMailAddressesToString(message.CC),
                BCC = ConvertMailAddressesToString(message.Bcc),
                SentOn = message.Date,
                ReceivedTime = GetReceivedDateTime(message),
                AttachCount = GetAttachmentCount(message),
                Importance = GetMessageImportance(message),
                Sensitivity = GetMessageSensitivity(message)
            };
        }

        /// <summary>
        /// Returns the date after the last semicolon of the Received header, falling back to the
        /// local current time whenever the header is missing, ends in a semicolon or will not
        /// parse.
        /// </summary>
        public static DateTime GetReceivedDateTime(MailMessage message)
        {
            if (message != null && message.Headers != null)
            {
                string receivedHeader = message.Headers.Get("Received");
                // For a header such as "from host by relay; Tue, 1 Jan 2019 10:00:00 +0000", the
                // text after the final ';' is the date.
                int lastIndexOfDateSep = !string.IsNullOrWhiteSpace(receivedHeader) ? receivedHeader.LastIndexOf(';') : -1;
                DateTime date;
                // The length check skips a header whose last character is the semicolon, since
                // Substring would then return an empty string.
                if (lastIndexOfDateSep != -1 && receivedHeader.Length > (lastIndexOfDateSep + 1) &&
                   DateTime.TryParse(receivedHeader.Substring(lastIndexOfDateSep + 1), out date))
                {
                    return date;
                }
            }
            // The fallback is DateTime.Now, so a message without a usable header reports the
            // moment of conversion as its received time.
            return DateTime.Now;
        }

        public static int GetAttachmentCount(MailMessage message)
        {
            if (message == null || message.Attachments == null)
            {
                return 0;
            }
            return message.Attachments.Count;
        }

        /// <summary>
        /// High, Normal and Low map one to one; any other priority leaves the Normal default.
        /// </summary>
        public static MessageImportance GetMessageImportance(MailMessage message)
        {
            MessageImportance messageImportance = MessageImportance.Normal;
            if (message != null)
            {
                switch (message.Priority)
                {
                    case MailPriority.Normal:
                        messageImportance = MessageImportance.Normal;
                        break;
                    case MailPriority.High:
                        messageImportance = MessageImportance.High;
                        break;
                    case MailPriority.Low:
                        messageImportance = MessageImportance.Low;
                        break;
                }
            }
            return messageImportance;
        }

        /// <summary>
        /// Normal, Personal and Private map one to one; any other sensitivity, or a null message,
        /// gives Normal.
        /// </summary>
        public static MessageSensitivity GetMessageSensitivity(MailMessage message)
        {
            MessageSensitivity messageSensitivity = MessageSensitivity.Normal;
            if (message != null)
            {
                switch (message.Sensitivity)
                {
                    case MailSensitivity.Normal:
                        messageSensitivity = MessageSensitivity.Normal;
                        break;
                    case MailSensitivity.Personal:
                        messageSensitivity = MessageSensitivity.Personal;
                        break;
                    case MailSensitivity.Private:
                        messageSensitivity = MessageSensitivity.Private;
                        break;
                }
            }
            return messageSensitivity;
        }

        public static string ConvertMailAddressesToString(MailAddressCollection mailAddressCollection)
        {
            string addressesString = "";
            if (mailAddressCollection != null && mailAddressCollection.Count > 0)
            {
                foreach (MailAddress address in mailAddressCollection)
                {
                    // A separator is added only once the text built so far is non-blank, so blank
                    // leading addresses add no semicolon.
                    if (!string.IsNullOrWhiteSpace(addressesString))
                    {
                        addressesString += ";";
                    }
                    addressesString += address.Address;
                }
            }
            return addressesString;
        }
    }
}
