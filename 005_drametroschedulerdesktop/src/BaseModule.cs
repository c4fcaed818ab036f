/*
 * Base for the screens that ModulesNavigator places, one at a time, into its panel. A module
 * reaches its host through FindForm, so OwnerForm and MainRibbon work only while the module sits
 * on a MainForm, and ShowModule does nothing until then. Zoom support is off by default, with a
 * fixed factor of 1.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Ribbon;

namespace drametro.scheduler.desktop
{
    public class BaseModule : BaseControl
    {
        /// <summary>
        /// A random per-instance id that ToString shows, so that instances of the same module type
        /// can be told apart.
        /// </summary>
        private readonly Guid _Guid = Guid.NewGuid();

        public BaseModule()
        {
        }

        internal MainForm OwnerForm => FindForm() as MainForm;

        protected drametro.ctrl.MainRibbon MainRibbon => OwnerForm.Ribbon;

        internal virtual void InitializeModule()
        {
        }

        internal virtual void ShowModule(bool firstShow)
        {
            if (OwnerForm == null)
            {
                return;
            }

            Show();
        }

        public virtual void HideModule()
        {
            Visible = false;
        }

        internal virtual void FocusObject(object obj)
        {
        }

        protected virtual void ShowReminder()
        {
        }

        internal void ShowInfo()
        {
            var _ = OwnerForm;
        }

        protected virtual bool AllowZoomControl => false;

        protected virtual void SetZoomCaption()
        {
        }

        public virtual float ZoomFactor
        {
            get => 1f;
            // Assigned values are ignored unless a subclass overrides the property.
            set { }
        }

        public override string ToString() => string.Format("{0} {1}", base.ToString(), _Guid.ToString());
    }
}
