namespace Capture.Core.Data.Contracts.WorkItems
{
    public interface IManualQueueFieldCollection
    {
        /// <summary>
        /// The rows of the manual queue fields as one JSON array, which the database reads as a table.
        /// </summary>
        string GetRecords();
    }
}
