/*
 * Lets derived processors license the OmniPage engine, passing the stored license file name and
 * OEM code, with a static flag to skip later calls.
 */
using Nuance.OmniPage.CSDK.Objects;
using System.Diagnostics;

namespace EVVIVO.Nuance
{
    public abstract class NuanceProcessor
    {
        private static bool EngineLicensed;
        public void LicenseEngine()
        {
            if (!EngineLicensed)
            {
                Engine.SetLicenseKey(LicenseFileName, OEM_Code);
                // Set only after the key call returns, so an exception leaves the flag false and a
                // later call retries.
                EngineLicensed = true;
            }
            else
                Trace.WriteLine("Engine already licensed; skipping...");

        }

        private readonly string LicenseFileName = "Nuance OmniPage Capture SDK_20.0.lcxz", OEM_Code = "YOUR_OEM_CODE";

    }
}
