namespace VELDATIX.Shared.ColorSchemes
{
    /// <summary>
    /// Colour schemes of the controls
    /// </summary>
    public enum Scheme
    {
        /// <summary>
        /// The only member, and the value Wizard assigns when its type is first used.
        /// </summary>
        None
    }
}
