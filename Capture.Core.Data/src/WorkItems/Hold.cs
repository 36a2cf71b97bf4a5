using System;
using Capture.Core.Data.Contracts.WorkItems;


namespace Capture.Core.Data.WorkItems
{
    /// <summary>
    /// Represents a Hold object in the workflow management system
    /// </summary>
    public class Hold : IHold
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }
        public string VerifyHoldScriptBlock { get; set; }
        public string PostHoldScriptBlock { get; set; }
        public TimeSpan HoldVerifyInterval { get; set; }
    }
}
