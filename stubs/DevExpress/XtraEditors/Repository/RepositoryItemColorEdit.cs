// Stand-in for DevExpress (not served by any registry): settings of a colour editor: the custom colours its popup
// offers (16 slots, Color.Empty where free).
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemColorEdit : RepositoryItemPopupBase
    {
        public override string EditorTypeName { get { return "ColorEdit"; } }

        public Color[] CustomColors { get; set; } = new Color[16];

        /// <summary> Where the colour box stands (kept; the whole editor shows the colour). </summary>
        public HorzAlignment ColorAlignment { get; set; }

        /// <summary> True: the popup also offers the system colours (kept; it offers the basic and the custom colours). </summary>
        public bool ShowSystemColors { get; set; } = true;

        public bool ShowWebColors { get; set; } = true;
    }
}
