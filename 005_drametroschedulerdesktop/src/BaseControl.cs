/*
 * Base user control that ties each control to the application-wide look-and-feel and to the
 * message bus. Outside the designer it listens for global style changes and reapplies its own
 * style through LookAndFeelStyleChanged, both at load and on every change. It calls
 * ShowControlFirstTime once, the first time it becomes visible. Subclasses override these hooks
 * and MsgSubscription, and use the protected helpers to subscribe, unsubscribe and send messages
 * through MsgDirector.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors;
using drametro.helper;

namespace drametro.scheduler.desktop
{
    public class BaseControl : XtraUserControl, IMsgListener
    {
        #region ctor

        public BaseControl()
        {
            // In design mode no handlers are attached, so design surfaces do not register with the
            // global style object.
            if (!DesignTimeTools.IsDesignMode)
            {
                LookAndFeel.ActiveLookAndFeel.StyleChanged += pActiveLookAndFeel_StyleChanged;
                VisibleChanged += pVisibleChanged;
            }
        }

        void pVisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                ShowControlFirstTime();
                // Removing the handler makes ShowControlFirstTime run only once per instance,
                // however often the control is hidden and shown again.
                VisibleChanged -= pVisibleChanged;
            }
        }

        internal virtual void ShowControlFirstTime()
        {
        }

        #endregion

        #region Overriden members

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!DesignTimeTools.IsDesignMode)
            {
                // The style event fires only on changes, so the current style is applied once here
                // at load.
                LookAndFeelStyleChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !DesignTimeTools.IsDesignMode)
            {
                // The style object is global and its event keeps a reference to every subscriber.
                // Without removing the handler, a disposed control would stay alive and keep being
                // called.
                LookAndFeel.ActiveLookAndFeel.StyleChanged -= pActiveLookAndFeel_StyleChanged;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region TabbedProtocol
        private void pActiveLookAndFeel_StyleChanged(object sender, EventArgs e)
        {
            LookAndFeelStyleChanged();
        }

        protected virtual void LookAndFeelStyleChanged()
        {
        }
        #endregion TabbedProtocol

        #region Subscription members

#pragma warning disable 1591

        /// <summary>
        /// Each read creates a new, empty subscription set; subclasses override it to name the
        /// messages they want.
        /// </summary>
        public virtual Abonnements MsgSubscription => new Abonnements();
#pragma warning restore 1591
        protected void SubscribeThis()
        {
            MsgDirector.Msg.Subscribe(this);
        }

        protected void UnSubscribeThis()
        {
            MsgDirector.Msg.UnSubscribe(this);
        }

        protected void DistributeMsg(IMsg msg)
        {
            MsgDirector.Msg.Distribute(msg);
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private IContainer components = null;
        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.SuspendLayout();
            // 
            // BaseControl
            // 
            this.Name = "BaseControl";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
