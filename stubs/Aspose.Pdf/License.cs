// Stand-in for Aspose.Pdf.License. No licence is ever accepted: whatever SetLicense is given,
// null included, the library stays unlicensed. No licence key is shipped.
using System.IO;

namespace Aspose.Pdf
{
    public class License
    {
        public void SetLicense(Stream licenseStream)
        {
        }
    }
}
