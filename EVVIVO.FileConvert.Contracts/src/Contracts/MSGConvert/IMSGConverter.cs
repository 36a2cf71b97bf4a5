/*
 * Extends the file converter contract with reading the message's header metadata.
 */
using EVVIVO.ImageConvert.Contracts;
using EVVIVO.FileConvert.Contracts;

namespace Contracts.MSGConvert {
    public interface IMSGConverter : IFileConverter {
        IMSGFileMetadata GetMSGMetada();
    }
}
