/*
 * Declares a COM interface that saves a camera picture to a given path, returning an int and text
 * through errorInfo.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace devx.vb6
{
    [ComVisible(true)]
    [Guid("13EEE12D-6CC0-4345-9411-AA047EB01DA2")]
    public interface IVB6TakePictureDialog
    {
        [DispId(1)]
        int TakeCamPicture(string saveFileFullPath, int resolution, ref string errorInfo);
    }
}
