/*
 * Conversion scope: message, attachments, both or none; MessageOnly is the default.
 */
using System;

namespace Capture.Core.Data.Api.WorkingFormat
{
	[Serializable]
	public enum OutlookConversion
	{
		MessageOnly,
		AttachmentsOnly,
		MessageAndAttachments,
		None
	}
}
