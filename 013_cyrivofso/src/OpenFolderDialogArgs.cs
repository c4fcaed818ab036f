/*
 * Options for a folder selection dialog: owner window, a caption with German default text, and
 * initial and default folders that start empty.
 */
using System.Windows.Forms;

namespace cyrivo.fso
{
    public class OpenFolderDialogArgs
    {
        public IWin32Window WinForm;
        public string Caption = "Ordner auswählen";
        public string InitialFolder = "";
        public string DefaultFolder = "";
    }
}
