using System;
using System.Windows.Controls;

namespace VELDATIX.Shared.Transitions
{
    /// <summary>
    /// Shows content and runs a transition when it changes. As a ContentPresenter it
    /// shows the content without becoming its logical parent.
    /// </summary>
    public class TransitionElement : ContentPresenter
    {
        /// <summary>
        /// Gets or sets the transition that runs when the content is set
        /// </summary>
        public Transition Transition { get; set; }

        /// <summary>
        /// Gets or sets the shown content; setting it runs the transition
        /// </summary>
        public new object Content
        {
            get { return base.Content; }
            set
            {
                // The content is set before the transition starts, so Begin animates the new
                // content. Without a transition, completion is raised at once, so listeners still
                // get one event per change.
                base.Content = value;
                if (Transition == null)
                    RaiseTransitionCompleted();
                else
                    Transition.Begin(this, RaiseTransitionCompleted);
            }
        }

        /// <summary>
        /// Occurs when the transition has ended
        /// </summary>
        public event EventHandler TransitionCompleted;

        /// <summary>
        /// Raises <see cref="TransitionCompleted"/>
        /// </summary>
        private void RaiseTransitionCompleted()
        {
            if (TransitionCompleted != null) TransitionCompleted(this, EventArgs.Empty);
        }
    }
}
