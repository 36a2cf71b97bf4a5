// Stands in for the paid Aspose.Email library (not served): only the members that the MSG and legacy message converters call.
// Its licence refuses, so no converter gets past its licence check; the members past it do no work.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;

namespace Aspose.Email
{
    public class License : RefusingLicense
    {
    }

    public class LoadOptions
    {
    }

    public class MsgLoadOptions : LoadOptions
    {
    }

    public class EmlLoadOptions : LoadOptions
    {
    }

    public class SaveOptions
    {
        public static SaveOptions DefaultMhtml { get; } = new SaveOptions();
    }

    public enum MailPriority
    {
        Normal,
        Low,
        High
    }

    public enum MailSensitivity
    {
        Normal,
        Personal,
        Private
    }

    public class MailAddress
    {
        public string Address { get; set; }
    }

    public class MailAddressCollection : List<MailAddress>
    {
    }

    public class Attachment
    {
        public string Name { get; set; }

        public void Save(Stream stream) => throw new NotSupportedException();
    }

    public class MailMessage : IDisposable
    {
        public MailMessage() => throw new NotSupportedException();

        public static MailMessage Load(Stream stream) => throw new NotSupportedException();

        public static MailMessage Load(string fileName) => throw new NotSupportedException();

        public string Subject { get; set; }
        public MailAddress From { get; set; }
        public MailAddressCollection To { get; }
        public MailAddressCollection CC { get; }
        public MailAddressCollection Bcc { get; }
        public DateTime Date { get; set; }
        public NameValueCollection Headers { get; }
        public MailPriority Priority { get; set; }
        public MailSensitivity Sensitivity { get; set; }
        public List<Attachment> Attachments { get; }

        public void Save(Stream stream, SaveOptions options) => throw new NotSupportedException();

        public void Save(Stream stream) => throw new NotSupportedException();

        public void Save(string fileName) => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }
}

namespace Aspose.Email.Storage.Pst
{
    public enum MapiSensitivity
    {
        None,
        Personal,
        Private
    }
}

namespace Aspose.Email.Mapi
{
    public enum MapiRecipientType
    {
        MAPI_TO,
        MAPI_CC,
        MAPI_BCC
    }

    public static class MapiPropertyTag
    {
        // The MAPI property tag of the attachment's hidden flag (property 0x7FFE, boolean).
        public const long PR_ATTACHMENT_HIDDEN = 0x7FFE000BL;
    }

    public class MapiProperty
    {
        public bool GetBoolean() => throw new NotSupportedException();

        public int GetInt32() => throw new NotSupportedException();
    }

    public class MapiRecipient
    {
        public MapiRecipientType RecipientType { get; set; }
        public string EmailAddress { get; set; }
    }

    public class MapiRecipientCollection : List<MapiRecipient>
    {
    }

    public class MapiAttachment
    {
        public string LongFileName { get; set; }
        public Dictionary<long, MapiProperty> Properties { get; } = new Dictionary<long, MapiProperty>();

        public void Save(Stream stream) => throw new NotSupportedException();
    }

    public class MapiMessage : IDisposable
    {
        public MapiMessage() => throw new NotSupportedException();

        public static MapiMessage Load(Stream stream, LoadOptions options) => throw new NotSupportedException();

        public string Subject { get; set; }
        public string SenderEmailAddress { get; set; }
        public DateTime ClientSubmitTime { get; set; }
        public DateTime DeliveryTime { get; set; }
        public Storage.Pst.MapiSensitivity Sensitivity { get; set; }
        public MapiRecipientCollection Recipients { get; }
        public List<MapiAttachment> Attachments { get; }

        public void Save(Stream stream, SaveOptions options) => throw new NotSupportedException();

        public void Save(Stream stream) => throw new NotSupportedException();

        public void Save(string fileName) => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }

    public class MapiMessageReader
    {
        public MapiMessageReader(string fileName) => throw new NotSupportedException();

        public MapiMessage ReadMessage() => throw new NotSupportedException();
    }
}
