namespace DispatchLayer.Contracts.Domain
{
    /// <summary>
    /// A batch packed into one .batch file.
    /// </summary>
    public class BatchContainer
    {
        public BatchToken BatchToken { get; set; }
        public string FilePath { get; set; }
        public long Size { get; set; }
    }
}
