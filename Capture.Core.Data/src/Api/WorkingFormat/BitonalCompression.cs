/*
 * Bitonal compression choices; an unset value means Ccitt3, not None.
 */
using System;

namespace Capture.Core.Data.Api.WorkingFormat
{
	[Serializable]
	public enum BitonalCompression
	{
		Ccitt3,
		Ccitt4,
		Rle,
		Lzw,
		None
	}
}
