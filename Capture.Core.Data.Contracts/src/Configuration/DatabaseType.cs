/*
 * Names four database roles; Cache is zero and so the default value.
 */
namespace Capture.Core.Data.Contracts.Configuration
{
	public enum DatabaseType
	{
		Cache,
		Configuration,
		Monitoring,
		Reporting
	}
}
