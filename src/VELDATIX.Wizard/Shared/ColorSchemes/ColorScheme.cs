namespace VELDATIX.Shared.ColorSchemes
{
    /// <summary>
    /// Holds the colour scheme of the controls
    /// </summary>
    public static class ColorScheme
    {
        /// <summary>
        /// Gets or sets the colour scheme
        /// </summary>
        public static Scheme Scheme { get; set; }
    }
}
