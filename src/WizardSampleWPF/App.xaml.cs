/*
 * Starts the WPF application by hand. Main creates the App on an STA thread, sets the startup
 * window to SampleWizardWindow.xaml, then runs the message loop.
 */
using System;

namespace WizardSampleWPFForm {
    public class App : System.Windows.Application {

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("SampleWizardWindow.xaml", System.UriKind.Relative);
        }

        /// <summary>
        /// Application Entry Point.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.STAThreadAttribute()]
        public static void Main() {
            WizardSampleWPFForm.App app = new WizardSampleWPFForm.App();
            // Must run before Run so the startup window is set.
            app.InitializeComponent();
            app.Run();
        }
    }
}
