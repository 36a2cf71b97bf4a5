/*
 * Describes a versioned process made of activities. It holds both the first activity object and
 * its nullable id, plus checkout user state. CheckOut takes the same database and user token that
 * ICoreDB.CheckOutActivityProcess expects.
 */
using System;
using System.Collections.Generic;
using Capture.Core.Data.Contracts.Access;
using Capture.Core.Data.Contracts.Management;

namespace Capture.Core.Data.Contracts.Configuration
{
	public interface IActivityProcess : IManagementObject<Guid>
	{
        string Name { get; set; }
		int Version { get; set; }
		Guid BaseId { get; set; }
		int? CheckOutUserId { get; set; }
		string CheckOutUserToken { get; set; }
		WorkItemType ItemType { get; set; }
        IActivity FirstActivity { get; set; }
        Guid? FirstActivityID { get; set; }
		List<IActivity> Activities { get; set; }

		bool CheckOut(ICoreDB coreDb, string userToken);
	}
}
