/*
 * Declares the three identifying strings of a scanner and a provider that returns the available
 * scanners as a list of ScannerInformation.
 */
using System.Collections.Generic;

namespace EVVIVO.ScanHost.Contracts
{
    public interface IScannerInformation
    {
        string ScannerType { get; set; }
        string ScannerId { get; set; }
        string ScannerName { get; set; }
    }

    public interface IScannerInformationProvider
    {
        List<ScannerInformation> GetAvailableScanners();
    }
}
