/*
 * Serializable settings for what to do once a barcode matches: how to separate, which content type
 * to switch to, which properties to fill, and whether to delete the page.
 */
using System;
using System.Collections.Generic;
using EVVIVO.FileProcessing.Common.Configuration;
using EVVIVO.ImageProcessing.Barcode;

namespace EVVIVO.ImageProcessing.Barcode
{
	[Serializable]
	public class BarcodeAction
	{
		public SeparationType Separation { get; set; }
		public SeparationBehavior SeparationBehavior { get; set; }
		public string ContentTypeIdUpdate { get; set; }
		public List<PropertyPopulation> Populations { get; set; }
		public bool DeletePage { get; set; }
  	}
}
