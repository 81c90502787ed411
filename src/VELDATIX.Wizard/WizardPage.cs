using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using VELDATIX.Wizard.Common;

namespace VELDATIX.Wizard
{
    /// <summary>
    /// Represents a wizard page control.
    /// </summary>
    [LicenseProvider(typeof(VELDATIXLicenseProvider))]
    public sealed class WizardPage : ContentControl
    {
        #region Fields

        /// <summary>
        /// Represents wizard image URI
        /// </summary>
        private const string WizardImageUri = "pack://application:,,,/VELDATIX.Wizard;component/Themes/WizardImage.xaml";

        /// <summary>
        /// Represents wizard image template
        /// </summary>
        private const string WizardImageTemplate = "WizardImage";

        /// <summary>
        /// Identifies the <seealso cref="HeaderLogo"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderLogoProperty =
            DependencyProperty.Register("HeaderLogo", typeof (object), typeof (WizardPage));

        /// <summary>
        /// Identifies the <seealso cref="HeaderBackgroundContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeaderBackgroundContentProperty =
            DependencyProperty.Register("HeaderBackgroundContent", typeof (object), typeof (WizardPage));

        /// <summary>
        /// Identifies the <seealso cref="Caption"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CaptionProperty =
            DependencyProperty.Register("Caption", typeof (string), typeof (WizardPage),
                new PropertyMetadata(@"Caption"));

        /// <summary>
        /// Identifies the <seealso cref="Description"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof (string), typeof (WizardPage),
                new PropertyMetadata(@"Description content"));

        /// <summary>
        /// Identifies the <seealso cref="DescriptionPanelBackground"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty DescriptionPanelBackgroundProperty =
            DependencyProperty.Register("DescriptionPanelBackground", typeof (Brush), typeof (WizardPage),
                new PropertyMetadata(Brushes.White));

        #endregion

        #region Constructor

        /// <summary>
        /// Static constructor - provides overriding of default style key property
        /// to load default WizardPage style.
        /// </summary>
        static WizardPage()
        {
            // Makes the theme's WizardPage style the default look instead of ContentControl's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (WizardPage),
                new FrameworkPropertyMetadata(typeof (WizardPage)));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardPage"/> class.
        /// </summary>
        public WizardPage()
        {
            // Runs first, so an unlicensed use fails before the resource dictionary is loaded.
            LicenseManager.Validate(GetType());
            // Loads the dictionary again for every page. A missing file makes the constructor
            // throw.
            ResourceDictionary imageSource = new ResourceDictionary {Source = new Uri(WizardImageUri)};
            // A missing key leaves HeaderLogo null. This is a local value, so a style setter for
            // HeaderLogo has no effect, though XAML can still replace it.
            HeaderLogo = imageSource[WizardImageTemplate];
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the control that is displayed on the header
        /// wizard panel.
        /// </summary>
        public object HeaderLogo
        {
            // Holds any object. The constructor fills it from the image dictionary.
            get { return GetValue(HeaderLogoProperty); }
            set { SetValue(HeaderLogoProperty, value); }
        }

        /// <summary>
        /// Gets or sets the control that specifies background of the
        /// header wizard panel.
        /// </summary>
        public object HeaderBackgroundContent
        {
            // Has no default, so the header background stays empty unless set.
            get { return GetValue(HeaderBackgroundContentProperty); }
            set { SetValue(HeaderBackgroundContentProperty, value); }
        }

        /// <summary>
        /// Gets or sets caption text.
        /// </summary>
        public string Caption
        {
            // Defaults to the text "Caption" until set.
            get { return (string) GetValue(CaptionProperty); }
            set { SetValue(CaptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets description text.
        /// </summary>
        public string Description
        {
            // Defaults to the text "Description content" until set.
            get { return (string) GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the description background brush.
        /// </summary>
        public Brush DescriptionPanelBackground
        {
            // Defaults to white.
            get { return (Brush) GetValue(DescriptionPanelBackgroundProperty); }
            set { SetValue(DescriptionPanelBackgroundProperty, value); }
        }

        #endregion
    }
}
