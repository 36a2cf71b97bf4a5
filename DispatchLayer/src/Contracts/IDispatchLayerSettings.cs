namespace DispatchLayer.Contracts
{
    public interface IDispatchLayerSettings
    {
        /// <summary>
        /// The folder that holds each open batch (a working folder and its .info file) and its .batch container.
        /// </summary>
        string CacheLocation { get; }
    }
}
