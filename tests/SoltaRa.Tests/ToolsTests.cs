using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using SoltaRa.Class;
using Xunit;

namespace SoltaRa.Tests
{
    public class ToolsTests
    {
        // 输出目录跨启动保存（MainWindow 构造函数、Choose_Folder_Click）
        [Fact]
        public void ConfigKeepsOutputDir()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            string data = Path.Combine(root, "data");
            Directory.CreateDirectory(data);
            string old = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // Points XDG_DATA_HOME at a fresh temp directory, so the first read of outputDir is
            // expected to be empty. The old value is restored in finally.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            try
            {
                ConfigTools config = ConfigTools.GetInstance();
                Assert.Equal("", config.GetValue("Config.outputDir"));
                config.SetValue("Config.outputDir", "C:\\out");
                Assert.Equal("C:\\out", config.GetValue("Config.outputDir"));
                config.SetValue("Config.outputDir", "D:\\other");
                Assert.Equal("D:\\other", config.GetValue("Config.outputDir"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", old);
                Directory.Delete(root, true);
            }
        }

        // 添加文件时显示的大小（Add_PDF_File_Click、Button_Drop）
        [Fact]
        public void FileSizeShown()
        {
            // Invariant culture makes the decimal separator '.', matching the expected strings.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[1536]);
            Assert.Equal(1536, FileTools.GetFileSize(file));
            File.Delete(file);
            // A missing file reports size 0 rather than throwing.
            Assert.Equal(0, FileTools.GetFileSize(file));

            Assert.Equal("512.00 B", FileTools.FileSizeFormat(512));
            // 1536 / 1024 = 1.5, shown with two decimals as "1.50 K".
            Assert.Equal("1.50 K", FileTools.FileSizeFormat(1536));
            Assert.Equal("3.00 M", FileTools.FileSizeFormat(3 * 1048576L));
            Assert.Equal("5.00 G", FileTools.FileSizeFormat(5 * 1073741824L));
        }

        // 选择页检查（PdfPageChooseDialog.OK_Button_Click）
        [Fact]
        public void PageRangeMustBeNumeric()
        {
            Assert.True(FunctionTools.IsNumeric("12"));
            Assert.False(FunctionTools.IsNumeric("abc"));
        }

        // 检查升级（UpgradeThread）
        [Fact]
        public async Task UpgradeCheckPost()
        {
            // Binding to port 0 lets the system pick a free port. It is released so HttpListener
            // can take it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string url = "http://127.0.0.1:" + port + "/v1/upgrade_check";

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string request = null;
            Task server = Task.Run(async () =>
            {
                HttpListenerContext context = await listener.GetContextAsync();
                request = new StreamReader(context.Request.InputStream).ReadToEnd();
                Answer(context, 200, "{\"ret\":0}");
                // The second request gets 403. Post still returns that status and the body.
                Answer(await listener.GetContextAsync(), 403, "{\"ret\":1}");
            });

            HttpClient client = new HttpClient();
            string message;
            Assert.Equal(200, client.Post(url, "{\"app_name\":\"SoltaRa\"}", out message));
            Assert.Equal("{\"ret\":0}", message);
            Assert.Equal(403, client.Post(url, "{}", out message));
            Assert.Equal("{\"ret\":1}", message);
            // request is assigned on the server task, so it is awaited before being read.
            await server;
            Assert.Equal("{\"app_name\":\"SoltaRa\"}", request);

            listener.Stop();
            // With the listener stopped the connection fails, and Post reports -1.
            Assert.Equal(-1, client.Post(url, "{}", out message));
        }

        private static void Answer(HttpListenerContext context, int status, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
