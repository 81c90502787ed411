/*
 * Hosts a sample wizard. Finishing or cancelling closes the window, and a button fills the path
 * box from a folder picker. Entering page index 3 plays a ten-second progress animation and then
 * advances to the next page automatically.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VELDATIX.Wizard;

namespace WizardSampleWPFForm {
    /// <summary>
    /// Interaction logic for SampleWizardWindow.xaml
    /// </summary>
    public partial class SampleWizardWindow : Window {
        public SampleWizardWindow() {
            InitializeComponent();
        }

        private void Wizard_Finish(object sender, EventArgs e) {
            this.Close();
        }

        private void Wizard_Cancel(object sender, System.EventArgs e) {
            this.Close();
        }

        private void Wizard_Help(object sender, System.EventArgs e) {
        }

        private void wizard1_WizardPageChanged(object sender, EventArgs e) {
            // On page index 3, Next stays disabled until the animation completes.
            if (wizard1.SelectedPageIndex == 3) {
                wizard1.IsNextEnabled = false;
                progressBar.Value = progressBar.Minimum;

                var animation = new System.Windows.Media.Animation.DoubleAnimation(progressBar.Minimum, progressBar.Maximum, System.TimeSpan.FromSeconds(10));
                animation.Completed += (c, d) => {
                    wizard1.IsNextEnabled = true;
                    // Moving past the last step raises this handler again with an index above 3.
                    wizard1.SelectedPageIndex++;
                };
                progressBar.BeginAnimation(ProgressBar.ValueProperty, animation);
            }

            // Back is disabled on every page after index 3.
            if (wizard1.SelectedPageIndex > 3) {
                wizard1.IsBackEnabled = false;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            var folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // The path box changes only when the dialog returns OK.
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                tb_Path.Text = folderBrowserDialog.SelectedPath;
        }
    }
}
