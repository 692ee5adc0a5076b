using System;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using SoltaRa.Class;
using SoltaRa.DataModel;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Fonts.Standard14Fonts;
using UglyToad.PdfPig.Writer;
using Xunit;

namespace SoltaRa.Tests
{
    // 转换（PDF_Convert_Click → TaskThreadFunc → PdfConvertFile）
    // PdfConvertFile 用 "\\" 拼接路径：在 Linux 上它是文件名的一部分，测试按同样方式拼接
    public class ConvertTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets its own temp folder, removed in
        /// Dispose.
        /// </summary>
        private string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private string inDir;
        private string outDir;

        public ConvertTests()
        {
            Directory.CreateDirectory(root);
            inDir = Path.Combine(root, "in");
            outDir = Path.Combine(root, "out");

            PdfDocumentBuilder builder = new PdfDocumentBuilder();
            PdfDocumentBuilder.AddedFont font = builder.AddStandard14Font(Standard14Font.Helvetica);
            for (int i = 1; i <= 5; ++i)
            {
                builder.AddPage(PageSize.A4).AddText("Page " + i, 12, new PdfPoint(50, 700), font);
            }
            // Writes five one-line pages, "Page 1" to "Page 5", matching the total of 5 passed in
            // Convert. Per the class comment, on Linux this is a file named in\book.pdf under
            // root.
            File.WriteAllBytes(inDir + "\\" + "book.pdf", builder.Build());
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        private string Convert(int seq, string fileName, string docFormat, int startPage, int endPage)
        {
            MainWindow parent = new MainWindow();
            parent.docFormat = docFormat;
            new PdfConvertFile(parent, new UserFileInfo(seq, fileName, inDir, "", 5, startPage, endPage), outDir, docFormat);
            // Returns the outcome reported for this seq, either "finish" or "failed".
            return parent.WaitForCallBack(seq);
        }

        [Fact]
        public void ConvertsChosenPagesToWord()
        {
            //非会员，只转换３页
            Assert.Equal("finish", Convert(1, "book.pdf", "docx", 1, 5));
            string text;
            using (WordprocessingDocument word = WordprocessingDocument.Open(outDir + "\\" + "book.docx", false))
            {
                text = word.MainDocumentPart.Document.Body.InnerText;
            }
            Assert.Contains("Page 1", text);
            Assert.Contains("Page 3", text);
            Assert.DoesNotContain("Page 4", text);

            // Pages 2 to 3 fit within the three-page limit, so both appear. The doc output is read
            // back as plain text.
            Assert.Equal("finish", Convert(2, "book.pdf", "doc", 2, 3));
            text = File.ReadAllText(outDir + "\\" + "book.doc");
            Assert.Contains("Page 2", text);
            Assert.Contains("Page 3", text);
            Assert.DoesNotContain("Page 1", text);
            Assert.DoesNotContain("Page 4", text);

            // The limit cuts 2 to 5 down to 2, 3 and 4, so Page 5 is absent.
            Assert.Equal("finish", Convert(4, "book.pdf", "txt", 2, 5));
            text = File.ReadAllText(outDir + "\\" + "book.txt");
            Assert.Contains("Page 4", text);
            Assert.DoesNotContain("Page 1", text);
            Assert.DoesNotContain("Page 5", text);
        }

        [Fact]
        public void MissingFileFails()
        {
            Assert.Equal("failed", Convert(3, "none.pdf", "docx", 1, 5));
            // A failed conversion leaves no output file.
            Assert.False(File.Exists(outDir + "\\" + "none.docx"));
        }
    }
}
