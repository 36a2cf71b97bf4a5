/*
 * Four import kinds; CSV is value zero and so the default.
 */
namespace Capture.Core.Data.Import
{
	public enum ImportType
	{
		CSV,
		BatchFolder,
		KLPortableBatch,
		Collate
	}
}
