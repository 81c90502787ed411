/*
 * A templated WPF items control that shows one page at a time and moves through the pages with
 * Next, Back, Cancel, Help and Finish routed commands. The static constructor binds these commands
 * at class level. Next and Back change SelectedPageIndex, whose setter range-checks the value and
 * calls ShowPage; Cancel, Help and Finish only raise events. ShowPage sets which buttons are
 * enabled, turns Next and Back off and hands the page to the template's transition element.
 * OnTransitionCompleted then restores the saved button states and raises WizardPageChanged. No
 * page is shown before the template is applied, and construction requires a granted licence.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Runtime.CompilerServices;
using VELDATIX.Shared.ColorSchemes;
using VELDATIX.Shared.Transitions;
using System.ComponentModel;
using VELDATIX.Wizard.Common;

namespace VELDATIX.Wizard
{
    /// <summary>
    /// LicenseManager uses this provider when the constructor validates; ContentProperty sends
    /// child elements written in markup into Items.
    /// </summary>
    [LicenseProvider(typeof(VELDATIXLicenseProvider))]
    [ContentProperty("Items")]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Localizability(LocalizationCategory.Ignore)]
    public sealed class Wizard : ItemsControl
    {
        #region Fields
        /// <summary>
        /// Template part that must be a TransitionElement; if the template lacks it, ShowPage never
        /// displays a page.
        /// </summary>
        private const string TransitionElementPartName = "PART_TransitionElement";

        #region Public static fields
        /// <summary>
        /// Created and class-bound in the static constructor, so executing any of these on a
        /// Wizard, or from an element inside it, runs the matching handler below.
        /// </summary>
        public static RoutedCommand NextCommand;
        public static RoutedCommand BackCommand;
        public static RoutedCommand CancelCommand;
        public static RoutedCommand HelpCommand;
        public static RoutedCommand FinishCommand;
        #endregion

        #region Private fields
        /// <summary>
        /// Backing value for SelectedPageIndex. It changes only through the range-checked setter,
        /// so it stays in 0..Items.Count-1, apart from its initial 0 while Items is empty.
        /// </summary>
        int selectedPageIndex;
        /// <summary>
        /// Index shown before the last change; read only to pick the transition direction.
        /// </summary>
        int previousPageIndex = 0;
        TransitionElement transitionElement;
        /// <summary>
        /// Next and Back states computed by ShowPage, kept while both are forced off during a
        /// transition and put back by OnTransitionCompleted.
        /// </summary>
        bool savedNextEnabled;
        bool savedBackEnabled;
        #endregion

        #region Dependency properties
        /// <summary>
        /// The class never reads the visibility properties; they all default to Visible.
        /// </summary>
        public static readonly DependencyProperty HelpVisibilityProperty =
            DependencyProperty.Register("HelpVisibility", typeof(Visibility), typeof(Wizard), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty CancelVisibilityProperty =
            DependencyProperty.Register("CancelVisibility", typeof(Visibility), typeof(Wizard), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty NextVisibilityProperty =
            DependencyProperty.Register("NextVisibility", typeof(Visibility), typeof(Wizard), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty BackVisibilityProperty =
            DependencyProperty.Register("BackVisibility", typeof(Visibility), typeof(Wizard), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty FinishVisibilityProperty =
            DependencyProperty.Register("FinishVisibility", typeof(Visibility), typeof(Wizard), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Cancel starts enabled and this class never changes it. Every ShowPage overwrites the
        /// Next, Back and Finish defaults.
        /// </summary>
        public static readonly DependencyProperty IsCancelEnabledProperty =
            DependencyProperty.Register("IsCancelEnabled", typeof(bool), typeof(Wizard), new PropertyMetadata(true));

        public static readonly DependencyProperty IsNextEnabledProperty =
            DependencyProperty.Register("IsNextEnabled", typeof(bool), typeof(Wizard), new PropertyMetadata(true));

        public static readonly DependencyProperty IsBackEnabledProperty =
            DependencyProperty.Register("IsBackEnabled", typeof(bool), typeof(Wizard), new PropertyMetadata(false));

        public static readonly DependencyProperty IsFinishEnabledProperty =
            DependencyProperty.Register("IsFinishEnabled", typeof(bool), typeof(Wizard), new PropertyMetadata(false));

        public static readonly DependencyProperty ToolPanelBackgroundProperty =
            DependencyProperty.Register("ToolPanelBackground", typeof(Brush), typeof(Wizard), new PropertyMetadata(Brushes.DarkGray));

        /// <summary>
        /// No default. While Transition is null, ShowPage creates a new FadeAndGrowTransition on
        /// each page change.
        /// </summary>
        public static readonly DependencyProperty TransitionProperty =
            DependencyProperty.Register("Transition", typeof(Transition), typeof(Wizard));

        /// <summary>
        /// The system brushes are taken once, when the properties are registered; the class itself
        /// never reads any of the button brushes.
        /// </summary>
        public static readonly DependencyProperty ButtonBackgroundProperty =
            DependencyProperty.Register("ButtonBackground", typeof(Brush), typeof(Wizard), new PropertyMetadata(SystemColors.ControlBrush));

        public static readonly DependencyProperty ButtonForegroundProperty =
            DependencyProperty.Register("ButtonForeground", typeof(Brush), typeof(Wizard), new PropertyMetadata(SystemColors.ControlTextBrush));

        public static readonly DependencyProperty ButtonMouseOverBackgroundProperty =
            DependencyProperty.Register("ButtonMouseOverBackground", typeof(Brush), typeof(Wizard), new PropertyMetadata(SystemColors.ControlDarkBrush));

        public static readonly DependencyProperty ButtonMousePressedBackgroundProperty =
            DependencyProperty.Register("ButtonMousePressedBackground", typeof(Brush), typeof(Wizard), new PropertyMetadata(SystemColors.ControlDarkDarkBrush));

        public static readonly DependencyProperty ButtonDisabledBackgroundProperty =
            DependencyProperty.Register("ButtonDisabledBackground", typeof(Brush), typeof(Wizard), new PropertyMetadata(SystemColors.ControlDarkDarkBrush));

        public static readonly DependencyProperty ButtonBorderBrushProperty =
            DependencyProperty.Register("ButtonBorderBrush", typeof(Brush), typeof(Wizard), new PropertyMetadata(Brushes.Black));
        #endregion
        #endregion

        #region Constructors
        static Wizard()
        {
            // Sets the shared colour scheme once, before any Wizard instance is created.
            ColorScheme.Scheme = Scheme.None;

            // Makes WPF apply the default style keyed by the Wizard type, which is where the
            // control's template comes from.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(Wizard), new FrameworkPropertyMetadata(typeof(Wizard)));

            NextCommand = new RoutedCommand("Next", typeof(Wizard));
            BackCommand = new RoutedCommand("Back", typeof(Wizard));
            CancelCommand = new RoutedCommand("Cancel", typeof(Wizard));
            HelpCommand = new RoutedCommand("Help", typeof(Wizard));
            FinishCommand = new RoutedCommand("Finish", typeof(Wizard));

            // Class bindings cover every Wizard, so commands raised inside the control's tree
            // reach these handlers without per-instance bindings.
            CommandManager.RegisterClassCommandBinding(
                typeof(Wizard), new CommandBinding(NextCommand, new ExecutedRoutedEventHandler(OnNextExecuted)));
            CommandManager.RegisterClassCommandBinding(
                typeof(Wizard), new CommandBinding(BackCommand, new ExecutedRoutedEventHandler(OnBackExecuted)));
            CommandManager.RegisterClassCommandBinding(
                typeof(Wizard), new CommandBinding(CancelCommand, new ExecutedRoutedEventHandler(OnCancelExecuted)));
            CommandManager.RegisterClassCommandBinding(
                typeof(Wizard), new CommandBinding(HelpCommand, new ExecutedRoutedEventHandler(OnHelpExecuted)));
            CommandManager.RegisterClassCommandBinding(
                typeof(Wizard), new CommandBinding(FinishCommand, new ExecutedRoutedEventHandler(OnFinishExecuted)));
        }

        public Wizard()
        {
            // Validate throws LicenseException when the provider named in LicenseProvider grants
            // no licence, so an unlicensed Wizard cannot be constructed.
            LicenseManager.Validate(GetType());
        }
        #endregion

        #region Methods
        #region Public methods
        /// <summary>
        /// The part is looked up before ShowPage so the current page can go to it at once. A
        /// replaced template runs this again, fetching the new part and subscribing to it.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            AttachTransitionElement();
            ShowPage(SelectedPageIndex);
        }
        #endregion
        #region Command handlers
        /// <summary>
        /// Class handlers receive the Wizard as sender. Next and Back go through the
        /// SelectedPageIndex setter, so out-of-range steps are ignored: with three pages at index
        /// 2, Next tries 3 and nothing happens.
        /// </summary>
        private static void OnNextExecuted(object sender, ExecutedRoutedEventArgs e) { (sender as Wizard).GoNext(); }
        private static void OnBackExecuted(object sender, ExecutedRoutedEventArgs e) { (sender as Wizard).GoBack(); }
        private static void OnCancelExecuted(object sender, ExecutedRoutedEventArgs e) { (sender as Wizard).RaiseCancel(); }
        private static void OnHelpExecuted(object sender, ExecutedRoutedEventArgs e) { (sender as Wizard).RaiseHelp(); }
        private static void OnFinishExecuted(object sender, ExecutedRoutedEventArgs e) { (sender as Wizard).RaiseFinish(); }

        private void GoNext() { SelectedPageIndex++; }
        private void GoBack() { SelectedPageIndex--; }
        #endregion
        #region Event throwers
        /// <summary>
        /// Handlers receive null EventArgs and must not read them.
        /// </summary>
        private void RaiseCancel() { if (Cancel != null) Cancel(this, null); }
        private void RaiseHelp() { if (Help != null) Help(this, null); }
        private void RaiseFinish() { if (Finish != null) Finish(this, null); }
        #endregion
        #region Private methods
        /// <summary>
        /// Button states are set first. With 3 pages, index 0 gives Back off, Next on and Finish
        /// off; index 2 gives Back on, Next off and Finish on. With no items, index 0 gives Finish
        /// on and then returns before anything is shown.
        /// </summary>
        private void ShowPage(int index)
        {
            if (Items != null)
            {
                IsBackEnabled = index > 0;
                IsNextEnabled = index < Items.Count - 1;
                IsFinishEnabled = !IsNextEnabled;

                if (index >= Items.Count)
                    return;

                // An item that is not a WizardPage becomes null content.
                WizardPage page = Items[index] as WizardPage;

                // Before the template is applied the part is absent, so the method returns with
                // the computed states in place; OnApplyTemplate shows the page later.
                if (transitionElement == null)
                    AttachTransitionElement();

                if (transitionElement == null)
                {
                    return;
                }

                // Next and Back are saved and then forced off so the user cannot navigate during
                // the transition; Finish keeps its computed state.
                savedNextEnabled = IsNextEnabled;
                savedBackEnabled = IsBackEnabled;

                IsNextEnabled = false;
                IsBackEnabled = false;

                // A supplied Transition is one shared instance, and its Direction is overwritten
                // on every page change.
                transitionElement.Transition =
                    Transition == null ?
                    new FadeAndGrowTransition() :
                    Transition;

                // Compares the fields, not the index argument. Going from 2 to 1 gives Backward,
                // while the first display (0 to 0) or setting the current index again gives
                // Forward.
                transitionElement.Transition.Direction = (previousPageIndex > selectedPageIndex) ?
                    TransitionDirection.Backward :
                    TransitionDirection.Forward;

                // Hands the page to the transition element; the saved button states return only
                // when that element raises TransitionCompleted.
                transitionElement.Content = page;
            }
            else
            {
                IsNextEnabled = false;
                IsBackEnabled = false;
                IsFinishEnabled = false;
            }
        }
        /// <summary>
        /// WizardPageChanged fires after the transition rather than when the index changes, so
        /// handlers see Next and Back already restored.
        /// </summary>
        private void OnTransitionCompleted(object sender, EventArgs e)
        {
            IsNextEnabled = savedNextEnabled;
            IsBackEnabled = savedBackEnabled;

            if (WizardPageChanged != null) WizardPageChanged(this, null);
        }
        private void AttachTransitionElement()
        {
            // GetTemplateChild returns null before the template exists; a part of another type
            // makes this cast throw.
            transitionElement = (TransitionElement)this.GetTemplateChild(TransitionElementPartName);
            // Button restoration depends on this subscription, so each newly fetched part needs
            // its own.
            if (transitionElement != null)
                transitionElement.TransitionCompleted += new EventHandler(OnTransitionCompleted);
        }
        #endregion
        #endregion

        #region Properties
        #region Visibility properties
        public Visibility HelpVisibility
        {
            get { return (Visibility)GetValue(HelpVisibilityProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(HelpVisibilityProperty, value); }
        }

        public Visibility CancelVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Visibility)GetValue(CancelVisibilityProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(CancelVisibilityProperty, value); }
        }

        public Visibility NextVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Visibility)GetValue(NextVisibilityProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(NextVisibilityProperty, value); }
        }

        public Visibility BackVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Visibility)GetValue(BackVisibilityProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(BackVisibilityProperty, value); }
        }

        public Visibility FinishVisibility
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Visibility)GetValue(FinishVisibilityProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(FinishVisibilityProperty, value); }
        }

        public bool IsCancelEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(IsCancelEnabledProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(IsCancelEnabledProperty, value); }
        }

        public bool IsNextEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(IsNextEnabledProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(IsNextEnabledProperty, value); }
        }

        public bool IsBackEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(IsBackEnabledProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(IsBackEnabledProperty, value); }
        }

        public bool IsFinishEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (bool)GetValue(IsFinishEnabledProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(IsFinishEnabledProperty, value); }
        }
        #endregion
        #region Appearance properties
        public Brush ToolPanelBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ToolPanelBackgroundProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ToolPanelBackgroundProperty, value); }
        }

        /// <summary>
        /// A plain CLR property rather than a dependency property, so it raises no change
        /// notification; WizardPageChanged is the only signal of a page change.
        /// </summary>
        public int SelectedPageIndex
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return selectedPageIndex; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Out-of-range values, including any value while Items is empty, are silently
                // ignored. Setting the current index again still re-runs ShowPage.
                if (Items.Count > value && value >= 0)
                {
                    // previousPageIndex must be stored before selectedPageIndex changes so
                    // ShowPage can compare the two.
                    previousPageIndex = selectedPageIndex;
                    selectedPageIndex = value;
                    ShowPage(selectedPageIndex);
                }
            }
        }

        public Transition Transition
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Transition)GetValue(TransitionProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(TransitionProperty, value); }
        }
        #endregion
        #region Button appearance properties
        public Brush ButtonBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ButtonBackgroundProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ButtonBackgroundProperty, value); }
        }

        public Brush ButtonForeground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ButtonForegroundProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ButtonForegroundProperty, value); }
        }

        public Brush ButtonMouseOverBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ButtonMouseOverBackgroundProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ButtonMouseOverBackgroundProperty, value); }
        }

        public Brush ButtonMousePressedBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ButtonMousePressedBackgroundProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ButtonMousePressedBackgroundProperty, value); }
        }

        public Brush ButtonDisabledBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ButtonDisabledBackgroundProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ButtonDisabledBackgroundProperty, value); }
        }

        public Brush ButtonBorderBrush
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Brush)GetValue(ButtonBorderBrushProperty); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { SetValue(ButtonBorderBrushProperty, value); }
        }
        #endregion
        #endregion

        #region Events
        /// <summary>
        /// Occurs when the finish button has been clicked.
        /// </summary>
        public event EventHandler Finish;
        /// <summary>
        /// Occurs when the help button has been clicked.
        /// </summary>
        public event EventHandler Help;
        /// <summary>
        /// Occurs when the cancel button has been clicked.
        /// </summary>
        public event EventHandler Cancel;
        /// <summary>
        /// Occurs when a wizard page has changed.
        /// </summary>
        public event EventHandler WizardPageChanged;
        #endregion
    }
}
