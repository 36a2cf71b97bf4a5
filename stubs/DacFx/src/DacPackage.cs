// Stands in for DacFx's DacPackage (Microsoft.SqlServer.Dac), which deploys only to SQL Server: only the members that 005
// calls. A package here is a zip archive holding one entry, postdeploy.sql: the database's script for the mysql client.
// It holds no file open, so Dispose has nothing to release.
using System;
using System.IO;
using System.IO.Compression;

namespace Microsoft.SqlServer.Dac
{
    public sealed class DacPackage : IDisposable
    {
        private const string ScriptEntry = "postdeploy.sql";

        private DacPackage(string script)
        {
            Script = script;
        }

        internal string Script { get; }

        public static DacPackage Load(string fileName)
        {
            if (!File.Exists(fileName))
                throw new FileNotFoundException($"The database package '{fileName}' was not found.", fileName);

            using (var archive = ZipFile.OpenRead(fileName))
            {
                var entry = archive.GetEntry(ScriptEntry);
                if (entry == null)
                    throw new InvalidDataException($"The database package '{fileName}' holds no {ScriptEntry}.");
                using (var reader = new StreamReader(entry.Open()))
                    return new DacPackage(reader.ReadToEnd());
            }
        }

        public void Dispose()
        {
        }
    }
}
