/*
 * Serializable data contract that pairs a page's GUID with its image bytes; the constructor stores
 * the given array reference as is, without copying it.
 */
using System;
using System.Runtime.Serialization;
using Capture.Core.Data.Contracts.WorkItems;

namespace Capture.Core.Data.WorkItems
{
	[DataContract(IsReference = true)]
	[KnownType(typeof(PageImageBinary))]
	public class PageImageBinary
		: IPageImageBinary
	{
		public PageImageBinary(Guid pageId, Byte[] imageBytes)
		{
			PageId = pageId;
			ImageBytes = imageBytes;
		}

		[DataMember]
		public Guid PageId { get; set; }
		
		[DataMember]
		public Byte[] ImageBytes { get; set; }
	}
}
