/*
 * Declares a WCF service contract exposing a parameterless ping and a request-response batch
 * upload.
 */
using System.ServiceModel;

namespace CoreService
{
    [ServiceContract]
    public interface ICoreServiceMTOM
    {
        [OperationContract]
        void Ping();

        [OperationContract]
        BatchUploadResponse UploadBatch(BatchUploadRequest uploadRequest);
    }
}
