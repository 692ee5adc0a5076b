/*
 * Lets the user pick a page range for a file. The constructor shows the page count and current
 * range. OK validates and clamps the typed numbers, then writes them back into the same object
 * that was passed in. The caller learns the outcome through DialogResult.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using UserTools;
using SoltaRa.DataModel;
using SoltaRa.Class;

namespace SoltaRa.Views
{
    /// <summary>
    /// PdfPageChooseDialog.xaml 的交互逻辑
    /// </summary>
    public partial class PdfPageChooseDialog : Window
    {
        public PdfPageChooseDialog(UserFileInfo fileInfo)
        {
            InitializeComponent();
            this.fileInfo = fileInfo;
            totalPage.Text = fileInfo.pageCount.ToString();    //显示总页数
            startPage.Text = fileInfo.startPage.ToString();   //显示开始页
            endPage.Text = fileInfo.endPage.ToString();   //显示结束页
        }

        private void Btn_Closed_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void OK_Button_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order, empty first and then numeric, so each failure shows its own
            // message and leaves the dialog open.
            if (startPage.Text.Trim().Count() == 0 || endPage.Text.Trim().Count() == 0)
            {
                Window window = Window.GetWindow(this);
                UserMessageBox dlg = new UserMessageBox("选择页不能为空!");
                dlg.Owner = window;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dlg.ShowDialog();
                return;
            }

            if (FunctionTools.IsNumeric(startPage.Text.Trim()) == false || FunctionTools.IsNumeric(endPage.Text.Trim()) == false )
            {
                Window window = Window.GetWindow(this);
                UserMessageBox dlg = new UserMessageBox("选择页必须为数字!");
                dlg.Owner = window;
                dlg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                dlg.ShowDialog();
                return;
            }

            int nStart,nEnd;
            nStart = int.Parse(startPage.Text);
            nEnd = int.Parse(endPage.Text);

            //区间规整
            if (nStart < 1 || nStart > fileInfo.pageCount)
            {
                // A start outside 1..pageCount resets to 1. The end is checked against the
                // corrected start: with 10 pages, start 0 and end 15 become 1 and 10, and start 4
                // with end 2 gives end 10.
                nStart = 1;
                startPage.Text = nStart.ToString();
            }
            if (nEnd < nStart || nEnd > fileInfo.pageCount)
            {
                nEnd = fileInfo.pageCount;
                endPage.Text = nEnd.ToString();
            }

            fileInfo.startPage = nStart;
            fileInfo.endPage = nEnd;
            // Setting DialogResult requires the window to have been opened with ShowDialog;
            // otherwise WPF throws.
            DialogResult = true;     //点确定，关闭弹窗
            Close();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;  //取消
            Close();
        }

        public UserFileInfo fileInfo{get;set;}   //要修改的文件
    }
}
