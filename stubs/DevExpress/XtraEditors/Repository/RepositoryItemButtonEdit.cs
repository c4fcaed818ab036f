// Stand-in for DevExpress (not served by any registry): settings of a text editor with buttons. New settings hold one
// button; settings filled by designer code (between BeginInit and EndInit) hold only the buttons added there.
// ButtonClick is raised (sender: the editor) by the in-place editors that use these settings.
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit, ISupportInitialize
    {
        readonly EditorButton _DefaultButton = new EditorButton(ButtonPredefines.Ellipsis);

        public RepositoryItemButtonEdit()
        {
            Buttons.Add(_DefaultButton);
        }

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        /// <summary> The border of the buttons (kept; the buttons are drawn plainly). </summary>
        public BorderStyles ButtonsStyle { get; set; }

        /// <summary> DisableTextEditor: the value is only picked, not typed. </summary>
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void pRaiseButtonClick(object editor, ButtonPressedEventArgs e)
        {
            ButtonClick?.Invoke(editor, e);
        }

        void ISupportInitialize.BeginInit()
        {
            if (Buttons.Count == 1 && Buttons[0] == _DefaultButton) Buttons.Clear();
            BeginInit();
        }

        void ISupportInitialize.EndInit()
        {
            EndInit();
        }
    }
}
