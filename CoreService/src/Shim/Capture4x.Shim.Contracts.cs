namespace CoreService.Shim
{
    /// <summary>
    /// The operations of the 4.x BatchService that the shim answers (its class is the service contract).
    /// </summary>
    public interface IBatchServiceSoap
    {
        bool InsertRemoteBatch(string batchName, string[] docList);

        bool UpdateMovedBatch(string branchName, string batchName);

        bool InsertLocalBatch(string cachePath, string batchName, string[] docList);
    }

    /// <summary>
    /// The operations of the 4.x MTOM upload service that the shim answers (its class is the service contract).
    /// </summary>
    public interface IMTOMSoap
    {
        void Ping();

        void AppendChunk(string FileName, byte[] buffer, long Offset, int BytesRead);
    }
}
