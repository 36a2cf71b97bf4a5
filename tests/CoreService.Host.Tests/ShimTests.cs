using System;
using System.IO;
using System.ServiceModel;
using Xunit;

namespace CoreService.Host.Tests
{
    /// <summary>
    /// The 4.x BatchService as its clients call the shim: its contract's name, namespace and actions.
    /// </summary>
    [ServiceContract(Name = "Capture4xShimBatchService", Namespace = "http://alvador.com/BatchService/2006/12")]
    public interface IBatchServiceClient
    {
        [OperationContract(Action = "http://alvador.com/BatchService/2006/12/InsertRemoteBatch")]
        bool InsertRemoteBatch(string batchName, string[] docList);

        [OperationContract(Action = "http://alvador.com/BatchService/2006/12/UpdateMovedBatch")]
        bool UpdateMovedBatch(string branchName, string batchName);

        [OperationContract(Action = "http://alvador.com/BatchService/2006/12/InsertLocalBatch")]
        bool InsertLocalBatch(string cachePath, string batchName, string[] docList);
    }

    /// <summary>
    /// The 4.x MTOM upload service as its clients call the shim.
    /// </summary>
    [ServiceContract(Name = "Capture4xShimMTOM", Namespace = "http://alvador.com/MTOM/2006/12")]
    public interface IMTOMClient
    {
        [OperationContract(Action = "http://alvador.com/MTOM/2006/12/Ping")]
        void Ping();

        [OperationContract(Action = "http://alvador.com/MTOM/2006/12/AppendChunk")]
        void AppendChunk(string FileName, byte[] buffer, long Offset, int BytesRead);
    }

    [Collection("Back end")]
    public class ShimTests
    {
        private readonly StartedBackEnd _backEnd;

        public ShimTests(StartedBackEnd backEnd)
        {
            _backEnd = backEnd;
        }

        [Fact]
        public void TheBatchServiceShimAcceptsTheCallsOfA4xClientAndRefusesAMoveWithoutBranch()
        {
            var shim = _backEnd.Channel<IBatchServiceClient>("BatchService");
            Assert.True(shim.InsertRemoteBatch("Remote", new[] { "a.tif" }));
            Assert.True(shim.InsertLocalBatch("Cache", "Local", new[] { "a.tif" }));
            Assert.True(shim.UpdateMovedBatch("Branch", "Moved"));
            Assert.False(shim.UpdateMovedBatch(null, "Moved"));
        }

        [Fact]
        public void TheMTOMShimAppendsChunksAtTheirOffsetAndRefusesAChunkOutOfPlace()
        {
            var shim = _backEnd.Channel<IMTOMClient>("MTOM");
            shim.Ping();
            var name = Guid.NewGuid() + ".klpb";
            shim.AppendChunk(name, new byte[] { 1, 2, 3, 9 }, 0, 3);
            shim.AppendChunk(name, new byte[] { 4, 5 }, 3, 2);
            var file = Path.Combine(_backEnd.Database.Folder, "upload", name);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5 }, File.ReadAllBytes(file));

            Assert.Throws<FaultException>(() => _backEnd.Channel<IMTOMClient>("MTOM").AppendChunk(name, new byte[] { 6 }, 2, 1));
            Assert.Equal(5, new FileInfo(file).Length);
        }
    }
}
