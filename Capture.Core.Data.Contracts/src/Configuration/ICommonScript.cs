/*
 * Describes a named script block with its own id, a base id, a short worker id and an active flag.
 */
using System;

namespace Capture.Core.Data.Contracts.Configuration
{
	public interface ICommonScript
	{
		Guid ID { get; set; }
		Guid BaseId { get; set; }
		string Name { get; set; }
		string ScriptBlock { get; set; }
		short WorkerId { get; set; }
		bool Active { get; set; }
	}
}
