namespace EVVIVO.Portability.Contracts
{
    public enum PageFileType
    {
        Original,
        Source,
        AnnotatedImage,
        OCR,
        Word
    }
}
