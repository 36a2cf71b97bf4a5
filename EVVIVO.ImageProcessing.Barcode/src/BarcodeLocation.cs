/*
 * Serializable description of where a barcode is sought: the page, the region, the reading
 * direction, and which match to pick by its sequence number.
 */
using System;
using EVVIVO.FileProcessing.Common.Configuration;
using EVVIVO.ImageProcessing.Barcode.Contracts;

namespace EVVIVO.ImageProcessing.Barcode
{
	[Serializable]
	public class BarcodeLocation
	{
		public ReadDirection Direction { get; set; }
		public FieldRectangle FieldRectangle { get; set; }

		public int SequenceNumber { get; set; }

		public int Page { get; set; }
		public BarcodeLocationType LocationType { get; set; }
  	}
}
