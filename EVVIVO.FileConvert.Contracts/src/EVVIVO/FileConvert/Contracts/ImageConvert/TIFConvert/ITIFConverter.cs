namespace EVVIVO.FIleConvert.Contracts.ImageConvert.TIFConvert {
    public interface ITIFConverter : IImageConverter {
    }
}
