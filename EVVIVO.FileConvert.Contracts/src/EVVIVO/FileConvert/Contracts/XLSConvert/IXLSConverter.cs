using EVVIVO.FileConvert.Contracts;

namespace EVVIVO.FIleConvert.Contracts.XLSConvert {
    public interface IXLSConverter : IFileConverter {
    }
}
