namespace WebCapture.Contracts
{
    public enum WebCaptureQueue { ImageProcess, BATCHSTRUCTURE, BATCHINFORMATION }
}
