using System;
using System.Drawing;
using System.Windows.Forms;
using thp.rksv;

namespace vb6.rksv.sign
{
    /// <summary>
    /// The dialog Sign shows while a receipt is signed: it logs in on creation (so a failed login reaches
    /// Sign's error path), signs through the VB6Signer once it is shown, disconnects and closes itself.
    /// </summary>
    public class VB6SignForm : Form
    {
        private readonly VB6Signer _Signer;
        private readonly int _Betrag;
        private readonly string _HnNr;
        private readonly bool _Storno;
        private readonly bool _PrintBon;
        private string _SignaturInfo;
        private string _SignaturQRCode = "";

        public VB6SignForm(int thpNr, int betrag, string hnNr, bool storno, bool printBon)
        {
            _Signer = new VB6Signer(thpNr);
            _Betrag = betrag;
            _HnNr = hnNr;
            _Storno = storno;
            _PrintBon = printBon;

            Text = "Registrierkasse";
            Size = new Size(320, 120);
            StartPosition = FormStartPosition.CenterScreen;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = (storno ? "Storno " : "Beleg ") + hnNr + " wird signiert ...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }

        public string SignaturInfo
        {
            get { return _SignaturInfo; }
        }

        /// <summary>
        /// The QR image (BMP) as Base64, as the VB6 host takes images through a COM string; empty without one.
        /// </summary>
        public string SignaturQRCode
        {
            get { return _SignaturQRCode; }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            try
            {
                // The VB6 host passes the amount in cent.
                _Signer.ProcessBeleg(_Storno ? RKSVBelegTyp.StornoBeleg : RKSVBelegTyp.BarBeleg, _Betrag / 100m, _HnNr, null, null, _PrintBon);
                _SignaturInfo = _Signer.SignaturInfo;
                if (_Signer.SignaturQRCode != null) { _SignaturQRCode = Convert.ToBase64String(_Signer.SignaturQRCode); }
            }
            catch (Exception ex)
            {
                _SignaturInfo = VB6Signer.DumpSEError(ex.Message);
            }
            finally
            {
                VB6DataPortal.DisConnectDS();
            }
            Close();
        }
    }
}
