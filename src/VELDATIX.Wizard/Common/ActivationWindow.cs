/*
 * Modal dialog that shows a licence message and accepts a key; a valid key passed to
 * LicenseValidator.TryActivate closes it, an invalid one shows an error and keeps it open.
 */
using System;
using System.Windows;
using Microsoft.Windows.Design;

namespace VELDATIX.Wizard.Common
{
    [ToolboxBrowsable(false)]
    public partial class ActivationWindow
    {
        internal ActivationWindow()
        {
            InitializeComponent();
        }

        internal void ShowWithMessage(String text)
        {
            MessageBlock.Text = text;
            // Blocks until closed, so the caller's licence check afterwards sees any activation
            // made here.
            ShowDialog();
        }
        
        private void ActiveButton_Click(object sender, RoutedEventArgs e)
        {
            if (LicenseValidator.TryActivate(KeyTextBox.Text))
                Close();
            else
                MessageBox.Show("Invalid licence key");
        }

        private void ExitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void EnterKeyClick(object sender, RoutedEventArgs e)
        {
            ActivationPanel.Visibility = Visibility.Visible;
        }
    }
}
