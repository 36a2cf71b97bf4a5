using System;
using System.Collections.Generic;
using ApiGenerator.Contracts.Objects;
using EVVIVO.FileProcessing.Common.Configuration;
using EVVIVO.FileProcessing.Common.Configuration.Values;

namespace EVVIVO.ImageProcessing.Barcode.Contracts
{
    public interface IBarcodeProcessor : IDisposable
    {
        ApiReturn<List<BarcodeResult>> Read(ApiParameter<string> fileName, ApiParameter<List<BarcodeSymbology>> requestedSymbology,
            ApiParameter<ParameterList> ExtendedProperties);

        IConfigDefinition GetConfigDefinition();
    }
}
