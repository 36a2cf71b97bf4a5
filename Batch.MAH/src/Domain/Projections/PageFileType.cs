namespace Batch.MAH.Domain.Projections
{
    public enum PageFileType
    {
        Original
    }
}
