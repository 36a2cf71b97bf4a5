using EVVIVO.FileConvert.Contracts;

namespace Contracts.PPTConvert {
    public interface IPPTConverter : IFileConverter {
    }
}
