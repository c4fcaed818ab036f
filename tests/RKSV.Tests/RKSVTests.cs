/*
 * Tests drive the RKSV signing component the way its host does, through the IVB6RKSV interface on
 * a new RKSVStarter. The DataFolder fixture points the component at one shared temporary data
 * folder for the whole class. Each test then builds a fresh SQLite database with therapist rows
 * and the views the component reads, and issues a signature card file. pSign decodes the base64 QR
 * image that Sign returns into its underscore-separated fields, and pChain and pJws rebuild the
 * expected chaining value so the receipt chain can be checked independently. pReset ends the XPO
 * session, data layer and connection pools before deleting the folder, so every test starts empty.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using RKSVDevice;
using vb6.rksv;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RKSV.Tests
{
    /// <summary>
    /// The VB6 host's installation: CommonApplicationData/VALDARA/DBPfad.dat (on Mono /usr/share) names the
    /// data folder. 011 reads it once per process, so all tests share one folder; a pointer there before
    /// is put back at the end.
    /// </summary>
    public class DataFolder : IDisposable
    {
        /// <summary>
        /// The shared data folder; the constructor writes this path into the pointer file, and
        /// pReset deletes and recreates it around every test.
        /// </summary>
        public static readonly string Daten = Path.Combine(Path.GetTempPath(), "rksv-tests");
        static readonly string Pointer = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VALDARA", "DBPfad.dat");
        /// <summary>
        /// Field initializers run before the constructor body, so the earlier pointer content is
        /// captured before the constructor overwrites it.
        /// </summary>
        readonly byte[] _Before = File.Exists(Pointer) ? File.ReadAllBytes(Pointer) : null;
        /// <summary>
        /// True only when the pointer's folder did not exist before, so Dispose removes the whole
        /// folder it created rather than just the file.
        /// </summary>
        readonly bool _MadeFolder = !Directory.Exists(Path.GetDirectoryName(Pointer));

        public DataFolder()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Pointer));
            // The first line holds the data folder path in double quotes; a second line follows
            // it.
            File.WriteAllText(Pointer, "\"" + Daten + "\"\r\nzweite Zeile\r\n");
        }

        public void Dispose()
        {
            // Restores the earlier pointer bytes if there were any; otherwise removes what the
            // fixture added, either the folder it created or only the file.
            if (_Before != null) File.WriteAllBytes(Pointer, _Before);
            else if (_MadeFolder) Directory.Delete(Path.GetDirectoryName(Pointer), true);
            else File.Delete(Pointer);
        }
    }

    // The jobs as the VB6 host does them: create RKSVStarter and call it through IVB6RKSV. Therapist 1 has
    // the register KASSE-1 with its signature card, therapist 2 no register, therapist 9 no office row.
    public class RKSVTests : IClassFixture<DataFolder>, IDisposable
    {
        /// <summary>
        /// The component puts this text in place of a signature when the device fails; tests
        /// compare it against the info suffix and the decoded signature field.
        /// </summary>
        const string Ausfall = "Sicherheitseinrichtung ausgefallen";
        /// <summary>
        /// The signature card file for register KASSE-1; deleting it makes the device fail.
        /// </summary>
        readonly string _Card = Path.Combine(DataFolder.Daten, "RKSV", "KASSE-1.see");
        readonly IVB6RKSV _RKSV = new RKSVStarter();

        public RKSVTests()
        {
            // Resets first as well, so a run that ended without Dispose cannot leave sessions or
            // files behind.
            pReset();
            Directory.CreateDirectory(DataFolder.Daten);
            using (var connection = new SQLiteConnection("Data Source=" + Path.Combine(DataFolder.Daten, "DB.mdb")))
            {
                connection.Open();
                // The views rename Therapeuten columns to what the component queries. Therapist 2
                // has an empty register and gets no signing; therapist 9 has no row at all.
                new SQLiteCommand(@"CREATE TABLE Therapeuten (ThpNr INT, MitglNr INT, Kasse TEXT, Titel TEXT, Vorname TEXT, Nachname TEXT, Email TEXT);
                    CREATE VIEW vw_office AS SELECT ThpNr, MitglNr AS member, Kasse AS instance FROM Therapeuten;
                    CREATE VIEW vw_member AS SELECT MitglNr AS member, Titel AS title, Vorname AS firstname, Nachname AS lastname, Email AS email FROM Therapeuten;
                    INSERT INTO Therapeuten VALUES (1, 11, 'KASSE-1', 'Mag.', 'Anna', 'Berger', 'anna@praxis.example'), (2, 12, '', NULL, 'Karl', 'Huber', NULL);", connection).ExecuteNonQuery();
            }
            // The card's expiry is what CertificateExpiryAndDeviceType expects back from
            // GetNotAfter for register number 1.
            SignatureDevice.Issue(_Card, 1, new DateTime(2030, 6, 30));
        }

        public void Dispose() => pReset();

        private static void pReset()
        {
            // Sessions, the data layer and pooled connections are released before the delete,
            // because an open handle on DB.mdb can make Directory.Delete fail.
            cyrivo.xpo.Factory.XPO.TerminateGlobalSession();
            DevExpress.Xpo.XpoDefault.DataLayer?.Dispose();
            DevExpress.Xpo.XpoDefault.DataLayer = null;
            SQLiteConnection.ClearAllPools();
            if (Directory.Exists(DataFolder.Daten)) Directory.Delete(DataFolder.Daten, true);
        }

        // Signs and returns the info and the fields of the machine-readable code read back from the QR image.
        private (int, string, string[]) pSign(int thpNr, int betrag, bool storno)
        {
            string info = null, qr = null;
            // The amount is in cents: 4550 comes back as "45,50" in the code. info and qr are
            // filled through ref.
            int result = _RKSV.Sign(thpNr, betrag, "R-2024/7", storno, false, ref info, ref qr);
            // An empty QR string means no receipt code was made (no register, or refused), so the
            // fields are null.
            if (qr == "") return (result, info, null);
            // The fields used here: index 3 is the receipt number, 5 to 9 the amounts, 12 the
            // chaining value and 13 the base64 signature.
            using (var image = new Bitmap(new MemoryStream(Convert.FromBase64String(qr))))
                // read as QR code only: a 1D reader may now and then take a row of the picture for a short code
                return (result, info, new ZXing.BarcodeReader { Options = { PossibleFormats = new[] { ZXing.BarcodeFormat.QR_CODE } } }.Decode(image).Text.Split('_'));
        }

        // The chaining value: the first 8 bytes of SHA-256 over the previous receipt as JWS (over the register id for the first).
        private static string pChain(string text)
        {
            // Eight hash bytes encode to a 12-character base64 string.
            using (var sha = SHA256.Create()) return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(text)).Take(8).ToArray());
        }

        private static string pJws(string[] code)
        {
            // Base64url: padding removed, '+' and '/' replaced, as compact JWS needs.
            string B64Url(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            // Rebuilds the compact JWS of a receipt: a fixed ES256 header, the first 13 fields
            // rejoined with '_' as payload (the empty first field gives a leading underscore), and
            // the bytes of field 13 as signature.
            return B64Url(Encoding.UTF8.GetBytes("{\"alg\":\"ES256\"}")) + "." + B64Url(Encoding.UTF8.GetBytes(string.Join("_", code.Take(13))))
                + "." + B64Url(Convert.FromBase64String(code[13]));
        }

        // Runs a call that opens a modal window; a timer notes each window (a message box's text, the
        // operation log's title and rows) and closes it.
        private static List<string> pShowAndClose(Action show)
        {
            var seen = new List<string>();
            // A WinForms timer ticks through the message loop the modal window runs, so its
            // handler fires while show() is still blocked.
            using (var timer = new Timer() { Interval = 300 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        // Message boxes are recognised by the private field msgbox_text; any other
                        // window is read through its first ListView.
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        ListView list = form.Controls.OfType<ListView>().FirstOrDefault();
                        // Sub-item 1 of each row is left out, so it is not part of what tests
                        // compare.
                        seen.Add(text != null ? (string)text.GetValue(form) : form.Text + ": " + string.Join(" | ", list.Items.Cast<ListViewItem>()
                            .Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Where((c, n) => n != 1).Select(c => c.Text)))));
                        // Closing ends the modal loop, which lets show() return.
                        form.Close();
                    }
                };
                timer.Start();
                show();
            }
            return seen;
        }

        [Fact]
        public void SignsCashAndCancellationReceiptsNumberedAndChained()
        {
            var (result, info, code) = pSign(1, 4550, false);
            // The first receipt's chaining value is computed over the register id itself.
            Assert.Equal((1, "Kasse/Nr: 1"), (result, info));
            Assert.Equal(new[] { "", "R1-AT1", "KASSE-1", "1" }, code.Take(4));
            Assert.Equal(new[] { "0,00", "0,00", "0,00", "45,50", "0,00" }, code.Skip(5).Take(5));
            Assert.Equal(pChain("KASSE-1"), code[12]);

            var (_, stornoInfo, storno) = pSign(1, 4550, true);
            Assert.Equal("Kasse/Nr: 2", stornoInfo);
            // The cancellation takes the next number, 2, with the amount negated; field 10 of the
            // code is the fixed value shown.
            Assert.Equal(new[] { "2", "-45,50", "U1RP" }, new[] { storno[3], storno[8], storno[10] });
            // The second receipt chains to the JWS of the first.
            Assert.Equal(pChain(pJws(code)), storno[12]);
            Assert.Equal(code[11], storno[11]);
        }

        [Fact]
        public void FailedDeviceStillNumbersTheReceiptWithTheFailureText()
        {
            var (_, _, first) = pSign(1, 1000, false);
            // Without its card file the device fails on the next signature.
            File.Delete(_Card);

            var (result, info, code) = pSign(1, 2000, false);
            // The failed receipt still takes number 2 and still chains to the first; only the
            // signature is replaced by the failure text.
            Assert.Equal((1, "Kasse/Nr: 2 " + Ausfall), (result, info));
            Assert.Equal(Ausfall, Encoding.UTF8.GetString(Convert.FromBase64String(code[13])));
            Assert.Equal(new[] { "R1-AT1", "2", "20,00", first[11], pChain(pJws(first)) }, new[] { code[1], code[3], code[8], code[11], code[12] });

            string notAfter = "vorher";
            // With the card gone, GetNotAfter returns 0 and leaves the ref argument unchanged, and
            // GetSEEType gives -1.
            Assert.Equal((0, "vorher", -1), (_RKSV.GetNotAfter(1, ref notAfter), notAfter, _RKSV.GetSEEType(1)));
        }

        [Fact]
        public void CertificateExpiryAndDeviceType()
        {
            string notAfter = null;
            Assert.Equal((1, "2030-6-30"), (_RKSV.GetNotAfter(1, ref notAfter), notAfter));
            Assert.Equal(1, _RKSV.GetSEEType(1));
        }

        [Fact]
        public void TherapistWithoutRegisterGetsNoSign()
        {
            // With an empty register, Sign returns 1 and "NoSign", and pSign gives null fields
            // because qr is empty.
            Assert.Equal((1, "NoSign", (string[])null), pSign(2, 1000, false));
            string notAfter = "vorher";
            Assert.Equal((0, "vorher", -1), (_RKSV.GetNotAfter(2, ref notAfter), notAfter, _RKSV.GetSEEType(2)));
        }

        [Fact]
        public void SecondSignatureWhileOneRunsIsRefused()
        {
            string lockFile = Path.Combine(DataFolder.Daten, "RKSV", "SEE1.lock");
            // An existing SEE1.lock makes Sign refuse with "Cancel;..."; the refusal leaves the
            // test's lock file in place.
            File.WriteAllText(lockFile, "");
            Assert.Equal((1, "Cancel;Registrierkasse ist gerade mit anderer Signatur beschäftigt", (string[])null), pSign(1, 1000, false));
            Assert.True(File.Exists(lockFile));

            File.Delete(lockFile);
            Assert.Equal("Kasse/Nr: 1", pSign(1, 1000, false).Item2);
            // A successful signature removes the lock file again.
            Assert.False(File.Exists(lockFile));
        }

        [Fact]
        public void OperationLogListsTheReceipts()
        {
            pSign(1, 4550, false);
            pSign(1, 4550, true);
            // The window's title and both rows come through pShowAndClose's row format: number,
            // kind, amount, reference and state.
            Assert.Equal(new[] { "Betriebsbuch der Registrierkasse KASSE-1 - Anna Berger: 1 Barumsatz 45,50 R-2024/7 signiert | 2 Storno -45,50 R-2024/7 signiert" },
                pShowAndClose(() => _RKSV.ShowBB(1)));
        }

        [Fact]
        public void TherapistWithoutOfficeRowIsNotLoggedIn()
        {
            // A therapist without an office row gets exactly one message box, starting with "Nicht
            // angemeldet" and a line break.
            Assert.StartsWith("Nicht angemeldet" + Environment.NewLine, pShowAndClose(() => _RKSV.ShowBB(9)).Single());
            Assert.Equal(-1, _RKSV.GetSEEType(9));
        }
    }
}
