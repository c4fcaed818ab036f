// Stand-in for DevExpress (not served by any registry): error provider whose icons the application may swap;
// the errors show as the WinForms error provider's icon and tool tip beside the control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : Component, ISupportInitialize
    {
        readonly ErrorProvider _Provider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };

        public DXErrorProvider()
        {
        }

        public DXErrorProvider(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary> Asked for the icon of an error type; a handler may set its own. </summary>
        public static event GetErrorIconEventHandler GetErrorIcon;

        public ContainerControl ContainerControl
        {
            get { return _Provider.ContainerControl; }
            set { _Provider.ContainerControl = value; }
        }

        public void SetError(Control control, string errorText)
        {
            SetError(control, errorText, ErrorType.Default);
        }

        /// <summary> An empty or null text clears the control's error. </summary>
        public void SetError(Control control, string errorText, ErrorType errorType)
        {
            _Provider.SetError(control, errorText ?? "");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _Provider.Dispose();
            base.Dispose(disposing);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public delegate void GetErrorIconEventHandler(GetErrorIconEventArgs e);

    public class GetErrorIconEventArgs
    {
        public GetErrorIconEventArgs(ErrorType errorType, Image errorIcon)
        {
            ErrorType = errorType;
            ErrorIcon = errorIcon;
        }

        public ErrorType ErrorType { get; }
        public Image ErrorIcon { get; set; }
    }

    public enum ErrorType { None, Default, Information, Warning, Critical, User1, User2, User3, User4, User5, User6, User7, User8, User9 }
}
