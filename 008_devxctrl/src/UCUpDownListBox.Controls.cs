/*
 * Declares the child controls of the composite list control: the list box holding the entries, a
 * toolbar with up, down, add and remove buttons in a standalone dock control, the images for those
 * buttons, a text editor laid over the selected row for in-place editing, a scroll helper
 * reporting vertical scrolling, and the bar manager's tooltip controller.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using cyrivo.repository;
using DevExpress.XtraEditors.DXErrorProvider;

namespace devx.ctrl
{
    partial class UCUpDownListBox
    {
        #region CYRIVOListBox _UpDownListBoxControl
        private CYRIVOListBox _UpDownListBoxControl;
        #endregion

        #region BarManager Controls
        private StandaloneBarDockControl _BarDockControl;
        private BarManager _BarManager;
        private Bar _ToolBar;

        private BarButtonItem _BarButtonUp;
        private BarButtonItem _BarButtonDown;
        private BarButtonItem _BarButtonAdd;
        /// <summary>
        /// The four edge dock controls are created with zero thickness; the toolbar is placed in
        /// the standalone dock control on the right instead.
        /// </summary>
        private BarDockControl barDockControl1;
        private BarDockControl barDockControl2;
        private BarDockControl barDockControl3;
        private BarDockControl barDockControl4;
        private BarButtonItem _BarButtonDel;
        #endregion

        #region DevExpress.Utils
        private DevExpress.Utils.ImageCollection _ImageCollection;
        #endregion       

        #region TextEdit für _UpDownListBoxControl
        private TextEdit _TextEdit;
        #endregion

        #region Scrolverhalten
        private CYRIVOListBoxScrollHelper _CYRIVOListBoxScrollHelper;
        #endregion

        #region ToolTipController
        private ToolTipController _ToolTipController;
        #endregion
    }
}
