/*
 * Builds message metadata from an Aspose.Email MapiMessage and the stream it was read from. The
 * To, CC and BCC fields come from one shared recipient collection, filtered by recipient type.
 * Sent and received times come straight from MAPI properties. The attachment count counts only the
 * attachments that GetVisibleAttachments keeps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aspose.Email.Mapi;
using EVVIVO.FileConvert.Contracts;
using Contracts.MSGConvert;
using System.IO;

namespace AsposeFileConvert.MSG
{
    public static class MSGUtility
    {
        public static IMSGFileMetadata GetMSGMetada(MapiMessage message, FileStream msgStream)
        {
            if (message == null)
            {
                // A null message yields default-valued metadata instead of null.
                return new EVVIVO.FileConvert.AsposeFileConvert.MSG.MSGFileMetadata();
            }
            // Importance is not assigned here, so it keeps the metadata type's default.
            return new EVVIVO.FileConvert.AsposeFileConvert.MSG.MSGFileMetadata()
            {
                FileType = FileType.Msg,
                Title = msgStream != null && !string.IsNullOrWhiteSpace(msgStream.Name) ? Path.GetFileNameWithoutExtension(msgStream.Name) : string.Empty,
                Subject = message.Subject,
                To = ConvertToEmailList(message.Recipients, MapiRecipientType.MAPI_TO),
                From = message.SenderEmailAddress,
                CC = ConvertToEmailList(message.Recipients, MapiRecipientType.MAPI_CC),
                BCC = ConvertToEmailList(message.Recipients, MapiRecipientType.MAPI_BCC),
                SentOn = message.ClientSubmitTime,
                ReceivedTime = message.DeliveryTime,
                AttachCount = GetAttachmentCount(message),
                Sensitivity = GetMessageSensitivity(message)
            };
        }

        /// <summary>
        /// The null check on Attachments comes first because GetVisibleAttachments returns null in
        /// that case, and .Count would then fail.
        /// </summary>
        public static int GetAttachmentCount(MapiMessage message)
        {
            if (message == null || message.Attachments == null)
            {
                return 0;
            }
            return GetVisibleAttachments(message).Count;
        }

        /// <summary>
        /// None maps to Normal, and Personal and Private map directly; any other value keeps
        /// Normal.
        /// </summary>
        public static MessageSensitivity GetMessageSensitivity(MapiMessage message)
        {
            MessageSensitivity messageSensitivity = MessageSensitivity.Normal;
            if (message != null)
            {
                switch (message.Sensitivity)
                {
                    case Aspose.Email.Storage.Pst.MapiSensitivity.None:
                        messageSensitivity = MessageSensitivity.Normal;
                        break;
                    case Aspose.Email.Storage.Pst.MapiSensitivity.Personal:
                        messageSensitivity = MessageSensitivity.Personal;
                        break;
                    case Aspose.Email.Storage.Pst.MapiSensitivity.Private:
                        messageSensitivity = MessageSensitivity.Private;
                        break;
                }
            }
            return messageSensitivity;
        }

        public static string ConvertToEmailList(MapiRecipientCollection recipients, MapiRecipientType recipientType)
        {
            string emailList = "";
            if (recipients != null && recipients.Count > 0)
            {
                foreach (MapiRecipient recipient in recipients)
                {
                    if (recipient.RecipientType == recipientType)
                    {
                        // A semicolon goes in only after non-blank text, so the list never starts
                        // with a separator.
                        if (!string.IsNullOrWhiteSpace(emailList))
                        {
                            emailList += ";";
                        }
                        emailList += recipient.EmailAddress;
                    }
                }
            }
            return emailList;
        }

        /// <summary>
        /// Drops every attachment whose PR_ATTACHMENT_HIDDEN property is present and true, and
        /// every one whose property 0x7FFD0003L is present and equal to 8. An attachment lacking a
        /// property passes that test. Returns null, not an empty list, when the message has no
        /// attachment collection.
        /// </summary>
        public static List<MapiAttachment> GetVisibleAttachments(MapiMessage message)
        {
            return message.Attachments == null ? null
                : message.Attachments
                .Where(x => (!x.Properties.Keys.Contains(MapiPropertyTag.PR_ATTACHMENT_HIDDEN) || !x.Properties[MapiPropertyTag.PR_ATTACHMENT_HIDDEN].GetBoolean()) &&
                            (!x.Properties.Keys.Contains(0x7FFD0003L) || x.Properties[0x7FFD0003L].GetInt32() != 8))
                .ToList();
        }
    }
}
