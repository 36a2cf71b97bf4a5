namespace Batch.MAH.Domain.Services
{
    /// <summary>
    /// One metadata value of a batch, document or page, filed under a bucket (such as "General" or "Index") and a key.
    /// </summary>
    public class BatchMetadataParameterValue
    {
        public string Bucket { get; set; }
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
