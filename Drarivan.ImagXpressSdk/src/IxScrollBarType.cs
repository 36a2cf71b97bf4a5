namespace Drarivan.ImagXpressSdk
{
    /// <summary>
    /// Scroll bar values of the worker's scroll event. Any other value is a ScrollBars value as it is.
    /// </summary>
    internal static class IxScrollBarType
    {
        /// <summary>
        /// Both bars (ScrollBars.Both); the view narrows it to the bars whose delta is not zero.
        /// </summary>
        internal const int ScrollBarAll = 3;
    }
}
