using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Forms;
using System.IO;
using SoltaRa.DataModel;
using Microsoft.WindowsAPICodePack.Dialogs;
using Aspose.Pdf;
using SoltaRa.Class;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace SoltaRa
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Also used as the process name for the single-instance check, as the default output
        /// folder name and as app_name in the upgrade check, so it must match the executable name.
        /// </summary>
        public const string APP_NAME = "SoltaRa";
        /// <summary>
        /// Must be three dot-separated integers, because UpgradeThread parses segments 0 to 2. A
        /// malformed value makes every upgrade check end in its catch without a prompt.
        /// </summary>
        public const string APP_VERSION = "1.0.1";

        /// <summary>
        /// Next id for an added file. Files get 0, 1, 2... in the order they are appended to
        /// fileList, so fileList[seq] is that file. TaskThreadFunc relies on this.
        /// </summary>
        private int seq = 0;
        /// <summary>
        /// Output format handed to every PdfConvertFile. The tests use doc, docx and txt.
        /// </summary>
        public string docFormat = "doc";

        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        private static extern bool ShowWindowAsync(IntPtr hWnd, int cmdShow);
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        [DllImport("user32.dll")]
        public static extern void SwitchToThisWindow(IntPtr hWnd, bool fAltTab);

        /// <summary>
        /// Append-only. Removing rows only touches listView, so indexes keep matching seq.
        /// </summary>
        private List<UserFileInfo> fileList = new List<UserFileInfo>();
        /// <summary>
        /// Pending tasks. busyList holds started ones, at most 3. Both lists are changed only under
        /// lock(taskList).
        /// </summary>
        private List<UserTask> taskList = new List<UserTask>();
        private List<UserTask> busyList = new List<UserTask>();

        public MainWindow()
        {
            // The result includes this process, so more than 1 means another copy is running.
            Process[] instances = Process.GetProcessesByName(APP_NAME);
            if (instances.Length > 1)
            {
                foreach (Process process in instances)
                {
                    // Only an instance that already has a main window is brought forward. If none
                    // has one, this copy carries on starting.
                    if (process.MainWindowHandle != IntPtr.Zero)
                    {
                        ShowWindowAsync(process.MainWindowHandle, 5);
                        SetForegroundWindow(process.MainWindowHandle);
                        SwitchToThisWindow(process.MainWindowHandle, true);
                        // Exits before InitializeComponent, so this copy never shows a window.
                        Environment.Exit(Environment.ExitCode);
                    }
                }
            }
            InitializeComponent();

            ConvertTypeTab.Children.Clear();
            //PDF转Word
            Views.Pdf2WordType pdf2wordtab = new Views.Pdf2WordType(this);
            ConvertTypeTab.Children.Add(pdf2wordtab);

            seq = 0;
            docFormat = "doc";

            // An unset key must come back as an empty string, because Length on null would throw
            // here.
            string outDir = ConfigTools.GetInstance().GetValue("Config.outputDir");
            if(outDir.Length == 0)
            {
                // The default is the user's Documents folder plus \SoltaRa.
                outDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                outDir += "\\" + APP_NAME;
            }

            if (!Directory.Exists(outDir))
            {
                Directory.CreateDirectory(outDir);
            }

            // Written back so the worker thread reads the folder from config instead of the
            // TextBox, which belongs to the UI thread.
            ConfigTools.GetInstance().SetValue("Config.outputDir", outDir);
            this.outputDir.Text = outDir;
           

            // Both threads are background threads, so they do not keep the process alive after the
            // window closes.
            Thread task_thread = new Thread(new ThreadStart(TaskThreadFunc));
            task_thread.IsBackground = true;
            task_thread.Start();

            Thread upgrade_thread = new Thread(new ThreadStart(UpgradeThread));
            upgrade_thread.IsBackground = true;
            upgrade_thread.Start();
        }

        /// <summary>
        /// Runs on the UI thread via UpgradeMessageBox. force 1 shows a notice and then always
        /// downloads. Any other value downloads only if the user confirms.
        /// </summary>
        private void UpgradeAction(int force, string url)
        {
            Window mainWindow = Window.GetWindow(this);
            if (force == 1)
            {
                var tips = new Views.UserMessageBox("发现新版本啦!");
                tips.Owner = mainWindow;
                tips.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                tips.ShowDialog();

                var download = new Views.DownloadDialog(url);
                download.Owner = mainWindow;
                download.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                download.ShowDialog();
            }
            else
            {
                var tips = new Views.UserConfirmBox("发现新版本啦!");
                tips.Owner = mainWindow;
                tips.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                Nullable<bool> result = tips.ShowDialog();
                if (result == true)
                {
                    var download = new Views.DownloadDialog(url);
                    download.Owner = mainWindow;
                    download.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    download.ShowDialog();
                }
            }
        }

        private void UpgradeMessageBox(int force, string url)
        {
            // Invoke is synchronous, so the upgrade thread waits here until the dialogs close.
            this.Dispatcher.Invoke(new UpdateUIUpgradeDelegate(this.UpgradeAction), force, url);
        }

        /// <summary>
        /// One check per start. The body sent is {"app_name":"SoltaRa"}. The reply must be an
        /// object with ret 0 and data.app_version, data.download_url and data.force_upgrade.
        /// </summary>
        private void UpgradeThread()
        {
            HttpClient client = new HttpClient();
            string content = "{\"app_name\":\"" + APP_NAME + "\"}";
            string responseBody = "";
            int retCode = client.Post("https://vendor.example/v1/upgrade_check", content, out responseBody);
            Console.WriteLine("response: " + responseBody);

            if (retCode == 404)
            {
                return;
            }

            // Only 200, 201 and 403 bodies are parsed. Any other status, including 404 above, ends
            // the check silently.
            switch (retCode)
            {
                case 200:
                case 403:
                case 201:
                    try
                    {
                        var jsonRet = Newtonsoft.Json.JsonConvert.DeserializeObject(responseBody);
                        var jsonObj = (Newtonsoft.Json.Linq.JObject)jsonRet;
                        if (int.Parse(jsonObj["ret"].ToString()) == 0)
                        {
                            string app_version = jsonObj["data"]["app_version"].ToString();
                            string download_url = jsonObj["data"]["download_url"].ToString();
                            int force = int.Parse(jsonObj["data"]["force_upgrade"].ToString());

                            string[] segs = app_version.Split('.');
                            int newMajor = int.Parse(segs[0]);
                            int newMinor = int.Parse(segs[1]);
                            int newPatch = int.Parse(segs[2]);

                            string[] curSegs = APP_VERSION.Split('.');
                            int curMajor = int.Parse(curSegs[0]);
                            int curMinor = int.Parse(curSegs[1]);
                            int curPatch = int.Parse(curSegs[2]);

                            // Compared part by part, so 1.1.0 beats 1.0.1 although its patch is
                            // lower, and 2.0.0 beats 1.9.9. An equal or lower version shows
                            // nothing.
                            if (newMajor > curMajor)
                            {
                                UpgradeMessageBox(force, download_url);
                            }
                            else if (newMajor == curMajor)
                            {
                                if (newMinor > curMinor)
                                    UpgradeMessageBox(force, download_url);
                                else if (newMinor == curMinor)
                                {
                                    if (newPatch > curPatch)
                                        UpgradeMessageBox(force, download_url);
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // Bad JSON, a missing field, a non-numeric part or fewer than three
                        // version parts all end here without a prompt.
                        Console.WriteLine("upgrade check err: " + e.Message);
                    }
                    break;
            }
        }

        private void Btn_Minimized_Click(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Minimized;
        }

        private void Btn_Closed_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Exit ends the whole process, background threads included, even if other windows are
            // still open.
            Environment.Exit(Environment.ExitCode);
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the check.
            if (e.LeftButton == MouseButtonState.Pressed)
                this.DragMove();
            e.Handled = true;
        }

        private void Btn_Home_Site_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://vendor.example");
        }

        /// <summary>
        /// Polls once a second and starts at most 3 conversions at a time. A slot frees when the UI
        /// thread removes a finished or failed task from busyList.
        /// </summary>
        public void TaskThreadFunc()
        {
            while (true)
            {
                // Counts are read outside the lock. This thread is the only one that removes from
                // taskList, so a list seen non-empty is still non-empty inside the lock.
                if (this.taskList.Count == 0 || busyList.Count >= 3)
                {
                    Thread.Sleep(1 * 1000);
                    continue;
                }

                lock (taskList)   //taskList、busyList 与界面线程共用
                {
                    UserTask task = taskList.First();
                    // Added to busyList before it leaves taskList, so at no moment are both lists
                    // empty while a task moves. The idle checks that re-enable ConvertBtn and
                    // allow removal depend on that.
                    this.busyList.Add(task);
                
                    // Task IDs in taskList are unique because PDF_Convert_Click skips duplicates,
                    // so this removes the task just taken.
                    for(int i=0; i< taskList.Count; i++)
                    {
                        if(task.taskID == taskList[i].taskID)
                        {
                            taskList.RemoveAt(i);
                            Console.WriteLine("taskList size: " + this.taskList.Count);
                            break;
                        }
                    }

                    // Indexed by seq. This works only because fileList is append-only and seq
                    // starts at 0.
                    var file =  fileList[task.taskID];
                    //开始转换
                    var outPath = ConfigTools.GetInstance().GetValue("Config.outputDir");
                    // Creating it is what starts the conversion. The result comes back through
                    // CallBackUIConvertStart/Finsh/Failed with the file's seq.
                    var convertFile = new PdfConvertFile(this, file, outPath, docFormat);
                }
            }
        }

        /// <summary>
        /// Depth-first search for a T with the given name, where an empty name takes the first T.
        /// Only children that are not T are searched into, so a T nested inside another T is never
        /// found. A null parent gives null.
        /// </summary>
        public static T FindChildByName<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null) return null;
            T foundChild = null;

            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                //递归查找
                var child = VisualTreeHelper.GetChild(parent, i);
                var vchild = child as T;
                if (vchild == null)
                {
                    foundChild = FindChildByName<T>(child, childName);
                    if (foundChild != null)
                        break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }
            return foundChild;
        }

        /// <summary>
        /// Returns the first descendant of the type, searching each child's subtree before its next
        /// sibling. Returns null when there is none.
        /// </summary>
        private ChildType FindVisualChild<ChildType>(DependencyObject obj) where ChildType : DependencyObject
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is ChildType)
                    return child as ChildType;
                ChildType childType = this.FindVisualChild<ChildType>(child);
                if (childType != null)
                    return childType;
            }
            return default(ChildType);
        }

        public void CallBackUIConvertStart(int taskID)
        {
            Console.WriteLine(taskID);
            // Called from a conversion thread. Invoke blocks it until the row is updated.
            this.Dispatcher.Invoke(new UpdateUIConvertStartDelegate(this.UpdateUIConvertStartAction), taskID);
        }

        public void CallBackUIConvertFinsh(int taskID)
        {
            Console.WriteLine(taskID);
            this.Dispatcher.Invoke(new UpdateUIConvertFinshDelegate(this.UpdateUIConvertFinshAction), taskID);
        }

        public void CallBackUIConvertFailed(int taskID)
        {
            Console.WriteLine(taskID);
            this.Dispatcher.Invoke(new UpdateUIConvertFailedDelegate(this.UpdateUIConvertFailedAction), taskID);
        }

        /// <summary>
        /// Marks the row with this seq as converting. Only one of the three status icons is visible
        /// at a time.
        /// </summary>
        public void UpdateUIConvertStartAction(int taskID)
        {
            UserFileInfo file = null;
            bool ret = false;

            for (int i = 0; i < this.listView.Items.Count; ++i)
            {
                file = (UserFileInfo)listView.Items[i];
                if (taskID == file.seq)
                {
                    ret = true;
                    break;
                }
            }

            if (ret)
            {
                System.Windows.Controls.ListViewItem item = this.listView.ItemContainerGenerator.ContainerFromItem(file) as System.Windows.Controls.ListViewItem;
                // With item null these lookups return null, so they run before the check below
                // without effect.
                var convertStatus = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatus");
                var convertStatusSuccess = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatusSuccess");
                var convertStatusFailed = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatusFailed");
                if (item != null)   //行在视野外时没有生成容器
                {
                    convertStatusSuccess.Visibility = Visibility.Hidden;
                    convertStatusFailed.Visibility = Visibility.Hidden;
                    convertStatus.Visibility = Visibility.Visible;
                }
            }
        }

        public void UpdateUIConvertFinshAction(int taskID)
        {
            UserFileInfo file = null;
            bool ret = false;

            for (int i = 0; i < this.listView.Items.Count; ++i)
            {
                file = (UserFileInfo)listView.Items[i];
                if (taskID == file.seq)
                {
                    ret = true;
                    break;
                }
            }

            if (ret)
            {
                System.Windows.Controls.ListViewItem item = this.listView.ItemContainerGenerator.ContainerFromItem(file) as System.Windows.Controls.ListViewItem;
                var convertStatus = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatus");
                var convertStatusSuccess = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatusSuccess");
                var convertStatusFailed = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatusFailed");
                if (item != null)   //行在视野外时没有生成容器
                {
                    convertStatus.Visibility = Visibility.Hidden;
                    convertStatusFailed.Visibility = Visibility.Hidden;
                    convertStatusSuccess.Visibility = Visibility.Visible;
                }
                
                // Frees a worker slot. The lock is shared with TaskThreadFunc, which caps running
                // work at 3 by busyList.Count.
                lock (taskList)
                {
                    for (int i = 0; i < busyList.Count; ++i)
                    {
                        if(taskID == busyList[i].taskID)
                        {
                            busyList.RemoveAt(i);
                            break;
                        }
                    }
                }
                Console.WriteLine("busyList size: " + busyList.Count);

            }

            // The button comes back only when nothing is queued or running.
            if (this.taskList.Count == 0 && this.busyList.Count == 0)
            {
                this.ConvertBtn.IsEnabled = true;
            }
        }

        /// <summary>
        /// Same as the finish case but shows the failed icon. A failed task also frees its slot.
        /// </summary>
        public void UpdateUIConvertFailedAction(int taskID)
        {
            UserFileInfo file = null;
            bool ret = false;

            for (int i = 0; i < this.listView.Items.Count; ++i)
            {
                file = (UserFileInfo)listView.Items[i];
                if (taskID == file.seq)
                {
                    ret = true;
                    break;
                }
            }

            if (ret)
            {
                System.Windows.Controls.ListViewItem item = this.listView.ItemContainerGenerator.ContainerFromItem(file) as System.Windows.Controls.ListViewItem;
                var convertStatus = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatus");
                var convertStatusSuccess = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatusSuccess");
                var convertStatusFailed = FindChildByName<System.Windows.Controls.Image>(item, "ConvertStatusFailed");
                if (item != null)   //行在视野外时没有生成容器
                {
                    convertStatus.Visibility = Visibility.Hidden;
                    convertStatusSuccess.Visibility = Visibility.Hidden;
                    convertStatusFailed.Visibility = Visibility.Visible;
                }
                lock (taskList)
                {
                    for (int i = 0; i < busyList.Count; ++i)
                    {
                        if (taskID == busyList[i].taskID)
                        {
                            busyList.RemoveAt(i);
                            break;
                        }
                    }
                }
                Console.WriteLine("busyList size: " + busyList.Count);
            }

            if (this.taskList.Count == 0 && this.busyList.Count == 0)
            {
                this.ConvertBtn.IsEnabled = true;
            }
        }

        private void Drop_file_event(object sender, RoutedEventArgs e)
        {
        }

        private void Choose_Folder_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new CommonOpenFileDialog();
            dialog.IsFolderPicker = true;
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
            {
                this.outputDir.Text = dialog.FileName;
                if (!Directory.Exists(dialog.FileName))
                {
                    Directory.CreateDirectory(dialog.FileName);
                }
                // Saved so tasks started later write to the new folder.
                ConfigTools.GetInstance().SetValue("Config.outputDir", dialog.FileName);
            }
        }

        private void Open_Folder_Click(object sender, RoutedEventArgs e)
        {
            if (Directory.Exists(this.outputDir.Text))
            {
                System.Diagnostics.Process.Start(this.outputDir.Text);
            }
        }

        private void Add_PDF_File_Click(object sender, RoutedEventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "支持文件|*.pdf";
            dialog.Multiselect = true;
            dialog.AddExtension = true;
            dialog.DereferenceLinks = true;
            var result = dialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                string[] files = dialog.FileNames;
                if (files.Length > 0)
                {
                    foreach (string file in files)
                    {
                        // Splits at the last backslash. For C:\a\b.pdf the name is b.pdf and the
                        // path is C:\a.
                        int index = file.LastIndexOf('\\');
                        string fileName = file.Substring(index + 1);
                        string filePath = file.Substring(0, index);

                        // The PDF is opened here only to count pages. The default range is the
                        // whole document, 1 to total.
                        Aspose.Pdf.Document doc = new Document(file);
                        int total = doc.Pages.Count();
                        var frm_size = FileTools.FileSizeFormat(FileTools.GetFileSize(file));
                        int start_page = 1;
                        int end_page = total;

                        UserFileInfo info = new UserFileInfo(this.seq, fileName, filePath, frm_size,
                            total, start_page, end_page);
                        // Added to listView and fileList together, then seq is incremented, to
                        // keep fileList[seq] pointing at this file.
                        this.listView.Items.Add(info);
                        this.fileList.Add(info);
                        ++this.seq;
                    }

                    this.DropArea.Visibility = Visibility.Hidden;
                    this.DataListView.Visibility = Visibility.Visible;

                }
            }
        }

        private void Choose_PDF_Page_Click(object sender, RoutedEventArgs e)
        {
            Window mainWindow = Window.GetWindow(this);
            // The button sits in a row template, so its DataContext is that row's file.
            UserFileInfo file = (sender as System.Windows.Controls.Button).DataContext as UserFileInfo;
            var choose = new Views.PdfPageChooseDialog(file);
            choose.Owner = mainWindow;
            choose.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var ret = choose.ShowDialog();
            if (ret == true)
            {
                // The dialog's copy replaces the entry with the same seq in both lists, so the
                // worker thread, which reads fileList, sees the new page range.
                file = choose.fileInfo;
                for (int i = 0; i < listView.Items.Count; ++i)
                {
                    UserFileInfo d = listView.Items[i] as UserFileInfo;
                    
                    if (file.seq == d.seq)
                    {
                        listView.Items[i] = file;
                        break;
                    }
                }

                for (int i = 0; i < this.fileList.Count; ++i)
                {
                    UserFileInfo d = this.fileList[i];

                    if (file.seq == d.seq)
                    {
                        fileList[i] = file;
                        break;
                    }
                }
                listView.Items.Refresh();
            }
        }

        private void Open_Dir_PDF_File_Click(object sender, RoutedEventArgs e)
        {
            if (Directory.Exists(this.outputDir.Text))
            {
                System.Diagnostics.Process.Start(this.outputDir.Text);
            }
        }

        private void Remove_PDF_File_Click(object sender, RoutedEventArgs e)
        {
            // Allowed only while idle. Only the list row goes; fileList keeps the entry so seq
            // indexes stay valid.
            if (taskList.Count == 0 && busyList.Count == 0)
            {
                UserFileInfo file = (sender as System.Windows.Controls.Button).DataContext as UserFileInfo;
                this.listView.Items.Remove(file);
                if (this.listView.Items.IsEmpty)
                {
                    this.DataListView.Visibility = Visibility.Hidden;
                    this.DropArea.Visibility = Visibility.Visible;
                }
            }
            else
            {
                Window mainWindow = Window.GetWindow(this);
                var tips = new Views.UserMessageBox("当前有任务正在处理!");
                tips.Owner = mainWindow;
                tips.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                tips.ShowDialog();
            }
        }

        private void Clear_PDF_File_Click(object sender, RoutedEventArgs e)
        {
            if (taskList.Count == 0 && busyList.Count == 0)
            {
                this.listView.Items.Clear();
                this.DataListView.Visibility = Visibility.Hidden;
                this.DropArea.Visibility = Visibility.Visible;
            }
            else
            {
                Window mainWindow = Window.GetWindow(this);
                var tips = new Views.UserMessageBox("当前有任务正在处理!");
                tips.Owner = mainWindow;
                tips.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                tips.ShowDialog();
            }
        }

        /// <summary>
        /// Queues every listed file once by seq, and a file already waiting is not queued again.
        /// </summary>
        private void PDF_Convert_Click(object sender, RoutedEventArgs e)
        {
            if (this.listView.Items.Count == 0)
            {
                Window mainWindow = Window.GetWindow(this);
                var tips = new Views.UserMessageBox("请先添加文件!");
                tips.Owner = mainWindow;
                tips.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                tips.ShowDialog();
                return;
            }
            

            if (this.listView.Items.Count > 0)
            {
                
                // Disabled first because the duplicate check only looks at taskList. Once tasks
                // move to busyList, a second click could otherwise queue them again. The button
                // stays off until both lists drain.
                this.ConvertBtn.IsEnabled = false;
                lock (taskList)
                {
                    for (int j = 0; j < this.listView.Items.Count; ++j)
                    {
                        UserFileInfo d = (UserFileInfo)this.listView.Items[j];

                        bool ret = false;
                        UserTask task = new UserTask();
                        task.taskID = d.seq;

                        for (int i = 0; i < this.taskList.Count; ++i)
                        {
                            if (this.taskList[i].taskID == task.taskID)
                            {
                                ret = true;
                                break;
                            }
                        }
                        if (!ret)
                        {
                            this.taskList.Add(task);
                        }
                    }
                }
                
            }
        }

        private void Button_Drop(object sender, System.Windows.DragEventArgs e)
        {
            string[] files = (string[])e.Data.GetData(System.Windows.DataFormats.FileDrop);
            if (files == null)   //拖入的不是文件
            {
                return;
            }
            int cnt = 0;
            foreach (string file in files)
            {
                int index = file.LastIndexOf('\\');
                string fileName = file.Substring(index + 1);
                string filePath = file.Substring(0, index);
                
                // The extension check is case-insensitive, so a.PDF is accepted. Other dropped
                // files are skipped.
                index = fileName.LastIndexOf('.');
                string extName = fileName.Substring(index + 1);
                if (extName.ToLower() == "pdf")
                {
                    cnt++;
                    Aspose.Pdf.Document doc = new Document(file);
                    int total = doc.Pages.Count();
                    var frm_size = FileTools.FileSizeFormat(FileTools.GetFileSize(file));
                    int start_page = 1;
                    int end_page = total;

                    UserFileInfo info = new UserFileInfo(this.seq, fileName, filePath, frm_size,
                        total, start_page, end_page);
                    this.listView.Items.Add(info);
                    this.fileList.Add(info);
                    ++this.seq;
                }

            }
            
            // The list is shown only if at least one PDF was added.
            if (cnt > 0)
            {
                this.DropArea.Visibility = Visibility.Hidden;
                this.DataListView.Visibility = Visibility.Visible;
            }
        }

        private delegate void UpdateUIWeixinLoginInfoDelegate();
        private delegate void UpdateUIPersonCenterInfoDelegate();
        private delegate void UpdateUIUpgradeDelegate(int force, string url);
        private delegate void UpdateUIConvertFinshDelegate(int taskID);
        private delegate void UpdateUIConvertStartDelegate(int taskID);
        private delegate void UpdateUIConvertFailedDelegate(int taskID);
    }
}
