// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog, which no registry here serves.
// It holds only what SoltaRa calls (IsFolderPicker, ShowDialog, FileName) and hands the choice of a
// folder on to System.Windows.Forms.FolderBrowserDialog; it picks folders only.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        public bool IsFolderPicker { get; set; }

        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return CommonFileDialogResult.Cancel;
                }
                FileName = dialog.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
