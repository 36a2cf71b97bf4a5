/*
 * Wraps the Drarivan barcode engine and post-filters its results. Read and GetConfigDefinition
 * each create a fresh DrarivanBarcodeProcessor and dispose of it when the call ends, so no engine
 * state lasts between calls. FilterBarcodes takes the engine's results and an identification. It
 * keeps the barcodes that fall in the given area and match the symbology. It orders them by read
 * direction, numbers them from 1, and can narrow them to one sequence number or a value pattern.
 */
using ApiGenerator.Contracts.Objects;
using EVVIVO.FileProcessing.Common.Configuration.Values;
using EVVIVO.ImageProcessing.Barcode.Contracts;
using EVVIVO.ImageProcessing.Barcode.Drarivan;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Drawing;
using EVVIVO.FileProcessing.Common.Configuration;

namespace EVVIVO.ImageProcessing.Barcode
{
	public class BarcodeProcessor
	{
		public ApiReturn<List<BarcodeResult>> Read(ApiParameter<string> fileName, ApiParameter<ParameterList> ExtendedProperties, ApiParameter<List<BarcodeSymbology>> requestedSymbology = null)
		{
			using (var processor = new DrarivanBarcodeProcessor())
			{
				// The engine's Read takes the symbology before the extended properties, the
				// reverse of this method's parameter order.
				return processor.Read(fileName, requestedSymbology, ExtendedProperties);
			}
		}

		/// <summary>
		/// Exceptions, including a null identification payload, are caught and returned as an error
		/// on the result. They are not thrown.
		/// </summary>
		public ApiReturn<List<BarcodeResult>> FilterBarcodes(ApiParameter<List<BarcodeResult>> barcodes, ApiParameter<BarcodeIdentification> identifier)
		{
			var retVal = new ApiReturn<List<BarcodeResult>>();
			try
			{
				// A null or empty input returns a fresh result without setting Payload.
				if (barcodes.Payload == null || !barcodes.Payload.Any())
					return retVal;

				var initialBarcodes = barcodes.Payload;
				int indx = 0;
				
				var filteredList = new List<BarcodeResult>();
				// Insertion sort: each accepted barcode goes before the first element it beats in
				// the read direction. Ties use strict comparisons, so equal positions keep their
				// input order. A direction the switch does not list never sets insertAtIndex, so
				// the barcode is appended.
				foreach (var barcode in initialBarcodes)
				{
					indx = 0;
					bool insertAtIndex = false;
					if (InArea(barcode.Location, identifier.Payload.FieldRectangle) && BarcodeSymbologyMatch(barcode.Type, identifier.Payload.Symbology))
					{
						while (indx < filteredList.Count && insertAtIndex == false)
						{
							switch(identifier.Payload.ReadDirection)
							{
								// Forward sorts by ascending Top and Backward by descending Top.
								// Left sorts by ascending Left and Right by descending Left.
								case ReadDirection.Forward:
									if(barcode.Location.Top < filteredList[indx].Location.Top)
										insertAtIndex = true;
									break;
								case ReadDirection.Left:
									if(barcode.Location.Left < filteredList[indx].Location.Left)
										insertAtIndex = true;
									break;
								case ReadDirection.Backward:
									if(barcode.Location.Top > filteredList[indx].Location.Top)
										insertAtIndex = true;
									break;
								case ReadDirection.Right:
									if(barcode.Location.Left > filteredList[indx].Location.Left)
										insertAtIndex = true;
									break;
							}

							if(!insertAtIndex)
							    indx++;
						}
                        
						filteredList.Insert(indx, barcode);
					}
				}

				// Sequences are 1-based positions taken before any removal. If a regex drops the
				// middle of three barcodes, the survivors keep sequences 1 and 3. They are not
				// renumbered.
				int lastSequence = filteredList.Count;
                var hasValueRegex = !string.IsNullOrWhiteSpace(identifier.Payload.ValueRegex);

				for (indx = lastSequence - 1; indx >= 0; indx--)
				{
					// The && operators bind before ||. A barcode is dropped if a positive
					// SequenceNumber differs from its position, or if a non-blank regex fails on
					// its Value. SequenceNumber 2 with 4 barcodes keeps only the second.
					if (identifier.Payload.SequenceNumber > 0 && lastSequence != identifier.Payload.SequenceNumber ||
                        hasValueRegex && !Regex.IsMatch(filteredList[indx].Value, identifier.Payload.ValueRegex))
					{
						filteredList.RemoveAt(indx);
					}
					else
					{
						filteredList[indx].Sequence = lastSequence;
					}

					lastSequence--;
				}

				retVal.Payload = filteredList;
			}
			catch (Exception ex)
			{
				retVal.AddError("Error reading barcode", ex);
			}

			return retVal;
		}

		public IConfigDefinition GetConfigDefinition()
		{
			using (var processor = new DrarivanBarcodeProcessor())
			{
				return processor.GetConfigDefinition();
			}
		}

		/// <summary>
		/// An all-zero area means no restriction. Otherwise a barcode qualifies if its top-left or
		/// bottom-right corner lies inside the area, edges included. A barcode that covers the
		/// whole area with both corners outside is rejected.
		/// </summary>
		private bool InArea(Rectangle resultLocation, Rectangle specifiedArea)
		{
			if (specifiedArea.Left == 0 && specifiedArea.Top == 0 && specifiedArea.Right == 0 && specifiedArea.Bottom == 0)
				return true;

			if (resultLocation.Left >= specifiedArea.Left && resultLocation.Left <= specifiedArea.Right &&
			    resultLocation.Top >= specifiedArea.Top && resultLocation.Top <= specifiedArea.Bottom)
				return true;

			if (resultLocation.Right >= specifiedArea.Left && resultLocation.Right <= specifiedArea.Right &&
			    resultLocation.Bottom >= specifiedArea.Top && resultLocation.Bottom <= specifiedArea.Bottom)
				return true;

			return false;
		}

        /// <summary>
        /// A null or empty desired list matches nothing, so FilterBarcodes returns no barcodes. A
        /// list containing All matches everything.
        /// </summary>
        private bool BarcodeSymbologyMatch(BarcodeSymbology detectedBarcodeSymbology, List<BarcodeSymbology> desiredBarcodeSymbologies)
        {
            if (desiredBarcodeSymbologies != null && desiredBarcodeSymbologies.Count > 0)
            {
                if (desiredBarcodeSymbologies.Contains(BarcodeSymbology.All))
                    return true;

                // A detected Code128 also satisfies requests for the GS1/EAN/UCC-128 variants. A
                // detected Code39 also satisfies Code39Extended. The reverse does not hold.
                return desiredBarcodeSymbologies.Any(s => (s == detectedBarcodeSymbology
                    || (detectedBarcodeSymbology.Equals(BarcodeSymbology.Code128)
                        && (s.Equals(BarcodeSymbology.Code128) || s.Equals(BarcodeSymbology.Gs1_128)
                            || s.Equals(BarcodeSymbology.Ean128) || s.Equals(BarcodeSymbology.Ucc128)
                            || s.Equals(BarcodeSymbology.Gs1_128_A) || s.Equals(BarcodeSymbology.Gs1_128_B)))
                    || (detectedBarcodeSymbology.Equals(BarcodeSymbology.Code39)
                        && (s.Equals(BarcodeSymbology.Code39) || s.Equals(BarcodeSymbology.Code39Extended))))
                );
            }

            return false;
        }
	}
}
