using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraEditors;

namespace cyrivo.winform
{
    /// <summary>
    /// Die Seite "Aussehen" des Backstage: die Skins der Galerie unter ihren übersetzten Namen; ein Klick stellt das
    /// Programm auf den Skin um.
    /// </summary>
    public class UCSkins : XtraUserControl
    {
        private LabelControl _Caption;
        private ListBox _Skins;
        private string[] _SkinNames;

        public UCSkins()
        {
            // Die Galerie listet die Skins zwischen '|': der Übersetzer liefert die Namen zum Zeigen, der
            // Standard die Namen der Skins.
            _SkinNames = new BarLocalizer().GetLocalizedString(BarString.SkinGallery).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
            string[] shown = BarLocalizer.Active.GetLocalizedString(BarString.SkinGallery).Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries);

            _Caption = new BackstageViewLabel { Dock = DockStyle.Top, Name = "_Caption", Text = BarLocalizer.Active.GetLocalizedString(BarString.SkinPage) };
            _Skins = new ListBox { Dock = DockStyle.Fill, Name = "_Skins", IntegralHeight = false };
            _Skins.Items.AddRange(shown);
            _Skins.SelectedIndex = Array.IndexOf(_SkinNames, CYRIVOLookAndFeel.SkinName);
            _Skins.SelectedIndexChanged += pSkins_SelectedIndexChanged;

            Controls.Add(_Skins);
            Controls.Add(_Caption);
        }

        private void pSkins_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Skins.SelectedIndex < 0 || _Skins.SelectedIndex >= _SkinNames.Length) return;
            CYRIVOLookAndFeel.SkinName = _SkinNames[_Skins.SelectedIndex];
        }
    }
}
