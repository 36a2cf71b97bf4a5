using System;
using System.IO;
using System.Runtime.Serialization;
using Ionic.Zip;

namespace EVVIVO.Portability.Batch
{
    /// <summary>
    /// A file kept in the container: what <see cref="DocumentFile"/> and <see cref="PageFile"/> share.
    /// </summary>
    [DataContract]
    public abstract class ContainerFile<TType>
    {
        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public TType Type { get; set; }

        /// <summary>
        /// Where the file's bytes are kept in the container.
        /// </summary>
        [DataMember]
        public String EntryName { get; set; }

        public ZipFile ZipRef { get; set; }

        public Stream FileStream
        {
            get
            {
                var stream = new MemoryStream();
                ZipRef[EntryName].Extract(stream);
                stream.Position = 0;
                return stream;
            }
        }
    }
}
