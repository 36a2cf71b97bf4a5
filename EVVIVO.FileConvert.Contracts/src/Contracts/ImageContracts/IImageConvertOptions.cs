namespace Contracts.ImageContracts {
    public interface IImageConvertOptions {
    }
}
