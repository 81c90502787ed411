using System;
using System.Windows;

namespace VELDATIX.Shared.Transitions
{
    /// <summary>
    /// Animates the element that shows new content
    /// </summary>
    public abstract class Transition
    {
        /// <summary>
        /// Gets or sets the direction of the transition
        /// </summary>
        public TransitionDirection Direction { get; set; }

        /// <summary>
        /// Starts the transition
        /// </summary>
        /// <param name="element">Element that shows the new content</param>
        /// <param name="completed">Called when the transition has ended</param>
        protected internal abstract void Begin(UIElement element, Action completed);
    }
}
