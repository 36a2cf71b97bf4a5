/*
 * Byte-backed data contract enum whose values are serialized by member name.
 */
using System.Runtime.Serialization;

namespace Capture.Core.Data.Contracts.Configuration
{

	[DataContract]
	public enum ActivityScope : byte
	{
		[EnumMember]
		Action = 0,
		[EnumMember]
		Activity = 1,
		[EnumMember]
		Default = 2
	}
}
