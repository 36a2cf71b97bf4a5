namespace Capture.Core.Data.Api.WorkItems
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.StyleCop.CSharp.DocumentationRules", "SA1633:FileMustHaveHeader", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1621:PropertySummaryDocumentationMustMatchAccessors", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.DocumentationRules", "SA1623:PropertyDocumentationMustMatchAccessors", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:FileMayOnlyContainASingleClass", Justification = "Reviewed")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Reviewed.")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("StyleCop.CSharp.NamingRules", "SA1307:AccessibleFieldsMustBeginWithUpperCaseLetter", Justification = "Reviewed")]
    [System.Serializable]
    public class Hold
    {
        private static System.TimeSpan _defaultSpan = new System.TimeSpan(0, 0, 30, 0);

        /// <summary> Gets or sets hold ID </summary>
        public System.Guid Id { get; internal set; }

        /// <summary> Gets or sets hold name </summary>
        public string Name { get; internal set; }

        /// <summary> Gets or sets hold display name </summary>
        public string DisplayName { get; internal set; }

        /// <summary> Gets or sets hold script block to verify hold </summary>
        public string VerifyHoldScriptBlock { get; internal set; }

        /// <summary> Gets or sets hold script block to release hold after verify </summary>
        public string PostHoldScriptBlock { get; internal set; }

        /// <summary> Gets or sets time interval to verify </summary>
        public System.TimeSpan HoldVerifyInterval { get; internal set; }

        /// <summary> Prevents a default instance of the <see cref="Hold"/> class from being created </summary>
        private Hold() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hold"/> class
        /// </summary>
        /// <remarks>
        /// This constructor is a simple method to convert an internal equivalent into its public counterpart
        /// </remarks> 
        internal Hold(Data.Contracts.WorkItems.IHold hold)
        {
            Id = hold.Id;
            Name = hold.Name;
            DisplayName = hold.DisplayName;
            VerifyHoldScriptBlock = hold.VerifyHoldScriptBlock;
            PostHoldScriptBlock = hold.PostHoldScriptBlock;
            HoldVerifyInterval = hold.HoldVerifyInterval;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Hold"/> class
        /// </summary>
        /// <param name="id"> hold ID </param>
        /// <param name="name"> hold name </param>
        /// <param name="displayName"> hold display name </param>
        /// <param name="verifyHoldScriptBlock"> script block to verify hold </param>
        /// <param name="postHoldScriptBlock"> script block to release hold after verify </param>
        /// <param name="holdVerifyInterval"> time interval to verify </param>
        internal Hold(
            System.Nullable<System.Guid> id,
            string name,
            string displayName,
            string verifyHoldScriptBlock,
            string postHoldScriptBlock,
            System.Nullable<System.TimeSpan> holdVerifyInterval)
        {
            if (id.HasValue)
            {
                Id = new System.Guid(id.ToString());
            }

            Name = name;
            DisplayName = displayName;
            VerifyHoldScriptBlock = verifyHoldScriptBlock;
            PostHoldScriptBlock = postHoldScriptBlock;
            HoldVerifyInterval = holdVerifyInterval ?? _defaultSpan;
        }

        /// <summary>
        /// Converts a Hold object to the internal representation .
        /// </summary>
        /// <param name="apiHold"> Hold to convert. </param>
        /// <returns> Iholds. </returns>
        internal static Data.Contracts.WorkItems.IHold ConvertToIHold(Hold apiHold)
        {
            return new Data.WorkItems.Hold()
            {
                Id = apiHold.Id,
                Name = apiHold.Name,
                DisplayName = apiHold.DisplayName,
                VerifyHoldScriptBlock = apiHold.VerifyHoldScriptBlock,
                PostHoldScriptBlock = apiHold.PostHoldScriptBlock,
                HoldVerifyInterval = apiHold.HoldVerifyInterval
            };
        }

        /// <summary>
        /// Replaces an existing Hold with new data
        /// </summary>
        /// <param name="hold"> Hold interface with updated data </param>
        /// <param name="oldHold"> Hold to be replaced </param>
        internal static void Replace(Data.Contracts.WorkItems.IHold hold, Hold oldHold)
        {
            oldHold.Id = hold.Id;
            oldHold.Name = hold.Name;
            oldHold.DisplayName = hold.DisplayName;
            oldHold.VerifyHoldScriptBlock = hold.VerifyHoldScriptBlock;
            oldHold.PostHoldScriptBlock = hold.PostHoldScriptBlock;
            oldHold.HoldVerifyInterval = hold.HoldVerifyInterval;
        }

        public static implicit operator Hold(Data.WorkItems.Hold hold)
        {
            return new Hold(hold);
        }
    }
}
