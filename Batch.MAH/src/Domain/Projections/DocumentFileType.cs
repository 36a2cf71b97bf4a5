namespace Batch.MAH.Domain.Projections
{
    public enum DocumentFileType
    {
        Original
    }
}
