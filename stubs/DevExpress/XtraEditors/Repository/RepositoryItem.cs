// Stand-in for DevExpress (not served by any registry): the settings (properties) of an editor.
using System;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        public virtual string EditorTypeName { get { return ""; } }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public bool AllowMouseWheel { get; set; } = true;

        public bool AutoSize { get; set; } = true;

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
