/*
 * Window that shows the given text in its message element and closes when OK is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRa.Views
{
    public partial class UserMessageBox : Window
    {
        public UserMessageBox(string text)
        {
            InitializeComponent();
            message.Text = text;
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            Close();

        }
    }
}
