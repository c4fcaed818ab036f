// Stand-in for the camera dialog: a camera is a device that cannot be reached here, so every call
// reports through errorInfo that there is none and returns -1.
using System;
using System.Runtime.InteropServices;

namespace devx.vb6
{
    [ProgId("zalvoro.vb6.VB6TakePictureDialog")]
    [Guid(ClassId)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class VB6TakePictureDialog : IVB6TakePictureDialog
    {
        public const string ClassId = "f3293951-b10c-4bf2-a160-41a50cb52b86";

        public VB6TakePictureDialog() { }

        public int TakeCamPicture(string saveFileFullPath, int resolution, ref string errorInfo)
        {
            errorInfo = "No camera found.";
            return -1;
        }
    }
}
