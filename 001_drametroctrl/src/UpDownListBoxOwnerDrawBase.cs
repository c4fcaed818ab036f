/*
 * Base class for owner-drawn DevExpress list boxes. Assigning the internal control property
 * subscribes the control's DrawItem event with an anonymous handler. That handler stores the
 * sending control and forwards each event's arguments to the overridable OnDrawItem. Subclasses
 * draw there using the layout values given at construction.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Drawing;

namespace drametro.ctrl
{
    public abstract class UpDownListBoxOwnerDrawBase : IDisposable
    {
        #region Field

        public readonly Rectangle ImageRectangle;

        public readonly Padding TextPadding;

        private ListBoxControl _UpDownListBoxControl;

        private BaseListBoxControl _ListBox;

        private bool _Disposed = false;

        #endregion

        #region Ctors

        public UpDownListBoxOwnerDrawBase(Rectangle imageRectangle, Padding textPadding)
        {
            this.ImageRectangle = imageRectangle;
            this.TextPadding = textPadding;
        }

        #endregion

        #region IDisposable
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!_Disposed)
            {
                if (disposing)
                {
                    // Only the reference is cleared here; the DrawItem handler added earlier stays
                    // subscribed on the control.
                    this._UpDownListBoxControl = null;
                }
            }
            _Disposed = true;
        }
        #endregion

        #region Infrastructure

        internal ListBoxControl UpDownListBoxControl
        {
            get { return _UpDownListBoxControl; }
            set
            {
                // While a control is held, later assignments, including null, are ignored, so the
                // handler is attached only once per held control.
                if (_UpDownListBoxControl != null)
                    return;

                this._UpDownListBoxControl = value;
                this.pDelegateDrawItem();
            }
        }

        #endregion

        #region Supports

        private void pDelegateDrawItem()
        {
            this._UpDownListBoxControl.DrawItem += new ListBoxDrawItemEventHandler(
                delegate (object sender, ListBoxDrawItemEventArgs e)
                {
                    // Stored before OnDrawItem so the ListBox property refers to the control
                    // raising this event; it becomes null if the sender is not a
                    // BaseListBoxControl.
                    this._ListBox = (sender as BaseListBoxControl);
                    this.OnDrawItem(e);
                }
                );
        }

        /// <summary>
        /// The base implementation draws nothing.
        /// </summary>
        protected virtual void OnDrawItem(ListBoxDrawItemEventArgs e)
        {

        }

        protected BaseListBoxControl ListBox
        {
            get { return _ListBox; }
        }
        #endregion
    }
}
