/*
 * Batch status values; implicit numbering puts InProgress at 0.
 */
namespace WebCapture.Contracts.Structure
{

    public enum BatchStatus { InProgress, Uploading, Error }
}
