// Stand-in for DevExpress (not served by any registry): how a control is exported as text: the column separator and
// the encoding.
using System.Text;

namespace DevExpress.XtraPrinting
{
    public class TextExportOptions
    {
        public TextExportOptions(string separator, Encoding encoding)
        {
            Separator = separator;
            Encoding = encoding;
        }

        public string Separator { get; set; }
        public Encoding Encoding { get; set; }
    }
}
