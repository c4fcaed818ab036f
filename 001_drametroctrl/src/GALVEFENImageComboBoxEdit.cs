/*
 * Defines a DevExpress image combo box editor and its repository item, tied together by one editor
 * name that both EditorTypeName overrides return. Both static constructors call Register, so
 * whichever type is used first registers the pair. The editor clears its value on Delete or
 * Backspace. By default the mouse wheel acts only while the popup is open.
 */
namespace drametro.ctrl
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;

    /// <summary>
    /// The attribute names the static method DevExpress calls to register this repository item.
    /// </summary>
    [UserRepositoryItem("Register")]
    public class GALVEFENRepositoryItemImageComboBox : RepositoryItemImageComboBox
    {
        internal const string EditorName = "GALVEFENImageComboBoxEdit";

        static GALVEFENRepositoryItemImageComboBox()
        {
            Register();
        }

        public GALVEFENRepositoryItemImageComboBox()
        {
        }

        public static void Register()
        {
            // Maps the editor name to the editor class, this repository item, and the stock image
            // combo view info and painter.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(EditorName, typeof(GALVEFENImageComboBoxEdit), typeof(GALVEFENRepositoryItemImageComboBox), typeof(DevExpress.XtraEditors.ViewInfo.ImageComboBoxEditViewInfo), new ImageComboBoxEditPainter(), true, null));
        }

        public override string EditorTypeName
        {
            get { return EditorName; }
        }

    }

    public class GALVEFENImageComboBoxEdit : ImageComboBoxEdit
    {
        static GALVEFENImageComboBoxEdit()
        {
            GALVEFENRepositoryItemImageComboBox.Register();
        }

        public GALVEFENImageComboBoxEdit()
        {
            this.Properties.AllowNullInput = DefaultBoolean.True;
            this.Properties.AllowMouseWheel = false;
        }

        public override string EditorTypeName
        {
            get { return GALVEFENRepositoryItemImageComboBox.EditorName; }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new GALVEFENRepositoryItemImageComboBox Properties
        {
            get { return base.Properties as GALVEFENRepositoryItemImageComboBox; }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            try
            {
                base.OnKeyDown(e);
                // This is checked after base handling, so either key sets the value to null, which
                // the constructor's AllowNullInput permits.
                if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                    EditValue = null;
            }
            catch { }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if (this.Properties.AllowMouseWheel)
            {
                base.OnMouseWheel(e);
                return;
            }

            // When wheel use is off, the wheel still reaches an open popup but is ignored while
            // the popup is closed.
            if (this.IsPopupOpen) base.OnMouseWheel(e);
        }
    }
}
