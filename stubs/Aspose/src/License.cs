// Stands in for the licence class of the paid Aspose libraries, which are not served.
// This licence refuses: SetLicense always throws, as for an invalid licence.
using System;
using System.IO;

namespace Aspose
{
    public abstract class RefusingLicense
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is not valid: this stand-in accepts no licence.");
        }
    }
}
