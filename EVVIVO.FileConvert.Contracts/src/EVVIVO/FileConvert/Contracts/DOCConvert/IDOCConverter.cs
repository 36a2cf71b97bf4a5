namespace EVVIVO.FileConvert.Contracts.DOCConvert {
    public interface IDOCConverter : IFileConverter {
    }
}
