/*
 * Gives every BaseEdit inside a container, at any depth, a simple border in BorderColor. It covers
 * the editors present at construction and each control added later directly to the container,
 * together with that control's children at that moment. Dispose stops watching the container.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace devx.ctrl
{
    /// <summary>
    /// Gibt den Editoren eines Containers (auch den später hinzugefügten) einen einfachen Rahmen in BorderColor;
    /// Dispose beendet das Beobachten des Containers.
    /// </summary>
    public class CYRIVOEditorStyle : IDisposable
    {
        private Control _Container;

        public CYRIVOEditorStyle(Control container)
        {
            _Container = container;
            _Container.ControlAdded += pContainer_ControlAdded;
            pApply(_Container);
        }

        /// <summary>
        /// Read each time an editor is styled, so a later change affects only editors styled after
        /// it.
        /// </summary>
        public virtual Color BorderColor { get; set; } = SystemColors.ControlDark;

        private void pContainer_ControlAdded(object sender, ControlEventArgs e)
        {
            pApply(e.Control);
        }

        private void pApply(Control control)
        {
            BaseEdit edit = control as BaseEdit;
            if (edit != null && edit.Properties != null)
            {
                edit.Properties.BorderStyle = BorderStyles.Simple;
                edit.Properties.Appearance.BorderColor = BorderColor;
            }
            // Recursion reaches editors nested in panels or group controls.
            foreach (Control child in control.Controls)
                pApply(child);
        }

        public void Dispose()
        {
            if (_Container != null)
                _Container.ControlAdded -= pContainer_ControlAdded;
            // Nulling the field makes a second Dispose do nothing.
            _Container = null;
        }
    }
}
