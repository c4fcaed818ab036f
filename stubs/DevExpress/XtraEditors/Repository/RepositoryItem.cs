// Stand-in for DevExpress (not served by any registry): the settings (properties) of an editor.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public virtual string EditorTypeName { get { return ""; } }

        public string Name { get; set; }

        /// <summary> The editor these settings belong to; null for settings a grid column uses. </summary>
        public BaseEdit OwnerEdit { get; private set; }

        internal void pSetOwnerEdit(BaseEdit edit)
        {
            OwnerEdit = edit;
            OnOwnerEditChanged();
        }

        /// <summary> Called once the owning editor is known. </summary>
        protected virtual void OnOwnerEditChanged()
        {
        }

        /// <summary> Raised by in-place editors of a grid that use these settings (sender: the editor); the grid here
        /// opens none. </summary>
        public event EventHandler EditValueChanged;
        public event MouseEventHandler MouseDown;
        public event KeyEventHandler KeyDown;

        internal void pRaiseEditValueChanged(object editor)
        {
            EditValueChanged?.Invoke(editor, EventArgs.Empty);
        }

        internal void pRaiseKeyDown(object editor, KeyEventArgs e)
        {
            KeyDown?.Invoke(editor, e);
        }

        /// <summary> The view info a grid cell with these settings is laid out in. </summary>
        protected internal virtual ViewInfo.BaseEditViewInfo CreateViewInfo()
        {
            return new ViewInfo.BaseEditViewInfo(this);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool AllowMouseWheel { get; set; } = true;

        public bool AutoSize { get; set; } = true;

        /// <summary> False: the editor keeps the height it is given (kept; the height is the control's). </summary>
        public bool AutoHeight { get; set; } = true;

        /// <summary> The editor listens here to take over changed settings. </summary>
        internal event EventHandler PropertiesChanged;

        protected internal virtual void OnPropertiesChanged()
        {
            PropertiesChanged?.Invoke(this, EventArgs.Empty);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            OnPropertiesChanged();
        }
    }
}
