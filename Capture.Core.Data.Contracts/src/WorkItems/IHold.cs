using System;

namespace Capture.Core.Data.Contracts.WorkItems
{
    /// <summary>
    /// Defines a hold: names, verify and post script blocks, and a TimeSpan verify interval.
    /// </summary>
    public interface IHold 
    {
        Guid Id { get; set; }
        string Name { get; set; }
        string DisplayName { get; set; }
        string VerifyHoldScriptBlock { get; set; }
        string PostHoldScriptBlock { get; set; }
        TimeSpan HoldVerifyInterval { get; set; }
    }
}
