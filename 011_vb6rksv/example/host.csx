// 011 vb6.rksv, the VB6 host's part: its installation names the data folder in
// CommonApplicationData/VALDARA/DBPfad.dat (on Mono /usr/share), the practice database DB.mdb there has
// the views vw_office and vw_member (instance: the therapist's register), therapist 1's register KASSE-1
// has its signature card in the reader (stand-in: RKSV/KASSE-1.see); then the host calls RKSVStarter
// through IVB6RKSV. The amount is in cent; the QR image comes back as Base64 BMP.
using System.IO;
using System.Data.SQLite;
using System.Windows.Forms;
using vb6.rksv;

string daten = "/tmp/rksv";
if (Directory.Exists(daten)) Directory.Delete(daten, true);
var made = Directory.CreateDirectory("/usr/share/VALDARA");
File.WriteAllText("/usr/share/VALDARA/DBPfad.dat", daten + "\r\n");
made = Directory.CreateDirectory(daten);
using (var c = new SQLiteConnection("Data Source=" + daten + "/DB.mdb")) {
    c.Open();
    new SQLiteCommand(@"CREATE TABLE Therapeuten (ThpNr INT, MitglNr INT, Kasse TEXT, Titel TEXT, Vorname TEXT, Nachname TEXT, Email TEXT);
        CREATE VIEW vw_office AS SELECT ThpNr, MitglNr AS member, Kasse AS instance FROM Therapeuten;
        CREATE VIEW vw_member AS SELECT MitglNr AS member, Titel AS title, Vorname AS firstname, Nachname AS lastname, Email AS email FROM Therapeuten;
        INSERT INTO Therapeuten VALUES (1, 11, 'KASSE-1', 'Mag.', 'Anna', 'Berger', 'anna@praxis.example'), (2, 12, '', NULL, 'Karl', 'Huber', NULL);", c).ExecuteNonQuery();
}
var card = RKSVDevice.SignatureDevice.Issue(daten + "/RKSV/KASSE-1.see", 1, new DateTime(2030, 6, 30));

IVB6RKSV rksv = new RKSVStarter();
string info = null, qr = null, notAfter = null;
Console.WriteLine(rksv.Sign(1, 4550, "R-2024/7", false, false, ref info, ref qr) + " " + info + ", QR " + Convert.FromBase64String(qr).Length + " bytes BMP");
Console.WriteLine(rksv.Sign(1, 4550, "R-2024/7", true, false, ref info, ref qr) + " " + info);
Console.WriteLine(rksv.Sign(2, 1000, "R-2024/8", false, false, ref info, ref qr) + " " + info);
Console.WriteLine(rksv.GetNotAfter(1, ref notAfter) + " " + notAfter + ", device type " + rksv.GetSEEType(1));
File.Delete(daten + "/RKSV/KASSE-1.see");
Console.WriteLine(rksv.Sign(1, 2000, "R-2024/9", false, false, ref info, ref qr) + " " + info + ", device type " + rksv.GetSEEType(1));

var close = new Timer { Interval = 1000 };
close.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
    Console.WriteLine(f.Text);
    foreach (ListViewItem i in f.Controls.OfType<ListView>().Single().Items) Console.WriteLine("  " + string.Join("  ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text)));
    f.Close(); } };
close.Start();
rksv.ShowBB(1);
close.Dispose();
