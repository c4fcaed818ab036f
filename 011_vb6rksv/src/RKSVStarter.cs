/*
 * Exposes a COM class that a VB6 host calls with a register number, to show the register's
 * operations book, sign a receipt, read a certificate end date or query the signature device type.
 * Each call checks the number and then logs in through VB6DataPortal. VB6DataPortal opens the
 * shared XPO data layer on an Access database, whose folder is read from a path file, and finds or
 * creates the user for that number. VB6BBExecutor runs one operation and then drops the user and
 * tears down the session and data layer in a finally block. VB6Signer guards signing with a
 * per-register lock file and records the outcome as text and as a QR code bitmap. Failures reach
 * the host as return codes, as "Cancel;"-prefixed text, or as a message box whose stack trace is
 * also copied to the clipboard.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using thp.rksv;
using cyrivo.app.core;
using cyrivo.fso;
using cyrivo.helper;
using cyrivo.xpo;

namespace vb6.rksv
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid equals ClassId, and the ProgId is the name a COM client uses to create the object.
    /// ClassInterfaceType.None generates no class interface, so clients reach only the members of
    /// IVB6RKSV.
    /// </summary>
    [ComVisible(true)]
    [Guid("6d20c31b-4e97-4c91-9008-c5351b280596")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("vb6.rksv.RKSVStarter")]

    public class RKSVStarter : IVB6RKSV
    {
        /// <summary>
        /// Equals the Guid on IVB6RKSV, while ClassId equals the Guid on this class; the constants
        /// are not tied to the attributes, so both must be kept in step by hand.
        /// </summary>
        public  const string InterfaceId = "6d20c31b-4e97-4c91-9007-c5351b280596";
        public const string ClassId = "6d20c31b-4e97-4c91-9008-c5351b280596";

        /// <summary>
        /// Any exception here, including the argument check, ends in a message box with the
        /// database password text cut out of the message, and the stack trace goes to the
        /// clipboard.
        /// </summary>
        public void ShowBB(int thpNr)
        {
            try
            {
                // Zero and negative numbers are rejected. The exception lands in the catch below,
                // so the host sees a message box instead of a COM error.
                if (thpNr < 1)
                { throw new ArgumentException("Muss ein Thp sein!"); }

                // The constructor already logs in and may open the data layer.
                // VB6BBExecutor.ShowBB catches its own errors and closes the connection in its
                // finally, so this catch only sees failures from construction.
                VB6BBExecutor myBBApplication = new VB6BBExecutor(thpNr);
                myBBApplication.ShowBB();
            }
            catch (Exception ex)
            {
                Clipboard.Clear();
                Clipboard.SetText(ex.StackTrace);
                MessageBox.Show(ex.Message.Replace(VB6DataPortal.DBPasswort, "") + Environment.NewLine + ex.StackTrace + Environment.NewLine + "Die Beschreibung wurde in die Zwischenablage kopiert.", "Problem beim Aufrufen der Registrierkasse- Verwaltung");
            }
        }

        /// <summary>
        /// Returns 1 whenever the sign form was shown and closed without an exception, whatever the
        /// signing outcome; the host reads that outcome from signaturInfo. On an exception it
        /// returns 0, signaturInfo becomes the Base64 of the UTF-8 bytes of "Cancel;" plus the
        /// stack trace, and signaturQRCode becomes empty.
        /// </summary>
        public int Sign(int thpNr, int betrag, string hnNr, bool storno, bool printBon, ref string signaturInfo, ref string signaturQRCode)
        {
            int retVal = 0;
            try
            {
                if (thpNr < 1)
                { throw new ArgumentException("Muss ein Thp sein!"); }

                // The form is disposed when the using block ends, so both results are read inside
                // the block, after ShowDialog returns.
                using (vb6.rksv.sign.VB6SignForm signForm = new vb6.rksv.sign.VB6SignForm(thpNr, betrag, hnNr, storno, printBon))
                {
                    signForm.ShowDialog();
                    signaturInfo = signForm.SignaturInfo;
                    signaturQRCode = signForm.SignaturQRCode;
                    retVal = 1;
                }
            }
            catch (Exception ex)
            {
                signaturInfo = Convert.ToBase64String(Encoding.UTF8.GetBytes(VB6Signer.DumpSEError(ex.StackTrace)));
                signaturQRCode = "";
            }
            return retVal;
        }

        /// <summary>
        /// Returns 1 and writes the date with the invariant culture and no zero padding, so month 3
        /// and day 5 end in "-3-5". Returns 0 and leaves notAfter untouched when the date is not
        /// after the cutoff below or when anything throws.
        /// </summary>
        public int GetNotAfter(int thpNr, ref string notAfter)
        {
            try
            {
                if (thpNr < 1)
                { throw new ArgumentException("Muss ein Thp sein!"); }

                VB6BBExecutor myBBApplication = new VB6BBExecutor(thpNr);
                DateTime na = myBBApplication.GetNotAfter();

                // The cutoff also rejects DateTime.MinValue, so a default date counts as "no
                // date".
                if (na > new DateTime(2000,1,1))
                {
                    notAfter = na.ToString("yyyy-M-d", System.Globalization.CultureInfo.InvariantCulture);
                    return 1;
                }
                return 0;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Passes on the type code from the RKSV service, and returns -1 for numbers below 1 and on
        /// any exception.
        /// </summary>
        public int GetSEEType(int thpNr)
        {
            try
            {
                if (thpNr < 1)
                { throw new ArgumentException("Muss ein Thp sein!"); }

                VB6BBExecutor myBBApplication = new VB6BBExecutor(thpNr);
                return myBBApplication.GetSEEType();
            }
            catch (Exception)
            {
                return -1;
            }
        }



    }




    /// <summary>
    /// Logs in on construction and holds the user for one operation. ShowBB, GetNotAfter and
    /// GetSEEType clear the user and disconnect the data store in their finally blocks, so a second
    /// call on the same instance runs without a user.
    /// </summary>
    internal class VB6BBExecutor
    {
        /// <summary>
        /// Null when login failed, and null again after any of the three operations above.
        /// </summary>
        private RKSVAnwender Anwender;

        public VB6BBExecutor(int thpNr)
        {
            pLogIn(thpNr);
        }

        private void pLogIn(int thpNr)
        {
            // Null when no connection could be opened or when no office row exists for the number.
            Anwender = VB6DataPortal.LogInWithThisThpNr(thpNr);
        }

        public void ShowBB()
        {
            try
            {
                // Without a logged-in user (no data store or no office row for the number) the message says so.
                if (Anwender == null) { throw new InvalidOperationException("Nicht angemeldet"); }
                // The dialog is disposed as soon as it closes, and the finally runs after that, so
                // the connection stays open while the dialog is shown.
                using (thp.rksv.VB6.FRMVB6BB bb = new thp.rksv.VB6.FRMVB6BB(Anwender))
                {
                    bb.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Clipboard.Clear();
                Clipboard.SetText(ex.StackTrace);
                MessageBox.Show(ex.Message.Replace(VB6DataPortal.DBPasswort, "") + Environment.NewLine + ex.StackTrace, "Problem beim Anzeigen des Betriebsbuches für die Registrierkasse");
            }
            finally
            {
                Anwender = null;
                VB6DataPortal.DisConnectDS();
            }
        }

        /// <summary>
        /// Unlike ShowBB, exceptions reach the caller here; the finally still clears the user and
        /// disconnects.
        /// </summary>
        internal DateTime GetNotAfter()
        {
            try
            {
                return RKSVMinister.RKSV.GetNotAfter(Anwender);
            }
            finally
            {
                Anwender = null;
                VB6DataPortal.DisConnectDS();
            }
        }

        /// <summary>
        /// Same pattern as GetNotAfter: exceptions propagate, and the connection is torn down
        /// either way.
        /// </summary>
        internal int GetSEEType()
        {
            try
            {
                return RKSVMinister.RKSV.GetSEEType(Anwender);
            }
            finally
            {
                Anwender = null;
                VB6DataPortal.DisConnectDS();
            }
        }

        /// <summary>
        /// When the user's revision-safety path is non-empty and the file exists, the RKSV service
        /// is asked to prompt about that file. Unlike the other members, this one neither clears
        /// the user nor disconnects.
        /// </summary>
        public void CheckBackUp()
        {
            try
            {
                var s = Anwender.GetDEPFileRevisionsSicherheit();
                if (!string.IsNullOrEmpty(s))
                {
                    File myFile = new File(s);
                    if (myFile.Exists)
                    {
                        RKSVMinister.RKSV.PromptFRMRKSVDEPRevisionsSicherheit(Anwender, myFile);
                    }
                }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message.Replace(VB6DataPortal.DBPasswort, "") + Environment.NewLine + ex.StackTrace, "Problem beim revisionssicheren Speichern für die Registrierkasse");
                Clipboard.Clear();
                Clipboard.SetText(ex.StackTrace);
            }
        }
    }

    /// <summary>
    /// Static state shared by every caller: the XPO default data layer, the factory's global
    /// session and the cached data folder path. ConnectToDS has to succeed before Session queries
    /// can work, and DisConnectDS undoes both.
    /// </summary>
    internal static class VB6DataPortal
    {
        /// <summary>
        /// Used both in the connection string and to cut itself out of exception messages before
        /// they are shown.
        /// </summary>
        internal const string DBPasswort = "DB_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Cached after the first successful read. If the path file is missing, it stays unset and
        /// every access to DatenFolder looks for the file again.
        /// </summary>
        static string _DatenFolderPath;

        /// <summary>
        /// The factory's global session, which pTerminateSession ends on every disconnect.
        /// </summary>
        public static DevExpress.Xpo.Session Session { get { return Factory.XPO.GlobalSession; } }

        internal static void pTerminateSession()
        {
            Factory.XPO.TerminateGlobalSession();
        }

        private static string pGetConnectionString()
        {
            // The database is DB.mdb inside the data folder, opened as user Admin with DBPasswort.
            return DevExpress.Xpo.DB.AccessConnectionProvider.GetConnectionString(DatenFolder.File("DB.mdb").FullPath, "Admin", DBPasswort);
        }

        /// <summary>
        /// Looks up a user by object id and returns null when the connection fails or nothing
        /// matches. Unlike LogInWithThisThpNr, it creates no user and does not set the folder for
        /// the VB6 forms.
        /// </summary>
        internal static RKSVAnwender LogInWithThisAnwender(int anwenderOID)
        {
            if (!ConnectToDS()) { return null; }

            var myCriteria = new DevExpress.Data.Filtering.BinaryOperator("Oid", anwenderOID);
            return Session.FindObject<RKSVAnwender>(myCriteria);
        }

        internal static RKSVAnwender LogInWithThisThpNr(int thpNr)
        {
            if (!ConnectToDS()) { return null; }

            // Finds an existing user by register number before falling back to creating one.
            var myCriteria = new DevExpress.Data.Filtering.BinaryOperator("ThpNr", thpNr);
            RKSVAnwender myRKSVAnwender = Session.FindObject<RKSVAnwender>(myCriteria);
            if (myRKSVAnwender == null)
            {
                // The first login for a register number creates and saves a user from the
                // office/member views. If that query returns no row, there is no user (null).
                myRKSVAnwender = pCreateRKSVAnwender(thpNr);
            }
            // Runs even when no user was found or created, so the folder is set whenever the
            // connection succeeded.
            thp.rksv.VB6.DRAMETROFolder.DatenFolder = DatenFolder;
            return myRKSVAnwender;
        }

        private static RKSVAnwender pCreateRKSVAnwender(int thpNr)
        {
            // The object is created before the query runs; when the query finds no row, null is
            // returned and this object is never saved.
            RKSVAnwender myRKSVAnwender = Factory.XPO.NewEO<RKSVAnwender>(Session);
            myRKSVAnwender.ThpNr = thpNr;

            // The values are read by position 0 to 5 as member, title, first name, last name,
            // email and instance, so the SELECT column order must match the indexes below.
            DevExpress.Xpo.DB.SelectedData myResult = Session.ExecuteQuery("SELECT vw_member.member, vw_member.title, vw_member.firstname, vw_member.lastname, vw_member.email, vw_office.instance FROM vw_office INNER JOIN vw_member ON vw_office.member = vw_member.member WHERE vw_office.ThpNr = " + thpNr);
            // Only the first row is used when several rows come back for the number.
            if (myResult.ResultSet[0].Rows.Length == 0) { return null; }
            // int.Parse throws when the member value is not integer text, and nothing here catches
            // it, so the error reaches the caller.
            myRKSVAnwender.MitglNr = int.Parse(myResult.ResultSet[0].Rows[0].Values[0].ToString());
            myRKSVAnwender.TitelVorDemNamen = cyrivo.helper.String.Left(cyrivo.helper.String.IfNull(myResult.ResultSet[0].Rows[0].Values[1]), 20);
            // Dots and commas are removed before the cut to 30 characters, so "J., Anna" becomes
            // "J Anna". Title, last name and email are cut to 20, 60 and 100 characters.
            myRKSVAnwender.Vorname = cyrivo.helper.String.Left(cyrivo.helper.String.IfNull(myResult.ResultSet[0].Rows[0].Values[2]).Replace(".", "").Replace(",",""), 30);
            myRKSVAnwender.Nachname = cyrivo.helper.String.Left(cyrivo.helper.String.IfNull(myResult.ResultSet[0].Rows[0].Values[3]), 60);
            myRKSVAnwender.Email = cyrivo.helper.String.Left(cyrivo.helper.String.IfNull(myResult.ResultSet[0].Rows[0].Values[4]), 100);
            // Unlike the other text columns, instance is taken without the IfNull helper or a
            // length limit.
            myRKSVAnwender.Instance = myResult.ResultSet[0].Rows[0].Values[5].ToString();

            (myRKSVAnwender as CYRIVOObject).Save();
            return myRKSVAnwender;
        }

        /// <summary>
        /// True only when a default data layer exists, it has a connection, and that connection's
        /// state is Open.
        /// </summary>
        public static bool IsConnectedToDS
        {
            get
            {
                if (DevExpress.Xpo.XpoDefault.DataLayer == null) { return false; }
                if (DevExpress.Xpo.XpoDefault.DataLayer.Connection == null) { return false; }
                return (DevExpress.Xpo.XpoDefault.DataLayer.Connection.State == ConnectionState.Open);
            }
        }

        public static Folder DatenFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_DatenFolderPath))
                {
                    // The path file lives in a subfolder of the common application data folder, so
                    // every Windows user on the machine shares it.
                    File myDBPfadFile = Folder.SpecialFolder(Folder.enFolderInitialize.CommonApplicationData).SubFolders("VALDARA").File("DBPfad.dat");
                    if (myDBPfadFile.Exists)
                    {
                        var result = myDBPfadFile.ReadFile();
                        // The file is decoded as UTF-7. Only the first line is used, with quotes
                        // removed, alternative separators turned into the system's (on Windows
                        // forward slashes into backslashes) and whitespace trimmed.
                        _DatenFolderPath= Encoding.UTF7.GetString(result);
                        // For example, a file whose first line is "C:/Data/Pos" with quotes gives
                        // C:\Data\Pos on Windows.
                        _DatenFolderPath = cyrivo.helper.String.SubstringTo(_DatenFolderPath, '\r').Replace("\"", "").Replace(System.IO.Path.AltDirectorySeparatorChar, System.IO.Path.DirectorySeparatorChar).Trim();
                    }
                }
                return new Folder(_DatenFolderPath);
            }
        }

        /// <summary>
        /// Reuses an open connection. Otherwise it sets a new default data layer on the Access
        /// database; DatabaseAndSchema lets XPO create the database and schema if they are missing.
        /// It returns whether the connection is now open.
        /// </summary>
        public static bool ConnectToDS()
        {
            if (IsConnectedToDS) { return true; }

            DevExpress.Xpo.XpoDefault.DataLayer = DevExpress.Xpo.XpoDefault.GetDataLayer(pGetConnectionString(), DevExpress.Xpo.DB.AutoCreateOption.DatabaseAndSchema);
            return IsConnectedToDS;
        }

        /// <summary>
        /// Ends the session first, then disposes the default data layer and clears it. When no data
        /// layer is set, only the session step runs.
        /// </summary>
        public static void DisConnectDS()
        {
            pTerminateSession();
            if (DevExpress.Xpo.XpoDefault.DataLayer == null) { return; }

            DevExpress.Xpo.XpoDefault.DataLayer.Dispose();
            DevExpress.Xpo.XpoDefault.DataLayer = null;
        }

    }


    /// <summary>
    /// Logs in for one register and signs through ProcessBeleg. Results are left in SignaturInfo
    /// and SignaturQRCode instead of being returned. The text takes one of four forms: "Kasse/Nr:
    /// n", that same text followed by the outage text, "NoSign", or "Cancel;" followed by an error.
    /// </summary>
    internal class VB6Signer
    {
        private RKSVAnwender Anwender;
        private string _SignaturInfo;
        /// <summary>
        /// Stays null unless a QR code was rendered, which happens only on success or when the
        /// signature device has failed.
        /// </summary>
        private byte[] _SignaturQRCode;


        public VB6Signer(int thpNr)
        {
            pLogIn(thpNr);
        }

        private void pLogIn(int thpNr)
        {
            Anwender = VB6DataPortal.LogInWithThisThpNr(thpNr);
        }

        /// <summary>
        /// A missing user counts as locked. A lock file whose creation time plus one minute is
        /// earlier than now is stale: it is deleted and ignored. One created 90 seconds ago is
        /// removed and gives false; one created 30 seconds ago gives true.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                if (Anwender == null) { return true; }

                File myLockFile = Anwender.QRFolder.File(string.Format("SEE{0}.lock", Anwender.ThpNr));
                if (!myLockFile.Exists) { return false; }
                if (myLockFile.FileInfo.Created.AddMinutes(1)  < DateTime.Now)
                {
                    pKillLockFile();
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The name SEE{ThpNr}.lock in the user's QR folder is the same name that IsLocked and
        /// pKillLockFile use.
        /// </summary>
        private void pCreateLockFile()
        {
            File myLockFile = Anwender.QRFolder.File(string.Format("SEE{0}.lock", Anwender.ThpNr));
            myLockFile.Create();
        }

        private void pKillLockFile()
        {
            File myLockFile = Anwender.QRFolder.File(string.Format("SEE{0}.lock", Anwender.ThpNr));
            myLockFile.Delete();
        }

        public string SignaturInfo 
        { 
            get { return _SignaturInfo; } 
        }
        public byte[] SignaturQRCode
        { 
            get { return _SignaturQRCode; }
        }

        /// <summary>
        /// The lock file is created before dispatch and deleted in the finally, whatever the
        /// outcome. For types other than BarBeleg and StornoBeleg nothing is processed, and
        /// SignaturInfo keeps its previous value.
        /// </summary>
        public void ProcessBeleg(RKSVBelegTyp type, decimal betrag, string hnNr, string facturaInfo, Action<RKSVException, RKSVDEP, IFakturaInfo> insistSignature, bool printBon = false)
        {
            if (IsLocked)
            {
                pDumpSEError("Registrierkasse ist gerade mit anderer Signatur beschäftigt");
                return;
            }

            // Built before the try, so the lock file is only created once the receipt object
            // exists.
            VB6Beleg belegInfo = new VB6Beleg(Anwender, betrag, hnNr, facturaInfo);

            try
            {
                pCreateLockFile();

                if (type == RKSVBelegTyp.BarBeleg)
                {
                    pProcessBarBeleg(belegInfo, insistSignature, printBon);
                    return;
                }
                if (type == RKSVBelegTyp.StornoBeleg)
                {
                    pProcessStornoBeleg(belegInfo, insistSignature, printBon);
                    return;
                }
            }
            finally
            {
                pKillLockFile();
            }
        }

        /// <summary>
        /// Maps the service result to SignaturInfo. An empty result gives "NoSign"; success gives
        /// the receipt number and QR code; SEEAusgefallen gives the number with the outage text and
        /// the QR code; any other status leaves SignaturInfo unchanged. Exceptions, including those
        /// from QR rendering, become "Cancel;" text.
        /// </summary>
        private void pProcessBarBeleg(VB6Beleg belegInfo, Action<RKSVException, RKSVDEP, IFakturaInfo> insistSignature, bool printBon = false)
        {
            try
            {
                var result = RKSVMinister.RKSV.ProcessBarBeleg(belegInfo, printBon, insistSignature);
                if (result.IsEmpty)
                {
                    pDumpKeineKasse();
                    return;
                }
                if (result.Succeded)
                {
                    pDumpSEESucceded(result);
                    pDumpQRCode(result.QRCode);
                    return;
                }
                if (result.BelegStatus == RKSVBelegStatus.SEEAusgefallen)
                {
                    pDumpSEEausgefallen(result);
                    pDumpQRCode(result.QRCode);
                    return;
                }
            }
            catch (RKSVException seEx)
            {
                pDumpSEError(seEx.RKSVTestInfo.ErrorText);
                return;
            }
            catch (Exception ex)
            {
                pDumpSEError(ex.Message);
                return;
            }
        }

        /// <summary>
        /// Same result mapping as pProcessBarBeleg, applied to a cancellation receipt.
        /// </summary>
        private void pProcessStornoBeleg(VB6Beleg belegInfo, Action<RKSVException, RKSVDEP, IFakturaInfo> insistSignature, bool printBon = false)
        {
            try
            {
                var result = RKSVMinister.RKSV.ProcessStornoBeleg(belegInfo, printBon, insistSignature);
                if (result.IsEmpty)
                {
                    pDumpKeineKasse();
                    return;
                }
                if (result.Succeded)
                {
                    pDumpSEESucceded(result);
                    pDumpQRCode(result.QRCode);
                    return;
                }
                if (result.BelegStatus == RKSVBelegStatus.SEEAusgefallen)
                {
                    pDumpSEEausgefallen(result);
                    pDumpQRCode(result.QRCode);
                    return;
                }
            }
            catch (RKSVException seEx)
            {
                pDumpSEError(seEx.RKSVTestInfo.ErrorText);
                return;
            }
            catch (Exception ex)
            {
                pDumpSEError(ex.Message);
                return;
            }
        }

        private void pDumpSEESucceded(RKSVSuccessInfo mySign)
        {
            // Receipt number 17 gives "Kasse/Nr: 17".
            _SignaturInfo = $"Kasse/Nr: {mySign.BelegNr}";
        }

        private void pDumpSEEausgefallen(RKSVSuccessInfo mySign)
        {
            _SignaturInfo = $"Kasse/Nr: {mySign.BelegNr} {RKSVSEE.AusfallText}";
        }

        private void pDumpSEError(string error)
        {
            _SignaturInfo = DumpSEError(error);
        }

        /// <summary>
        /// Public and static so that Sign can build the same error form without an instance; "x"
        /// becomes "Cancel;x".
        /// </summary>
        public static string DumpSEError(string error)
        {
            return "Cancel;" + error;
        }

        private void pDumpKeineKasse()
        {
            _SignaturInfo = "NoSign";
        }

        /// <summary>
        /// Renders the QR code by exporting an otherwise empty report as a BMP into memory. The
        /// detail band holding the barcode is added when the report builds its document during the
        /// export. The bitmap bytes become SignaturQRCode.
        /// </summary>
        private void pDumpQRCode(string qrc)
        {
            DevExpress.XtraReports.UI.XRBarCode myBarCode = pCreateQRCodeBarCode(qrc);

            DevExpress.XtraReports.UI.XtraReport myQRCodeReport = new DevExpress.XtraReports.UI.XtraReport();
            myQRCodeReport.BeforePrint += (s, e) =>
            {
                ((DevExpress.XtraReports.UI.XtraReport)s).Bands.Add(new DevExpress.XtraReports.UI.DetailBand());
                ((DevExpress.XtraReports.UI.XtraReport)s).Bands[DevExpress.XtraReports.UI.BandKind.Detail].Controls.Add(myBarCode);
            };

            // BMP is set here and passed again to ExportToImage below, so both settings agree.
            myQRCodeReport.ExportOptions.Image.Format = System.Drawing.Imaging.ImageFormat.Bmp;

            using (var memStream = new System.IO.MemoryStream())
            {
                myQRCodeReport.ExportToImage(memStream, System.Drawing.Imaging.ImageFormat.Bmp);
                _SignaturQRCode = memStream.ToArray();
            }
        }

        /// <summary>
        /// The barcode is 122 by 122 report units with no readable text, byte compaction, the
        /// lowest error correction level L and an automatic QR version. AutoModule sizes the
        /// modules to fit the control.
        /// </summary>
        private DevExpress.XtraReports.UI.XRBarCode pCreateQRCodeBarCode(string barCodeText)
        {
            DevExpress.XtraReports.UI.XRBarCode myBarCode = new DevExpress.XtraReports.UI.XRBarCode();
            myBarCode.Symbology = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            myBarCode.Text = barCodeText;
            myBarCode.ShowText = false;
            myBarCode.Width = 122;
            myBarCode.Height = 122;
            myBarCode.AutoModule = true;
            ((DevExpress.XtraPrinting.BarCode.QRCodeGenerator)myBarCode.Symbology).CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            ((DevExpress.XtraPrinting.BarCode.QRCodeGenerator)myBarCode.Symbology).ErrorCorrectionLevel = DevExpress.XtraPrinting.BarCode.QRCodeErrorCorrectionLevel.L;
            ((DevExpress.XtraPrinting.BarCode.QRCodeGenerator)myBarCode.Symbology).Version = DevExpress.XtraPrinting.BarCode.QRCodeVersion.AutoVersion;
            return myBarCode;
        }
    }

    /// <summary>
    /// Carries the host's amount and invoice number to the RKSV service as both receipt and invoice
    /// info. Betrag is nullable for the interfaces, but the constructor always sets it.
    /// </summary>
    internal class VB6Beleg : IFakturaInfo, IRKSVBeleg
    {
        public VB6Beleg(RKSVAnwender anwender, decimal betrag, string hnNr, string facturaInfo)
        {
            Anwender = anwender;
            Betrag = betrag;
            // hnNr is passed on unchanged as the already formatted invoice number.
            FormatedRechnNr = hnNr;
            OffeneFakturaList = facturaInfo;
        }

        public RKSVAnwender Anwender { get; private set; }
        public decimal? Betrag { get; private set; }
        public string FormatedRechnNr { get; private set; }
        public string OffeneFakturaList { get; private set; }

        /// <summary>
        /// Reported as false even when Betrag is 0.
        /// </summary>
        public bool IsZeroBetragBeleg
        {
            get { return false; }
        }

        // The invoice text and date of the invoice summary: a receipt of the VB6 host has neither.
        string IFakturaInfo.Bezeichnung { get { return null; } }
        DateTime? IFakturaInfo.Datum { get { return null; } }
    }


    /// <summary>
    /// Dual dispatch interface of RKSVStarter. A VB6 client can bind either by vtable order or by
    /// these DispIds, so both the member order and the ids have to stay as they are for registered
    /// clients.
    /// </summary>
    [ComVisible(true)]
    [Guid("6d20c31b-4e97-4c91-9007-c5351b280596")]
    public interface IVB6RKSV
    {
        [DispId(1)]
        void ShowBB(int thpNr);

        /// <summary>
        /// Int32 maps to a VB6 Long, and the ref strings carry the results back to the caller.
        /// </summary>
        [DispId(2)]
        Int32 Sign(int thpNr, int betrag, string hnNr, bool storno, bool printBon, ref string signaturInfo, ref string signaturQRCode);

        [DispId(3)]
        Int32 GetNotAfter(int thpNr, ref string notAfter);

        [DispId(4)]
        Int32 GetSEEType(int thpNr);
    }
}
