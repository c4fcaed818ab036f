// Stand-in for DevExpress (not served by any registry): error provider whose icons the application may swap.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public class DXErrorProvider : Component
    {
        /// <summary> Asked for the icon of an error type; a handler may set its own. </summary>
        public static event GetErrorIconEventHandler GetErrorIcon;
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
