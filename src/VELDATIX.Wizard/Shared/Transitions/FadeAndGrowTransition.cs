using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace VELDATIX.Shared.Transitions
{
    /// <summary>
    /// Fades the new content in while it grows to its full size
    /// </summary>
    public class FadeAndGrowTransition : Transition
    {
        /// <summary>
        /// Length of the transition
        /// </summary>
        private static readonly Duration TransitionDuration = new Duration(TimeSpan.FromSeconds(0.3));

        /// <summary>
        /// Starts the transition
        /// </summary>
        /// <param name="element">Element that shows the new content</param>
        /// <param name="completed">Called when the transition has ended</param>
        protected internal override void Begin(UIElement element, Action completed)
        {
            ScaleTransform scale = new ScaleTransform();
            // Scaling around the centre keeps the content centred while it grows or shrinks.
            element.RenderTransformOrigin = new Point(0.5, 0.5);
            element.RenderTransform = scale;

            // Forward pages grow from 80% to full size and backward pages shrink from 120%, both
            // over 0.3 seconds.
            DoubleAnimation grow = new DoubleAnimation(Direction == TransitionDirection.Forward ? 0.8 : 1.2, 1, TransitionDuration);
            DoubleAnimation fade = new DoubleAnimation(0, 1, TransitionDuration);
            // Only the fade reports completion. This works because it has the same duration as the
            // scale animations.
            fade.Completed += delegate { completed(); };

            scale.BeginAnimation(ScaleTransform.ScaleXProperty, grow);
            scale.BeginAnimation(ScaleTransform.ScaleYProperty, grow);
            element.BeginAnimation(UIElement.OpacityProperty, fade);
        }
    }
}
