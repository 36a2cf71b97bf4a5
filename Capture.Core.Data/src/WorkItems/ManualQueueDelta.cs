/*
 * Serializable data contract that carries a list of new manual queue entries, a highest ID number
 * and a list of item IDs.
 */
using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.WorkItems;
using System.Collections.Generic;

namespace Capture.Core.Data.WorkItems
{
	[DataContract(IsReference = true)]
	[KnownType(typeof(ManualQueueDelta))]
	public class ManualQueueDelta
		: IManualQueueDelta
	{
		[DataMember]
		public List<IManualQueueItem> NewItems { get; set; }

		[DataMember]
		public Int32 HighestID { get; set; }

		[DataMember]
		public List<Int32> ItemIDs { get; set; }
	}
}
