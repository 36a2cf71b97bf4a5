namespace EVVIVO.ImageProcessing.Barcode.Contracts
{
    public enum ReadDirection
    {
        Forward,
        Backward,
        Left,
        Right
    }
}
