/*
 * Reads barcodes from an image file by creating a BarcodeProcessor, building default values from
 * its config definition and calling Read once. Each overload wraps that single result in a
 * one-item list. The second overload adds a ScanDistance integer parameter to the defaults before
 * reading.
 */
using ApiGenerator.Contracts.Objects;
using EVVIVO.ImageProcessing.Barcode;
using EVVIVO.ImageProcessing.Barcode.Contracts;
using EVVIVO.FileProcessing.Common.Configuration.Values;
using System;
using System.Collections.Generic;


namespace EVVIVO.ImageProcessing.Worker
{
    public class BarcodeHelper
    {
        public static List<ApiReturn<List<BarcodeResult>>> GetBarcodes(String filePath)
        {
            // The list only ever gets one entry, the result of a single Read call.
            List<ApiReturn<List<BarcodeResult>>> ret = new List<ApiReturn<List<BarcodeResult>>>();
            BarcodeProcessor processor = new BarcodeProcessor();
            var config = processor.GetConfigDefinition();
            ret.Add(processor.Read(filePath, config.BuildDefaultValues(), null));
            return ret;
        }

        public static List<ApiReturn<List<BarcodeResult>>> GetBarcodes(String filePath, Int32 scanDistance)
        {
            List<ApiReturn<List<BarcodeResult>>> ret = new List<ApiReturn<List<BarcodeResult>>>();
            BarcodeProcessor processor = new BarcodeProcessor();
            var config = processor.GetConfigDefinition().BuildDefaultValues();
            // The caller's scan distance is added to the built default integer parameters, so it
            // travels into Read with them.
            config.IntegerParameters.Add(new IntegerParameterValue { Name = "ScanDistance", Value = scanDistance });
            ret.Add(processor.Read(filePath, config, null));
            return ret;
        }
    }
}
