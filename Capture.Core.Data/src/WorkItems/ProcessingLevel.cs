/*
 * Processing levels; Job comes last with value 3, and Batch is the default.
 */
namespace Capture.Core.Data.WorkItems
{
	public enum ProcessingLevel
	{
		Batch,
		Document,
		Page,
		Job
	}
}
