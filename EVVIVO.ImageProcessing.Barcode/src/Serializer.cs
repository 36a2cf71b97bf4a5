/*
 * Converts JSON text to and from the barcode types with Newtonsoft.Json. SerializeBarcodes and
 * DeserializeBarcodes are inverses for result lists.
 */
using System.Collections.Generic;
using EVVIVO.ImageProcessing.Barcode.Contracts;
using Newtonsoft.Json;

namespace EVVIVO.ImageProcessing.Barcode
{
	public static class Serializer
	{
		/// <summary>
		/// The input must be a JSON object whose values can be read as strings, such as {"a":"1"}.
		/// </summary>
		public static Dictionary<string, string> ParseBarcodeValue(string barcodeValue)
		{
			return JsonConvert.DeserializeObject<Dictionary<string, string>>(barcodeValue);
		}

		public static BarcodeRule[] ParseBarcodeRules(string barcodeOptionsString)
		{
			return JsonConvert.DeserializeObject<BarcodeRule[]>(barcodeOptionsString);
		}

		public static List<BarcodeResult> DeserializeBarcodes(string barcodeResults)
		{
			return JsonConvert.DeserializeObject<List<BarcodeResult>>(barcodeResults);
		}

		public static string SerializeBarcodes(List<BarcodeResult> barcodes)
		{
			return JsonConvert.SerializeObject(barcodes);
		}
	}
}
