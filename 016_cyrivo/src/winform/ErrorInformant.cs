/*
 * Ties one control's mark on a DXErrorProvider to the validation state of a data object. The
 * constructor validates once and then revalidates on every PropertyChanged event. Each check asks
 * the sender for its error list and sets a single mark whose severity follows the worst entry.
 * Disposing the control disposes this object too, which clears the mark and unhooks both event
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using cyrivo.xpo.validation;
using DevExpress.XtraEditors.DXErrorProvider;

namespace cyrivo.winform
{
    /// <summary>
    /// Lauscht, wenn sich am INotifyPropertyChanged-Object Eigenschaften ändern. Ist das der Fall,
    /// wird das INotifyPropertyChanged-Object mittels IValidationErrorInfo auf Fehler geprüft.
    /// Tauchen Fehler auf, so werden diese am DXErrorProvider für DevExpress für das entsprechende 
    /// Control angezeigt. Man kann mehrere Fehler-Providers an ein INotifyPropertyChanged-Object anhängen.
    /// Man muss sie aber einzeln als ErrorInformant zusammenstellen.
    /// </summary>
    public sealed class ErrorInformant: IDisposable
    {
        INotifyPropertyChanged _INotifyPropertyChanged;
        Control _Control;
        DXErrorProvider _DXErrorProvider;

        public ErrorInformant(INotifyPropertyChanged iNotifyPropertyChanged, Control control, DXErrorProvider dxErrorProvider)
        {
            _INotifyPropertyChanged = iNotifyPropertyChanged;
            _Control = control;
            _DXErrorProvider = dxErrorProvider;

            pSubscribePropertyEvents();
            pSubscribeControlDisposed();
        }

        private void pSubscribePropertyEvents()
        {
            _INotifyPropertyChanged.PropertyChanged += pValidatingPO;

            // Validates immediately, passing null event args, so the control shows the current
            // state before any change occurs.
            pValidatingPO(_INotifyPropertyChanged, null);
        }

        private void pSubscribeControlDisposed()
        {
            _Control.Disposed += pDelegateControlDiposed;
        }
        
        private void pDelegateControlDiposed(object sender, EventArgs e)
        {
            Dispose();
        }

        public void Dispose()
        {
            // A null _Control means the object is already disposed, so a second Dispose call does
            // nothing.
            if (_Control != null)
            {
                _Control.Disposed -= pDelegateControlDiposed;

                // Clearing must happen before _Control is set to null, because
                // pSetErrorInformation returns early once it is null.
                pSetErrorInformation(null);

                _Control = null;
                _DXErrorProvider = null;

                if (_INotifyPropertyChanged != null)
                {
                    _INotifyPropertyChanged.PropertyChanged -= pValidatingPO;
                }
                _INotifyPropertyChanged = null;
            }
        }

        private void pValidatingPO(object sender, PropertyChangedEventArgs e)
        {
            // The sender must implement IValidationErrorInfo; otherwise the cast throws.
            pSetErrorInformation(((IValidationErrorInfo)sender).GetError());
        }

        private void pSetErrorInformation(ValidationErrorInfoList valErrorInfoList = null)
        {
            if (_Control == null) return;

            if (valErrorInfoList == null)
            {
                _DXErrorProvider.SetError(_Control, null);
                return;
            }

            // Severity goes from invalid to warning to information, and the text is always the
            // whole list. For example, one warning plus two information entries give a Warning
            // mark. A list with all counts at zero clears the mark, just as null does.
            if (valErrorInfoList.CountInValid > 0)
            {
                _DXErrorProvider.SetError(_Control, valErrorInfoList.ToString(), ErrorType.Critical);
                return;
            }
            if (valErrorInfoList.CountWarning > 0)
            {
                _DXErrorProvider.SetError(_Control, valErrorInfoList.ToString(), ErrorType.Warning);
                return;
            }
            if (valErrorInfoList.CountInformation > 0)
            {
                _DXErrorProvider.SetError(_Control, valErrorInfoList.ToString(), ErrorType.Information);
                return;
            }
            _DXErrorProvider.SetError(_Control, null);
        }
    }
}
