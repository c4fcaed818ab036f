/*
 * Gives a non-visual Windows Forms component its own data bindings, so controls can bind to its
 * properties, and reports changes through INotifyPropertyChanged. The binding collection and a
 * lazily created BindingContext live until disposal. After that, every member guarded by
 * pEnsureNotDisposed throws ObjectDisposedException. Change notifications go through the
 * component's Events list, keyed by name, and each handler is invoked separately.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace cyrivo.helper.binding
{
    /// <summary>
    /// Basisklasse f.d. DataBinding Component
    /// </summary>
    [Serializable]
    public abstract class BindableComponent : Component, IBindableComponent, INotifyPropertyChanged
    {
        //Fields

        private BindingContext _BindingContext;
        /// <summary>
        /// Set to null when bindings are released. Members reach it only after pEnsureNotDisposed.
        /// </summary>
        private ControlBindingsCollection _DataBindings;
        private bool _IsDisposed;

        protected BindableComponent()
        {
            _BindingContext = null;
            _DataBindings = new ControlBindingsCollection(this);
            // Bound values are written back to the data source as soon as the property changes.
            _DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;
            // Releases bindings whenever Disposed is raised. After Dispose(bool), base.Dispose
            // raises Disposed, and this second call returns at once because _IsDisposed is already
            // true.
            this.Disposed += (sender, e) => pReleaseBindings(true);
        }

        #region IBindableComponent Members

        [Browsable(false)]
        public BindingContext BindingContext
        {
            get
            {
                pEnsureNotDisposed();
                // Created on first read, so a component never placed on a form still has a
                // context.
                if (_BindingContext == null)
                    _BindingContext = new BindingContext();
                return _BindingContext;
            }
            set
            {
                pEnsureNotDisposed();
                if (value == null)
                    throw new ArgumentNullException("value");

                // Assigning the same context again raises no PropertyChanged.
                if (!object.Equals(_BindingContext, value))
                {
                    _BindingContext = value;
                    PublishPropertyChangedEvent("BindingContext");
                }
            }
        }

        [Browsable(true)]
        [Category("Data")]
        public ControlBindingsCollection DataBindings
        {
            get
            {
                pEnsureNotDisposed();
                return _DataBindings;
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                pEnsureNotDisposed();
                // PublishPropertyChangedEvent reads these handlers back with the same key.
                this.Events.AddHandler("PropertyChanged", value);
            }
            remove
            {
                pEnsureNotDisposed();
                this.Events.RemoveHandler("PropertyChanged", value);
            }
        }

        #endregion

        //publish helpers
        private void pPublishEventInternal(Delegate subscribers, EventArgs eventArgs)
        {
            // Each handler is invoked on its own and its exceptions are dropped, so later handlers
            // still run.
            foreach (Delegate dlgt in subscribers.GetInvocationList())
            {
                try
                {
                    dlgt.DynamicInvoke(new object[2] {this, eventArgs});
                }
                catch (Exception)
                {
                }
            }
        }
        protected void PublishEvent(object key, EventArgs args)
        {
            Delegate subscribers = this.Events[key];
            if (subscribers != null)
                pPublishEventInternal(subscribers, args);
        }
        protected void PublishPropertyChangedEvent(string propertyName)
        {
            Delegate subscribers = this.Events["PropertyChanged"];
            if (subscribers != null)
                pPublishEventInternal(subscribers, new PropertyChangedEventArgs(propertyName));
        }

        public bool IsDisposed { get { return _IsDisposed; } }
        public void Dispose(bool disposing)
        {
            if (this.IsDisposed)
                return;
            
            pReleaseBindings(disposing);
            base.Dispose(disposing);
        }
        private void pReleaseBindings(bool disposing)
        {
            if (this.IsDisposed)
                return;

            // With disposing false, nothing is cleared and the component stays usable, yet the
            // IsDisposed change is still published.
            if (disposing)
            {
                _DataBindings.Clear();
                _DataBindings = null;
                _BindingContext = null;
                _IsDisposed = true;
            }
            PublishPropertyChangedEvent("IsDisposed");
        }
        private void pEnsureNotDisposed()
        {
            if (_IsDisposed)
                throw new ObjectDisposedException(this.GetType().FullName);
        }
    }
}
