/*
 * Serializable instruction naming a property to fill from a barcode, with the value text, the
 * level, and an add-default flag.
 */
using System;

namespace EVVIVO.ImageProcessing.Barcode
{
	[Serializable]
	public class PropertyPopulation
	{
		private string populateProperty = String.Empty;
		/// <summary>
		/// The field initialisers supply the defaults. An object built by Newtonsoft.Json without
		/// this key keeps the literal text "[BarcodeValue]". PopulateLevel defaults to None and
		/// AddDefault to false.
		/// </summary>
		private string populateValue = "[BarcodeValue]";
		private PropertyLevel populateLevel = PropertyLevel.None;
		private bool addDefault = false;

		public string PopulateProperty
		{
			get { return this.populateProperty; }
			set { this.populateProperty = value; }
		}
		public string PopulateValue
		{
			get { return this.populateValue; }
			set { this.populateValue = value; }
		}
		public bool AddDefault
		{
			get { return this.addDefault; }
			set { this.addDefault = value; }
		}
		
		public PropertyLevel PopulateLevel
		{
			get { return this.populateLevel; }
			set { this.populateLevel = value; }
		}
	}
}
