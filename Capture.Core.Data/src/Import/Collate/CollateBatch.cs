using System.Collections.Generic;

namespace Capture.Core.Data.Import.Collate
{
    /// <summary>
    /// Class CollateBatch.
    /// </summary>
    [System.Serializable]
    public class CollateBatch
    {
        /// <summary>
        /// The documents
        /// </summary>
        public List<CollateDocument> Documents = new List<CollateDocument>();
    }
}
