/*
 * Byte-backed data contract enum of activity kinds, serialized by member name, with Action as the
 * zero default.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Configuration
{

	[DataContract]
	public enum ActivityType : byte
	{
		[EnumMember]
		Action = 0,
		[EnumMember]
		Manual = 1,
		[EnumMember]
		Breakout = 2,
		[EnumMember]
		Switch = 3,
		[EnumMember]
		Terminal = 4
	}
}
