/*
 * Tests the COM classes that the VB6 host uses: the PDF viewer, the form filler, the mailer, the
 * camera dialog and the payment QR generator. Each test builds its own input, such as a
 * hand-written PDF, a loopback SMTP server or a free port with nothing listening, calls the class
 * through its interface and checks the result. Calls that open modal windows go through
 * pShowAndClose, which records each window and closes it so the call can return. Tests run one
 * after another across the assembly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using devx.vb6;
using DevExpress.XtraPdfViewer;
using PdfSharpCore.Pdf.AcroForms;
using PdfSharpCore.Pdf.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Devx.Tests
{
    // The jobs as the VB6 host does them: create the class, call it through its COM interface.
    public class DevxTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own GUID-named folder.
        /// Dispose deletes the folder and everything in it.
        /// </summary>
        private readonly string _Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "devx-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_Dir, true);

        // A one-page PDF with one text field "Name".
        private string pMakePdf(string name)
        {
            // Objects are numbered 1 to 5 by their position here, and the "n 0 R" references
            // depend on that order: catalog, pages, page, the "Name" text widget, then the
            // Helvetica font.
            var objects = new[] {
                "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R] /DA (/Helv 0 Tf 0 g) /DR << /Font << /Helv 5 0 R >> >> >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Annots [4 0 R] >>",
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T (Name) /Rect [50 700 300 720] /P 3 0 R /DA (/Helv 12 Tf 0 g) >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // The offset is taken before the object is written. Because the file is written as
                // ASCII, one character is one byte, so this is the exact byte offset that the xref
                // table needs.
                offsets.Add(pdf.Length);
                pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
            }
            int xref = pdf.Length;
            // The xref table has one entry per object plus entry 0, the free-list head. Each entry
            // is exactly 20 bytes: a 10-digit offset, a 5-digit generation, the n or f flag, a
            // space and a newline.
            pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.Append($"{o:D10} 00000 n \n"));
            // startxref holds the byte offset of the "xref" keyword, recorded before the table was
            // appended.
            pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            string path = Path.Combine(_Dir, name);
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        // Runs a call that opens a modal window; a timer notes each open window (title, size, pages
        // shown) and closes it.
        private static List<string> pShowAndClose(Action show)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing inside the message loop
            // of the modal window that show() opens. The loop ends once that window is closed.
            var seen = new List<string>();
            using (var timer = new Timer() { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    // The open forms are copied first because Close changes Application.OpenForms
                    // during the loop.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // This assumes the form's first control holds the PdfViewer as its first
                        // child. Any other layout makes the cast throw inside the tick.
                        var viewer = (PdfViewer)form.Controls[0].Controls[0];
                        seen.Add($"{form.Text} {form.Size.Width}x{form.Size.Height} {viewer.PageCount}");
                        form.Close();
                    }
                };
                timer.Start();
                show();
            }
            return seen;
        }

        [Fact]
        public void ShowsAndPrintsPdf()
        {
            string path = pMakePdf("brief.pdf");
            IVB6DevXDocumentViewer viewer = new VB6DevXDocumentViewer();
            // Exactly one window is expected: its title is the file name, its size is 1000x800 and
            // it shows the one page of the PDF.
            Assert.Equal(new[] { "brief.pdf 1000x800 1" }, pShowAndClose(() => viewer.ShowPDFDocument(path)));

            // A GUID in the printer name gives each run its own spool folder under the temp path,
            // so the byte comparison reads only this run's copy.
            string printer = "Drucker-" + Guid.NewGuid().ToString("N");
            viewer.PrintPDFDocument(path, printer);
            string spooled = Path.Combine(Path.GetTempPath(), "PdfViewerPrint", printer, "brief.pdf");
            Assert.Equal(File.ReadAllBytes(path), File.ReadAllBytes(spooled));
            Directory.Delete(Path.GetDirectoryName(spooled), true);
        }

        [Fact]
        public void FillsAndShowsForm()
        {
            string formular = pMakePdf("formular.pdf"), document = Path.Combine(_Dir, "ausgefuellt.pdf");
            string[] fields = { "Name" }, values = { "Anna Müller" };
            IVB6PDFFormularPrinter printer = new VB6PDFFormularPrinter();
            // The field names and values are matched by index and passed by ref, as the COM
            // signature requires. The filled PDF is written to the second path before the window
            // opens.
            Assert.Equal(new[] { "ausgefuellt.pdf 1000x800 1" }, pShowAndClose(() => printer.FillAndShowDocument(formular, document, ref fields, ref values)));
            // The output is reopened with PdfSharpCore in Import mode to read the value stored in
            // the "Name" field.
            using (var filled = PdfReader.Open(document, PdfDocumentOpenMode.Import))
                Assert.Equal("Anna Müller", ((PdfTextField)filled.AcroForm.Fields["Name"]).Text);
        }

        [Fact]
        public async Task SendsMailWithAttachmentAndBcc()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
            // the Send call.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A loopback SMTP server that accepts one message and hands back what it was sent.
            Task<string> server = Task.Run(() =>
            {
                var transcript = new StringBuilder();
                using (TcpClient client = listener.AcceptTcpClient())
                using (var reader = new StreamReader(client.GetStream(), Encoding.ASCII))
                using (var writer = new StreamWriter(client.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 localhost");
                    bool data = false;
                    // The loop reads until the client closes the connection or sends QUIT. QUIT is
                    // not recorded and gets a 221 reply.
                    for (string line; (line = reader.ReadLine()) != null && !line.StartsWith("QUIT");)
                    {
                        transcript.AppendLine(line);
                        // "DATA" switches into body mode and gets "354 go on". Body lines are
                        // recorded without a reply until a lone "." ends the message and gets "250
                        // OK". Every other command gets "250 OK".
                        if (data && line == ".")
                            data = false;
                        else if (data)
                            continue;
                        else
                            data = line.StartsWith("DATA");
                        writer.WriteLine(data ? "354 go on" : "250 OK");
                    }
                    writer.WriteLine("221 bye");
                }
                return transcript.ToString();
            });
            string attachment = pMakePdf("befund.pdf"), smtpError = null;
            IVB6Emailer mailer = new VB6Emailer() { BCC = "archiv@example.org", FromAddressDisplayName = "Praxis Berger", Timeout = 5000 };
            mailer.AddAttachment(attachment);
            // The user name and password are empty strings. smtpError starts as null and is
            // expected to come back as "" when the send succeeds.
            mailer.Send("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "", "", "praxis@example.org", "anna@example.org", "Befund", "Anbei der Befund.", ref smtpError);
            listener.Stop();

            Assert.Equal("", smtpError);
            // The transcript is read only after Send has returned, so it holds the whole session.
            string sent = await server;
            Assert.Contains("RCPT TO:<anna@example.org>", sent);
            // The BCC address shows up only as an extra RCPT TO. The test checks only the envelope
            // and does not check whether the headers mention it.
            Assert.Contains("RCPT TO:<archiv@example.org>", sent);
            Assert.Contains("From: \"Praxis Berger\" <praxis@example.org>", sent);
            Assert.Contains("befund.pdf", sent);
        }

        [Fact]
        public void RefusedMailServerGivesErrorText()
        {
            // The port is bound and then released at once, so nothing listens on it and the
            // connection attempt is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string smtpError = null;
            new VB6Emailer().Send("127.0.0.1", port, "", "", "praxis@example.org", "anna@example.org", "Befund", "", ref smtpError);
            Assert.Contains("refused", smtpError);
        }

        [Fact]
        public void ReportsThatNoCameraIsThere()
        {
            string errorInfo = null, picture = Path.Combine(_Dir, "bild.jpg");
            IVB6TakePictureDialog dialog = new VB6TakePictureDialog();
            // The test assumes the machine has no camera. The call returns -1 with a plain-text
            // message and writes no picture file.
            Assert.Equal(-1, dialog.TakeCamPicture(picture, 640, ref errorInfo));
            Assert.Equal("No camera found.", errorInfo);
            Assert.False(File.Exists(picture));
        }

        [Fact]
        public void MakesPaymentQRCode()
        {
            string errorInfo = null, qrCode = null;
            IVB6BCDQRCodeGenerator generator = new VB6BCDQRCodeGenerator();
            // The amount 1234.5m must come out as "EUR1234.50", with two decimals, and the spaces
            // in the reference are dropped in the payload.
            Assert.Equal(0, generator.GetBCDQR("GIBAATWWXXX", "AT611904300234573201", "Praxis Müller", 1234.5m, "5390 0754 7034", ref errorInfo, ref qrCode));
            Assert.Equal("", errorInfo);
            // qrCode is an image encoded as Base64. It is loaded as a Bitmap and read back with
            // ZXing to check the exact payload lines.
            using (var image = new Bitmap(new MemoryStream(Convert.FromBase64String(qrCode))))
                // Charset 2 is ISO 8859-1; the reference is RF, the check digits and the raw reference.
                Assert.Equal("BCD\n002\n2\nSCT\nGIBAATWWXXX\nPraxis Müller\nAT611904300234573201\nEUR1234.50\n\nRF18539007547034",
                             new ZXing.BarcodeReader().Decode(image).Text);
        }

        [Fact]
        public void InvalidReferenceGivesErrorStatus()
        {
            string errorInfo = null, qrCode = null;
            IVB6BCDQRCodeGenerator generator = new VB6BCDQRCodeGenerator();
            // A reference with "-" and "/" is rejected with status -1. In this case errorInfo
            // holds Base64-encoded UTF-8 text that names the bad reference, and qrCode is set to
            // "".
            Assert.Equal(-1, generator.GetBCDQR("GIBAATWWXXX", "AT611904300234573201", "Praxis", 10m, "R-2024/17", ref errorInfo, ref qrCode));
            Assert.Contains("R-2024/17", Encoding.UTF8.GetString(Convert.FromBase64String(errorInfo)));
            Assert.Equal("", qrCode);
        }
    }
}
