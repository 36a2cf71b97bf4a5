namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// One manual queue field value with its names and column index.
    /// </summary>
    public interface IManualQueueField
    {
        string InternalName { get; set; }
        string DisplayName { get; set; }
        int ColumnIndex { get; set; }
        string Value { get; set; }
    }
}
