/*
 * Describes one step of an activity process, tied to its process and its definition, with a
 * routing expression and optional positive and negative next-step ids.
 */
using System;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
	public interface IActivity : IManagementObject<Guid>
	{

        [ManagementProperty]
		Guid ActivityProcessID { get; set; }
        [ManagementProperty]
		string RoutingExpression { get; set; }
	    [ManagementProperty]
		Guid? PositiveNextActivity { get; set; }
        [ManagementProperty]
		Guid? NegativeNextActivity { get; set; }
        [ManagementProperty]
		short RetryCount { get; set; }
        [ManagementProperty]
		Guid DefinitionID { get; set; }
        [ManagementProperty]
		string ActivityParameters { get; set; }
        [ManagementProperty]
		string MetaData { get; set; }
        [ManagementProperty]
		bool IncrementBatch { get; set; }

		/// <summary>
		/// Name carries no ManagementProperty marker, unlike the other members here.
		/// </summary>
		string Name { get; set; }

	}
}
