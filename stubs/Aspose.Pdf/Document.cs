// Stand-in for Aspose.Pdf.Document, which no registry here serves. It reads a PDF's text page by page
// with PdfPig (no layout, images or fonts) and saves the pages' text: as a real .docx through Open XML,
// one paragraph a page, or, for every other format, as plain UTF-8 text, page after page.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using W = DocumentFormat.OpenXml.Wordprocessing;
using UglyToad.PdfPig;

namespace Aspose.Pdf
{
    public class Document : IDisposable
    {
        public Document()
        {
            Pages = new PageCollection();
        }

        public Document(string filename) : this()
        {
            using (PdfDocument pdf = PdfDocument.Open(filename))
            {
                foreach (UglyToad.PdfPig.Content.Page page in pdf.GetPages())
                {
                    Pages.Add(new Page(string.Join(" ", page.GetWords().Select(word => word.Text))));
                }
            }
        }

        public PageCollection Pages { get; private set; }

        public void Save(string outputFileName, SaveFormat format)
        {
            if (format != SaveFormat.DocX)
            {
                SaveText(outputFileName);
                return;
            }
            using (WordprocessingDocument word = WordprocessingDocument.Create(outputFileName, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                W.Body body = new W.Body();
                foreach (Page page in Pages)
                {
                    body.Append(new W.Paragraph(new W.Run(new W.Text(page.Text))));
                }
                word.AddMainDocumentPart().Document = new W.Document(body);
            }
        }

        public void Save(string outputFileName, SaveOptions options)
        {
            SaveText(outputFileName);
        }

        private void SaveText(string outputFileName)
        {
            File.WriteAllText(outputFileName, string.Join(Environment.NewLine, Pages.Select(page => page.Text)));
        }

        public void Dispose()
        {
        }
    }

    // Pages are numbered from 1, as in Aspose.PDF.
    public class PageCollection : IEnumerable<Page>
    {
        private readonly List<Page> pages = new List<Page>();

        public Page this[int index]
        {
            get { return pages[index - 1]; }
        }

        public int Count
        {
            get { return pages.Count; }
        }

        public void Add(Page page)
        {
            pages.Add(page);
        }

        public IEnumerator<Page> GetEnumerator()
        {
            return pages.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Page
    {
        internal Page(string text)
        {
            Text = text;
        }

        internal string Text { get; private set; }

        public void Accept(Text.TextAbsorber absorber)
        {
            absorber.Text = Text;
        }
    }
}
