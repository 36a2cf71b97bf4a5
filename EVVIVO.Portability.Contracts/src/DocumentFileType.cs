namespace EVVIVO.Portability.Contracts
{
    public enum DocumentFileType
    {
        Original,
        OCR,
        Annotation
    }
}
