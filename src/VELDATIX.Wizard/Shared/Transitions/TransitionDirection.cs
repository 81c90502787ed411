namespace VELDATIX.Shared.Transitions
{
    /// <summary>
    /// Direction in which a transition runs
    /// </summary>
    public enum TransitionDirection
    {
        /// <summary>
        /// Wizard picks Backward only when the new page index is lower than the previous one.
        /// </summary>
        Forward,
        Backward
    }
}
