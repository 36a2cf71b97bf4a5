/*
 * Describes a file cache location with a root, a name, date foldering, a temp directory and an int
 * Weight; GetNewDocumentCachePath returns a path string for a new document.
 */
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
	public interface ICachePath : IManagementObject<int>
	{
        [ManagementProperty]
		string CacheRoot { get; set; }

        [ManagementProperty]
		string CacheName { get; set; }

        [ManagementProperty]
		string DateFoldering { get; set; }

        [ManagementProperty]
		string TempDirectory { get; set; }

        [ManagementProperty]
		int Weight { get; set; }

		string GetNewDocumentCachePath();
	}
}
