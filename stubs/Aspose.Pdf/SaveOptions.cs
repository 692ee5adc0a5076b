// Stand-in for Aspose.PDF's save formats and options. No served package lays out .doc, Excel,
// PowerPoint or HTML from a PDF, so Document.Save writes the pages' text as plain UTF-8 text for them.
namespace Aspose.Pdf
{
    public enum SaveFormat
    {
        Doc,
        DocX
    }

    public abstract class SaveOptions
    {
    }

    public class ExcelSaveOptions : SaveOptions
    {
        public enum ExcelFormat
        {
            XMLSpreadSheet2003,
            XLSX
        }

        public ExcelFormat Format { get; set; }
    }

    public class PptxSaveOptions : SaveOptions
    {
    }

    public class HtmlSaveOptions : SaveOptions
    {
    }
}
