namespace Capture.Core.Data.Import
{
    /// <summary>
    /// Class ImportConstants.
    /// </summary>
    public class ImportConstants
    {
        /// <summary>
        /// The import scheduled extension
        /// </summary>
        public const string ImportScheduledExtension = "scheduled";
        /// <summary>
        /// The import completed extension
        /// </summary>
        public const string ImportCompletedExtension = "completed";
        /// <summary>
        /// The import error extension
        /// </summary>
        public const string ImportErrorExtension = "error";
    }
}
