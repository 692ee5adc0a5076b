/*
 * Downloads a file from a URL into a temp folder under local application data and shows percent
 * progress. When done, it closes, launches the downloaded file and shuts the application down. The
 * constructor starts the download on a background thread, which sends every UI update through
 * Dispatcher.Invoke. Cancelling sets isExit, which the loop checks before each write, and an
 * unfinished file is deleted.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Net;
using System.Threading;
using System.Diagnostics;

namespace SoltaRa.Views
{
    /// <summary>
    /// DownloadDialog.xaml 的交互逻辑
    /// </summary>
    public partial class DownloadDialog : Window
    {
        Thread thread;
        /// <summary>
        /// Set by the UI thread on cancel and checked by the download thread between chunks.
        /// </summary>
        bool isExit;   //下载窗体退出标志
        string url;   //下载URL
        string saveDir;  //保存文件目录
        string fullpath;

        delegate void UpdateUIDownloadDelegate(int percent);    //声明一个委托
        delegate void UpdateUIDownloadFinshDelegate();   //UI下载完成进度条

        private void downloadThread()
        {
            WebResponse response = null;
            try
            {
                response = WebRequest.Create(url).GetResponse();
                if (response == null)
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("download http err: " + e.Message);
                return;
            }

            long lStartPos = 0;     //文件已下载长度
            long fileSize = response.ContentLength;  //获取欲下载文件的总长度
            Stream stream = response.GetResponseStream();

            //取文件名
            int indexPos = url.LastIndexOf('/');
            // The local name is everything after the last slash, so ".../setup.exe" is saved as
            // setup.exe, and any query string stays part of the name.
            string fileName = url.Substring(indexPos + 1);
            fullpath = saveDir + "\\" + fileName;   //打开本地文件
            Stream fs = new FileStream(fullpath, FileMode.Create);

            byte[] nbytes = new byte[1024];
            int lastPercent = 0;
            try
            {
                int nReadSize = stream.Read(nbytes, 0, nbytes.Length); //读取http返回的数据流
                while (nReadSize > 0)
                {
                    if (isExit == true)
                    {
                        Console.WriteLine("000000000");
                        break;
                    }

                    fs.Write(nbytes, 0, nReadSize);    //将读到的文件流写入本地文件
                    lStartPos += nReadSize;  //设置已下载长度
                    nReadSize = stream.Read(nbytes, 0, nbytes.Length);    //读取下一个流

                    //更行ui进度条
                    lastPercent = (int)((float)lStartPos / fileSize * 100.0);
                    // Invoke blocks until the UI thread has applied the update.
                    Dispatcher.Invoke(new UpdateUIDownloadDelegate(DownloadAction), new object[] { lastPercent });
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("download http err: " + e.Message);
            }

            stream.Close();
            fs.Close();
            response.Close();

            //下载完成
            if (lastPercent == 100)
            {
                Dispatcher.Invoke(new UpdateUIDownloadFinshDelegate(DownloadFinshAction), new object[] { });
            }
            else
            {
                File.Delete(fullpath);   //取消或中断：删除未下载完的文件
            }
        }

        private void DownloadAction(int percent)
        {
            progress.Value = percent;
            percentInfo.Text = string.Format("{0}%", percent);
        }

        private void DownloadFinshAction()
        {
            Close();

            //打开安装程序
            Process.Start(fullpath);

            // Closing this window alone does not end the process, so the whole application is shut
            // down after the file is launched.
            Application.Current.Shutdown();    //退出程序
        }

        //按钮回调－－取消下载
        private void Btn_Cancel_Download_Click(object sender, RoutedEventArgs e)
        {
            isExit = true;
            Close();
        }

        //构造函数
        public DownloadDialog(string url)
        {
            InitializeComponent();
            this.url = url;
            isExit = false;
            //创建保存目录
            string saveDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            saveDir += "\\RalsaLinConverter\\Temp";
            if (Directory.Exists(saveDir) == false)
            {
                Directory.CreateDirectory(saveDir);
            }
            this.saveDir = saveDir;

            ThreadStart threadStart = new ThreadStart(downloadThread);
            thread = new Thread(threadStart);
            thread.IsBackground = true;
            thread.Start();
        }

    }
}
