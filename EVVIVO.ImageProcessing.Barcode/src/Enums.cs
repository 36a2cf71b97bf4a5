/*
 * Serializable enums for separation level, separation behaviour and the level at which a property
 * is populated.
 */
using System;

namespace EVVIVO.ImageProcessing.Barcode
{
	[Serializable]
	public enum SeparationType
	{
		None = 0,
		Document = 1,
		Batch = 2
	}

	[Serializable]
	public enum SeparationBehavior
	{
		Default = 0,
		Incremental = 1,
		Assembly = 2
	}

	[Serializable]
	public enum PropertyLevel
	{
		None = 0,
		Document = 1,
		Batch = 2
	}

}
