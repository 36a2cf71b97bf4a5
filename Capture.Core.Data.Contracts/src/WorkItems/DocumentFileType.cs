/*
 * Enumerates document file kinds; declaration order gives values zero through four.
 */
namespace Capture.Core.Data.Contracts.WorkItems
{
    public enum DocumentFileType
    {
        Input,
        Output,
        None,
        OCR,
        Annotation
    }
}
