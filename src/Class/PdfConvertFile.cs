/*
 * Converts one PDF file on its own background thread into the format chosen on the main window,
 * keeping only a page range. The constructor stores its arguments and starts the thread at once,
 * so creating the object starts the job. The thread reports back through the main window's start,
 * failed and finish callbacks, keyed by the file's seq. It writes the result into the output
 * folder under the source name with the new extension. Users without an active membership get at
 * most three pages.
 */
using System;
using System.Linq;
using System.Text;
using Aspose.Pdf;
using System.IO;
using System.Threading;
using SoltaRa.DataModel;
using Aspose.Pdf.Text;

namespace SoltaRa.Class
{
    /// <summary>
    /// 单个文件转换任务
    /// </summary>
    class PdfConvertFile
    {
        /// <summary>
        /// All fields are assigned before Start, so the thread sees them. The thread picks the
        /// format from parent.docFormat when it runs.
        /// </summary>
        public PdfConvertFile(MainWindow parent,UserFileInfo fileInfo,string outputDir,string docFormat)
        {
            this.parent = parent;
            this.fileInfo = fileInfo;
            this.outputDir = outputDir;
            this.docFormat = docFormat;

            Thread taskThread = new Thread(new ThreadStart(taskThreadFunc));
            taskThread.IsBackground = true;  //设置为后台线程模式
            taskThread.Start();
        }

        public void taskThreadFunc()
        {
            //拼接路径
            string fullPath = fileInfo.filePath + "\\" + fileInfo.fileName;

            //取文件的名称
            int nIndex = fileInfo.fileName.LastIndexOf('.');
            // The file name must contain a dot. The text before the last dot is kept, so "a.b.pdf"
            // with format "docx" gives "a.b.docx".
            string destFileName = fileInfo.fileName.Substring(0, nIndex);
            destFileName += "." + parent.docFormat;

            //更新UI转换中状态
            parent.CallBackUIConvertStart(fileInfo.seq);

            //设置Aspose　license
            Stream lice = System.Reflection.Assembly.GetEntryAssembly().GetManifestResourceStream(@"SoltaRa.License.key.lic");
            // The license comes from a resource embedded in the entry assembly and is applied
            // before any Document is created.
            License lic = new License();
            lic.SetLicense(lice);

            //转换文件
            try
            {
                Document document = new Document(fullPath);
                Document destDoc = new Document();

                PageCollection pageCollection = document.Pages;
                int start = fileInfo.startPage;
                int end = fileInfo.endPage;

                //非会员，只转换３页
                if (UserManager.GetInstance().isVipAvailable != 1)  //非会员
                {
                    // The range is inclusive, so start + 2 gives three pages, cut back to the
                    // chosen end. With start 5 and endPage 6, only pages 5 and 6 are converted.
                    end = start + 2;   //转３页
                    if (end > fileInfo.endPage)
                    {
                        end = fileInfo.endPage;
                    }
                }

                // Both bounds are inclusive and are used directly as indexes into the page
                // collection.
                for (int i = start; i <= end; ++i)
                {
                    Page page = pageCollection[i];
                    destDoc.Pages.Add(page);
                }

                if (parent.docFormat == "doc")
                {
                    destDoc.Save(outputDir + "\\" + destFileName, SaveFormat.Doc);
                }
                else if (parent.docFormat == "docx")
                {
                    destDoc.Save(outputDir + "\\" + destFileName, SaveFormat.DocX);
                }
                else if (parent.docFormat == "xls")
                {
                    ExcelSaveOptions saveOptions = new ExcelSaveOptions();
                    saveOptions.Format = ExcelSaveOptions.ExcelFormat.XMLSpreadSheet2003;
                    destDoc.Save(outputDir + "\\" + destFileName, saveOptions);
                }
                else if (parent.docFormat == "xlsx")
                {
                    ExcelSaveOptions saveOptions = new ExcelSaveOptions();
                    saveOptions.Format = ExcelSaveOptions.ExcelFormat.XLSX;
                    destDoc.Save(outputDir + "\\" + destFileName, saveOptions);
                }
                else if (parent.docFormat == "ppt" || parent.docFormat == "pptx")
                {
                    // ppt and pptx are both written with PPTX options; only the extension in
                    // destFileName differs.
                    SaveOptions saveOptions = new PptxSaveOptions();
                    destDoc.Save(outputDir + "\\" + destFileName, saveOptions);
                }
                else if (parent.docFormat == "txt")
                {
                    // Text export reopens the source and extracts each page with the absorber
                    // limited to page bounds. A page that throws is skipped, and the other pages
                    // are still written.
                    Document doc = new Document(fullPath);
                    StringBuilder sb = new StringBuilder();
                    for (int i = start; i <= end; i++)
                    {
                        TextAbsorber absorber = new TextAbsorber();
                        absorber.TextSearchOptions.LimitToPageBounds = true;
                        try
                        {
                            doc.Pages[i].Accept(absorber);
                            sb.Append(absorber.Text);
                        }
                        catch { }
                    }
                    File.WriteAllText(outputDir + "\\" + destFileName, sb.ToString());
                }
                else if (parent.docFormat == "html")
                {
                    HtmlSaveOptions htmlSaveOptions = new HtmlSaveOptions();
                    destDoc.Save(outputDir + "\\" + destFileName, htmlSaveOptions);
                }

                document.Dispose();
                destDoc.Dispose();
                lice?.Dispose();
            }
            catch (Exception e)
            {
                // Any failure while loading, copying or saving reports failure for this seq and
                // skips the finish callback.
                Console.WriteLine("Exception: " + e.Message + " , fullPath: " + fullPath);
                parent.CallBackUIConvertFailed(fileInfo.seq);  //回调ＵＩ转换失败
                return;
            }

            Console.WriteLine("convert finish .");

            //更新UI转换完成状态
            parent.CallBackUIConvertFinsh(fileInfo.seq);
        }

        private MainWindow parent;
        private string outputDir;
        private string docFormat;
        private UserFileInfo fileInfo;
    }
}
