using System;
using System.Collections.Generic;

namespace EVVIVO.ScanHost.Contracts.Configuration.Profile
{
    public class RescanSettings
    {
        public List<Guid> PageIdsToOverwrite { get; set; }
    }
}
