/*
 * Gives bindable objects a PropertyChanged event whose one notification method announces both
 * "Value" and "Enabled" as changed.
 */
using System.ComponentModel;

namespace cyrivo.xpo
{
	#region BindableBase
	public abstract class BindableBase : INotifyPropertyChanged
	{
        private PropertyChangedEventHandler _PropertyChangedEventHandler;
        /// <summary>
        /// Explicit implementation: subscribers reach the event only through an
        /// INotifyPropertyChanged reference, and their handlers are kept in the private delegate
        /// field.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        { 
            add 
            { 
                this._PropertyChangedEventHandler += value;
            }
            remove
            {
                this._PropertyChangedEventHandler -= value;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        protected internal virtual void OnPropertyChanged()
        {
            // With no subscribers nothing is raised.
            if (this._PropertyChangedEventHandler != null)
            {
                this._PropertyChangedEventHandler(this, new PropertyChangedEventArgs("Value"));
                this._PropertyChangedEventHandler(this, new PropertyChangedEventArgs("Enabled"));
            }
        }

    }
    #endregion
}
