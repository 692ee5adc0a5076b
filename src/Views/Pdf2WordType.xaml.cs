/*
 * Option panel whose two checked handlers write "doc" or "docx" into the main window's docFormat,
 * which the converter reads when a job runs.
 */
using System.Windows;
using System.Windows.Controls;

namespace SoltaRa.Views
{
    /// <summary>
    /// Pdf2WordType.xaml 的交互逻辑
    /// </summary>
    public partial class Pdf2WordType : UserControl
    {
        MainWindow parent;

        public Pdf2WordType(MainWindow obj)
        {
            InitializeComponent();
            parent = obj;
        }

        private void PDF_Convert_Word_DOC_Checked(object sender, RoutedEventArgs e)
        {
            // parent is still null if a checked event fires during InitializeComponent, before the
            // constructor assigns it.
            if (parent != null)
            {
                parent.docFormat = "doc";
            }
        }

        private void PDF_Convert_Word_DOCX_Checked(object sender, RoutedEventArgs e)
        {
            if (parent != null)
            {
                parent.docFormat = "docx";
            }
        }
    }
}
