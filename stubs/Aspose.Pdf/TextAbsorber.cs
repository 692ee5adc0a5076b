// Stand-in for Aspose.Pdf.Text.TextAbsorber: Page.Accept hands it that page's text.
namespace Aspose.Pdf.Text
{
    public class TextAbsorber
    {
        public TextAbsorber()
        {
            TextSearchOptions = new TextSearchOptions();
        }

        public string Text { get; internal set; }

        public TextSearchOptions TextSearchOptions { get; set; }
    }

    // Each page's text is already its own, so LimitToPageBounds changes nothing here.
    public class TextSearchOptions
    {
        public bool LimitToPageBounds { get; set; }
    }
}
