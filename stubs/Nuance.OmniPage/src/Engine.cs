// Stand-in for the engine object of the paid Nuance OmniPage Capture SDK (namespace Nuance.OmniPage.CSDK.Objects), which is
// not served: only the member that 009 calls. There is no engine behind it, so its licence check always refuses.
using System;

namespace Nuance.OmniPage.CSDK.Objects
{
    public static class Engine
    {
        public static void SetLicenseKey(string licenseFile, string oemCode)
        {
            throw new InvalidOperationException("The licence is not valid: this stand-in of the OmniPage engine accepts no licence.");
        }
    }
}
