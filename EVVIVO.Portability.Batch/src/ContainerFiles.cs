using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using Ionic.Zip;

namespace EVVIVO.Portability.Batch
{
    /// <summary>
    /// The files of a document or a page: what <see cref="DocumentFiles"/> and <see cref="PageFiles"/> share.
    /// </summary>
    [DataContract]
    public abstract class ContainerFiles<TFile, TType, TInterface> : IEnumerable<TInterface>
        where TFile : ContainerFile<TType>, TInterface, new()
    {
        [DataMember]
        private List<TFile> _files = new List<TFile>();

        [DataMember]
        public String Folder { get; set; }

        public ZipFile ZipRef { get; set; }

        /// <summary>
        /// Puts the file's bytes into the container under <see cref="Folder"/>.
        /// </summary>
        public TInterface Add(string path, TType type)
        {
            var file = new TFile { Name = Path.GetFileName(path), Type = type, ZipRef = ZipRef };
            file.EntryName = Folder + file.Name;
            ZipRef.AddEntry(file.EntryName, File.ReadAllBytes(path));
            _files.Add(file);
            return file;
        }

        public IEnumerator<TInterface> GetEnumerator()
        {
            return _files.Cast<TInterface>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
