/*
 * Color compression choices; an unset value means Lzw, not None.
 */
using System;

namespace Capture.Core.Data.Api.WorkingFormat
{
	[Serializable]
	public enum ColorCompression
	{
		Lzw,
		None,
		Jpeg
	}
}
