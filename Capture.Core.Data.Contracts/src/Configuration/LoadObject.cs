namespace Capture.Core.Data.Contracts.Configuration
{
    /// <summary>
    /// Delegate type for any function that produces a T from an ICluster.
    /// </summary>
    public delegate T loadObject<T>(ICluster cluster);
}
