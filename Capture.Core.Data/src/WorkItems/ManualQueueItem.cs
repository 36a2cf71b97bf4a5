/*
 * Data contract for one manual queue entry: the constructor fills every serialized property, and
 * display data is gathered per index in a sorted dictionary that Display flattens into a single
 * line of text.
 */
using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.WorkItems;
using System.Collections.Generic;

namespace Capture.Core.Data.WorkItems
{
	[DataContract(IsReference = true)]
	[KnownType(typeof(ManualQueueItem))]
	public class ManualQueueItem
		: IManualQueueItem
	{
		public ManualQueueItem(Int32 id, Guid itemID, Guid activityDefID, DateTime entryDate, Int32? userID, Guid activityId, String userToken = null)
		{
			ID = id;
			ItemID = itemID;
			ActivityDefinitionId = activityDefID;
			EntryDate = entryDate;
			UserID = userID;
			UserToken = userToken;
            ActivityId = activityId;
		}

		[DataMember]
		public Int32 ID { get; set; }

		[DataMember]
		public Guid ItemID { get; set; }

		[DataMember]
		public Guid ActivityDefinitionId { get; set; }

        [DataMember]
        public Guid ActivityId { get; set; }

		[DataMember]
		public DateTime EntryDate { get; set; }

		[DataMember]
		public Int32? UserID { get; set; }

		[DataMember]
		public String UserToken { get; set; }

		public String Display
		{
			get
			{
				// Keys come out in ascending order because DisplayFields is sorted, so fields
				// {2:"b", 1:"a"} give "1:a;2:b;", and an empty dictionary gives an empty string.
				var dataDisplay = "";
				foreach (var pair in DisplayFields)
					dataDisplay += pair.Key + ":" + pair.Value + ";";
				return dataDisplay;
			}
			set { } // NOTE: This isn't settable because it's generated in 'AddDisplayField'
		}

		[DataMember]
		public SortedDictionary<Int32, String> DisplayFields = new SortedDictionary<Int32, String>();

		public void AddDisplayField(Int32 index, Object value, String type)
		{
			// A null value is stored as an empty string, and a repeated index makes
			// SortedDictionary.Add throw ArgumentException.
			DisplayFields.Add(index, (value ?? "").ToString());
		}
	}
}
