using System.Collections.Generic;

namespace Capture.Core.Data.Import.Collate
{
    /// <summary>
    /// Class CollateDocument.
    /// </summary>
    [System.Serializable]
    public class CollateDocument
    {
        /// <summary>
        /// The files
        /// </summary>
        public List<string> Files = new List<string>();
    }
}
