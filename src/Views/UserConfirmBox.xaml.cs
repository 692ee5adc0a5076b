/*
 * Shows a message in a modal window and reports the choice through DialogResult, true for OK and
 * false for Cancel, which the caller reads from ShowDialog.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRa.Views
{
    public partial class UserConfirmBox : Window
    {
        public UserConfirmBox(string text)
        {
            InitializeComponent();
            message.Text = text;
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
