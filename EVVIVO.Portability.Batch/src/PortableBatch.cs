/*
 * Keeps a batch (name, two-level metadata and documents) as a batch.xml entry inside a zip file on
 * disk. The constructor opens the file, or creates it from an embedded empty archive, reads the
 * zip and deserializes batch.xml when the entry exists. SetRefs then gives the open ZipFile to
 * every object in the batch graph. Save rewrites batch.xml, rebuilds the whole archive in memory
 * and copies it over the file. Dispose clears those references before closing the zip and the
 * stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Ionic.Zip;
using EVVIVO.Portability.Contracts;

namespace EVVIVO.Portability.Batch
{
    public class PortableBatch : IPortableBatch, IDisposable
    {
        private String _path = "";
        /// <summary>
        /// Name of the archive entry that holds the serialized batch; it is read in the constructor
        /// and replaced on each Save.
        /// </summary>
        private readonly String BATCHXML = "batch.xml";
        /// <summary>
        /// Read/write file stream kept open for the object's lifetime; Save overwrites its contents
        /// in place.
        /// </summary>
        private Stream _stream;
        /// <summary>
        /// Starts as an empty batch and stays that way when the archive has no batch.xml entry.
        /// </summary>
        private Batch _batch = new Batch();

        /// <summary>
        /// The open archive, handed to each object in the batch graph by SetRefs.
        /// </summary>
        private ZipFile _zipRef;
        private IDocuments _documents;

        #region metadata

        /// <summary>
        /// Name, Metadata and Documents pass through to _batch, so changes to them are what Save
        /// serializes.
        /// </summary>
        public String Name
        {
            get { return _batch.Name; }
            set { _batch.Name = value; }
        }


        public IDictionary<String, IDictionary<String, String>> Metadata
        {
            get { return _batch.Metadata; }
            set { _batch.Metadata = value; }
        }

        public IDocuments Documents
        {
            get { return _batch.Documents; }
            set { _batch.Documents = value; }
        }

        #endregion

        private PortableBatch()
        {
        }

        public PortableBatch(string filePath)
        {
            _path = filePath;
            var fileinfo = new FileInfo(filePath);
            if (!fileinfo.Exists)
            {
                // A new file gets the embedded empty-container bytes so that ZipFile.Read finds a
                // valid archive.
                _stream = fileinfo.Create();
                var emptyContainerStream = new MemoryStream(EmbeddedResources.emptyContainer);
                emptyContainerStream.CopyTo(_stream);
            }
            else
            {
                _stream = fileinfo.Open(FileMode.Open, FileAccess.ReadWrite);
            }


            try
            {
            // Rewinds the stream, because copying the seed bytes leaves the position at the end.
            _stream.Position = 0;

            _zipRef = ZipFile.Read(_stream);
            {
                if (_zipRef.EntryFileNames.Contains(BATCHXML))
                {
                    var deserializer = new DataContractSerializer(typeof (Batch), GetKnownTypes());

                    // The entry is extracted to memory and rewound before ReadObject, which reads
                    // from the current position.
                    var entryStream = new MemoryStream();
                    _zipRef.Entries.SingleOrDefault(
                        entry => entry.FileName.Equals("batch.xml", StringComparison.CurrentCultureIgnoreCase))
                        .Extract(entryStream);
                    entryStream.Position = 0;
                    _batch = (Batch) deserializer.ReadObject(entryStream);
                }
            }
            }
            catch
            {
                // Releases the zip and the file handle before rethrowing, so a failed open does
                // not keep the file locked.
                if (_zipRef != null) _zipRef.Dispose();
                _stream.Dispose();
                throw;
            }

            // Runs after _batch holds its final value, so the loaded objects are linked to this
            // archive.
            SetRefs();
        }

        public void Dispose()
        {
            // References are cleared before the archive they point to is disposed.
            NullRefs();
            _zipRef.Dispose();
            _stream.Close();
            _stream.Dispose();
        }

        IEnumerable<Type> GetKnownTypes()
        {
            // Every type in this assembly marked with KnownTypeAttribute goes to the serializer,
            // so derived types in the graph can be written and read.
            return Assembly.GetExecutingAssembly().GetTypes()
                .Where(type => Attribute.IsDefined(type, typeof (KnownTypeAttribute)));
        }


        /// <summary>
        /// Walks the batch, its Documents collection, each document's Files and Pages, and each
        /// page's Files, casting each interface to its concrete class; any other implementation
        /// would throw InvalidCastException.
        /// </summary>
        internal void SetRefs()
        {
            _batch.ZipRef = _zipRef;
            ((Documents)_batch.Documents).ZipRef = _zipRef;
            foreach (var doc in _batch.Documents)
            {
                ((DocumentFiles)doc.Files).ZipRef = _zipRef;
                foreach (var df in doc.Files)
                {
                    ((DocumentFile) df).ZipRef = _zipRef;
                }
                ((Pages)doc.Pages).ZipRef = _zipRef;
                foreach (var page in doc.Pages)
                {
                    ((Page) page).ZipRef = _zipRef;
                    ((PageFiles) ((Page) page).Files).ZipRef = _zipRef;
                    foreach (var pf in ((Page) page).Files)
                    {
                        ((PageFile)pf).ZipRef = _zipRef;
                    }

                }
            }
        }

        /// <summary>
        /// Mirrors SetRefs over the same graph, setting each ZipRef to null.
        /// </summary>
        internal void NullRefs()
        {
            _batch.ZipRef = null;
            ((Documents)_batch.Documents).ZipRef = null;
            foreach (var doc in _batch.Documents)
            {
                ((DocumentFiles)doc.Files).ZipRef = null;
                foreach (var df in doc.Files)
                {
                    ((DocumentFile)df).ZipRef = null;
                }
                ((Pages)doc.Pages).ZipRef = null;
                foreach (var page in doc.Pages)
                {
                    ((Page)page).ZipRef = null;
                    ((PageFiles)((Page)page).Files).ZipRef = null;
                    foreach (var pf in ((Page)page).Files)
                    {
                        ((PageFile)pf).ZipRef = null;
                    }

                }
            }
        }

        public void Save()
        {

            //Remove existing batch.xml
            if (_zipRef.ContainsEntry(BATCHXML))
            {
                // The old entry is removed so the new one can be added under the same name.
                _zipRef.RemoveEntry(BATCHXML);
            }

            //Serialize
            var s = new DataContractSerializer(typeof(Batch), GetKnownTypes());
            var memStream = new MemoryStream();
            using (var writer = new System.Xml.XmlTextWriter(memStream, System.Text.Encoding.UTF8))
            {
                s.WriteObject(writer, _batch);
                writer.Flush();
                memStream.Position = 0;

                //Add to archive and save
                _zipRef.AddEntry(BATCHXML, memStream);
                // Zip64 headers are written on every save, whatever the archive's size.
                _zipRef.UseZip64WhenSaving = Zip64Option.Always;
                var zipStream = new MemoryStream();
                // The archive is saved to memory first and then copied over the file from position
                // 0.
                _zipRef.Save(zipStream);
                zipStream.Position = 0;
                _stream.Position = 0;
                zipStream.CopyTo(_stream);
                // SetLength drops leftover bytes when the new archive is shorter; for example, a
                // 10 KB file rewritten with 8 KB loses its last 2 KB.
                _stream.SetLength(zipStream.Length);
                _stream.Flush();
            }
        }

                
        #region metadata convenience methods

        public string GetMetadata(string classKey, string valueKey)
        {
            // Throws KeyNotFoundException if either the class key or the value key is missing.
            return Metadata[classKey][valueKey];
        }

        /// <summary>
        /// Set a metadata value. If missing, it will create a ClassKey/ValueKey/Value metadata value.
        /// </summary>
        public void SetMetadata(string classKey, string valueKey, string value)
        {
            // For example, SetMetadata("a","b","c") on empty metadata adds class "a" holding b=c;
            // a second call with "d" then overwrites b.
            if (Metadata.ContainsKey(classKey))
            {
                if (Metadata[classKey].ContainsKey(valueKey))
                {
                    Metadata[classKey][valueKey] = value;
                }
                else
                {
                    Metadata[classKey].Add(valueKey, value);
                }
            }
            else
            {
                Metadata.Add(classKey, new Dictionary<string, string>(){{valueKey, value}});
            }
        }

        #endregion
    }
}
