namespace CYRIRIO.SystemsLayer
{
    /// <summary>
    /// The locker that the dispatch layer takes; the same named locks that the client's image store uses.
    /// </summary>
    public interface INamedReaderWriterLocker : WebCapture.Contracts.INamedReaderWriterLocker
    {
    }
}
