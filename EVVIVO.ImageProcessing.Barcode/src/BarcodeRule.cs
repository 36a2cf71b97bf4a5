/*
 * Serializable barcode rule, read from JSON by Serializer.ParseBarcodeRules, that ties a
 * symbology, value and location to a content type and an action.
 */
using System;
using System.Collections.Generic;
using EVVIVO.ImageProcessing.Barcode.Contracts;

namespace EVVIVO.ImageProcessing.Barcode
{
	[Serializable]
	public class BarcodeRule
	{
		/// <summary>
		/// A list, so one rule can accept several symbologies.
		/// </summary>
		public List<BarcodeSymbology> Symbology { get; set; }
		public string Value { get; set; }
		public string RuleName { get; set; }
		public string ContentTypeId { get; set; }
		public BarcodeLocation Location { get; set; }
		public bool ParseBarcodes { get; set; }
		public BarcodeAction Action { get; set; }
		public int ScanDistance { get; set; }
	}
}
