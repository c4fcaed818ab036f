// Stand-in for DevExpress (not served by any registry): the print preview window of a rich text document: the
// document, and "Drucken" while the Print command is visible (prints through the printing system and closes).
using System.Windows.Forms;

namespace DevExpress.XtraPrinting.Preview
{
    public class PrintPreviewFormEx : Form
    {
        public PrintPreviewFormEx(PrintingSystem printingSystem, string rtf)
        {
            Text = "Druckvorschau";
            Width = 800;
            Height = 600;
            StartPosition = FormStartPosition.CenterParent;
            var document = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, Rtf = rtf };
            Controls.Add(document);
            if (printingSystem.GetCommandVisibility(PrintingSystemCommand.Print) != CommandVisibility.None)
            {
                var print = new Button { Text = "Drucken", Dock = DockStyle.Top, Height = 32 };
                print.Click += (s, e) => { printingSystem.Print(rtf, ".rtf"); Close(); };
                Controls.Add(print);
            }
        }
    }
}
