/*
 * A list box with reorderable items, shown beside a vertical toolbar with up, down, add and remove
 * buttons and an optional text editor laid over the selected row. Items come in through three
 * range properties or AddItem, and the toolbar moves, adds or deletes them, while the first
 * ProtectedItemsCount rows can't be moved, deleted, edited or selected by code. When Editable is
 * on, the editor tracks the selected row through selection, resize and scroll events, and its
 * buffered changes are written back into that item. The flags _Moving, _IsEditorTextSetting and
 * _Disposing mute the handlers during reorders, editor text updates and teardown. The
 * pSetBarButton*Behavior methods recompute each button's enabled state and hint after list,
 * selection and setting changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using drametro.helper;
using devx.ctrl;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors;

namespace drametro.ctrl
{
    public partial class GALVEFENUpDownListBox : DevExpress.XtraEditors.XtraUserControl
    {
        #region Constructor / Destructor / Dispose

        /// <summary>
        /// Wires the inner list, editor and toolbar together after InitializeComponent has created
        /// them, so every handler below can rely on those fields being set.
        /// </summary>
        public GALVEFENUpDownListBox()
        {
            InitializeComponent();
            // In the designer the method stops here, so no repository images and no runtime
            // handlers are attached there.
            if (DevExpress.Utils.Design.DesignTimeTools.IsDesignMode) { return; }

            // Toolbar icons are fetched from the shared repository's SVG table by key.
            _BarButtonDown.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["coll_down"];
            _BarButtonUp.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["coll_up"];
            _BarButtonAdd.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["coll_add"];
            _BarButtonDel.ImageOptions.SvgImage = drametro.repository.Repository.Shared.Svg["action_trash"];

            // A resize moves the item rectangles, so the editor is placed over the selected row
            // again.
            Resize += (s, e) =>
            {
                pOverlayTextEdit();
            };
            // Focus given to the control, or to the inner list, is passed on to the editor.
            // CanFocus is false while the editor is hidden or disabled, and the focus then stays
            // where it is.
            GotFocus += (s, e) =>
            {
                if (_TextEdit.CanFocus) _TextEdit.Focus();
            };
            _UpDownListBoxControl.GotFocus += (s, e) =>
            {
                if (_TextEdit.CanFocus) _TextEdit.Focus();
            };
            // Hooks the wheel and scroll-helper handlers, which keep the editor aligned with its
            // row when the list scrolls.
            pDelegateScrolling();
            _TextEdit.Visible = false;
            _TextEdit.EditValueChanged += pTextEditValueChanged;
            pDelegateSelectionChanging();
            // Any add, remove or clear on the inner item list refreshes all four toolbar buttons.
            _UpDownListBoxControl.Items.ListChanged += pItemsListChanged;
            // Each row is as tall as the editor plus the vertical text padding. For example, a 22
            // px editor with 2 px top and 2 px bottom padding gives 26 px rows, so the overlaid
            // editor fits inside a row.
            _UpDownListBoxControl.MeasureItem += (s, e) =>
            {
                e.ItemHeight = _TextEdit.Height + TextPadding.Top + TextPadding.Bottom;
            };
            _UpDownListBoxControl.MouseUp += (object s, MouseEventArgs e) =>
            {
                // The inner list's mouse-up is raised again as this control's own MouseUp, passed
                // through a OneTickTimer rather than called in place.
                new OneTickTimer(() => OnMouseUp(e));
            };
        }

        /// <summary>
        /// Tab moves the selection to the next row and Shift+Tab to the previous one. The result is
        /// true only when SelectedIndex actually changed, so at the last row, the first row or a
        /// protected row the key is left unhandled here.
        /// </summary>
        protected override bool ProcessTabKey(bool forward)
        {
            int selIndex = _UpDownListBoxControl.SelectedIndex;
            if (forward) SelectNext();
            else SelectPrevious();
            return (selIndex != _UpDownListBoxControl.SelectedIndex);
        }
        /// <summary>
        /// _Disposing mutes the handlers once teardown has begun. _Moving is true while
        /// pUpDownHandler reorders items, so the temporary selections it makes raise no
        /// SelectedIndexChanging and skip pSelectedIndexChanged.
        /// </summary>
        bool _Disposing = false, _Moving = false;

        /// <summary>
        /// Set while pSetEditorText copies an item's text into the editor, so pTextEditValueChanged
        /// doesn't write that same text back and raise ItemChanged.
        /// </summary>
        bool _IsEditorTextSetting = false;

        /// <summary>
        /// Raised after an up or down move. For add and remove it is raised before the action, and
        /// the handler can set Cancel or, for add, supply NewItem.
        /// </summary>
        public event UpDownListBoxButtonAction ButtonAction;
        public event UpDownListBoxItemChanged ItemChanged;
        /// <summary>
        /// Raised from the inner list's SelectionChanging before the selection moves. A handler
        /// that sets Cancel keeps the old selection.
        /// </summary>
        public event UpDownListBoxItemSelectionChanged SelectedIndexChanging;
        public event UpDownListBoxItemSelectionChanged ItemSelection;

        /// <summary>
        /// Shared teardown, called from Dispose after the owner draw has been released.
        /// </summary>
        private void pDispose(bool disposing)
        {
            _Disposing = true;
            if (_UpDownListBoxOwnerDraw != null) _UpDownListBoxOwnerDraw.Dispose();
            _TextEdit.EditValueChanged -= pTextEditValueChanged;
            _UpDownListBoxControl.Items.ListChanged -= pItemsListChanged;
            // Handlers are detached before clearing, so the clear triggers no button refresh
            // during disposal. From the finalizer (disposing false) the list is left alone.
            if (disposing) _UpDownListBoxControl.Items.Clear();
            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Sets or retrieves the items the control displays.
        /// </summary>
        /// <example>
        /// <code>
        /// string[] aStrings = {"My string 1", "My string 2", "My string 3"};
        /// myUpDownListBox.ItemsRange = aStrings;
        /// string[] theItems = myUpDownListBox.ItemsRange;
        /// </code>
        /// </example>
        public string[] ItemsRange
        {
            // Returns the ToString text of each item in list order. An empty list gives an empty
            // array.
            get
            {
                string[] items = new string[_UpDownListBoxControl.Items.Count];
                for (int i = 0; i < _UpDownListBoxControl.Items.Count; i++)
                    items[i] = _UpDownListBoxControl.Items[i].ToString();
                return items;
            }
            set
            {
                // The list is cleared first, so a null array, or one holding any null entry,
                // leaves the control empty.
                _UpDownListBoxControl.Items.Clear();
                if (value != null && pNoItemIsNull(value))
                {
                    _UpDownListBoxControl.Items.AddRange(value);
                    // Refreshes the buttons once the whole range is in.
                    pItemsListChanged(null, null);
                }
            }
        }
        /// <summary>
        /// Sets or retrieves the items the control displays.
        /// </summary>
        /// <example>
        /// <code>
        /// Repository.Tresor[] items = new Repository.Tresor[]{new Repository.Tresor(123, "nix Test"), new Repository.Tresor(124, "nix Test"), new Repository.Tresor(125, "nix Test")};
        /// ATSUDLT77.ItemsObjectRange = items;
        /// IUpDownListBoxItem[] GetItems = ATSUDLT77.ItemsObjectRange;
        /// </code>
        /// </example>
        [DefaultValue(null)]
        public IUpDownListBoxItem[] ItemsObjectRange
        {
            get
            {
                IUpDownListBoxItem[] items = new IUpDownListBoxItem[_UpDownListBoxControl.Items.Count];
                for (int i = 0; i < _UpDownListBoxControl.Items.Count; i++)
                    items[i] = _UpDownListBoxControl.Items[i] as IUpDownListBoxItem;
                return items;
            }
            set
            {
                _UpDownListBoxControl.Items.Clear();
                if (value != null && pNoItemIsNull(value))
                {
                    _UpDownListBoxControl.Items.AddRange(value);
                    pItemsListChanged(null, null);
                }
            }
        }

        /// <summary>
        /// Sets or retrieves the items the control displays.
        /// </summary>
        [DefaultValue(null)]
        public ICollection ItemsCollectionRange
        {
            get
            {
                // Returns a new ArrayList copied from the items, so changing the result doesn't
                // change the control.
                return new ArrayList(_UpDownListBoxControl.Items);
            }
            set
            {
                _UpDownListBoxControl.Items.Clear();
                if (value != null && pNoItemIsNull(value))
                {
                    object[] i = new object[value.Count];
                    value.CopyTo(i, 0);
                    _UpDownListBoxControl.Items.AddRange(i);
                }
                // Each assignment switches Editable off and then refreshes the buttons, even when
                // the list was only cleared.
                Editable = false;
                pItemsListChanged(null, null);
            }
        }

        /// <summary>
        /// Returns true for an empty sequence and false as soon as one null element is found.
        /// </summary>
        private Boolean pNoItemIsNull(System.Collections.IEnumerable list)
        {
            foreach (Object o in list)
                if (o == null) return false;
            return true;
        }

        /// <summary>
        /// The number of items in the ListBox.
        /// </summary>
        [Browsable(false)]
        public int Count
        {
            get { return _UpDownListBoxControl.Items.Count; }
        }

        /// <summary>
        /// Maximal count of items in UpDownListBox.
        /// This Limit will only observed on the method 'AddItem' and will not affect the this.Add method (standard ListBox method).
        /// Set MaxItemCount = 0 to void this restriction.
        /// </summary>
        public int MaxItemsCount
        {
            // A value of 0 or below means no limit, because both AddItem and the add-button check
            // apply the limit only when it is greater than 0. Setting it refreshes the add button.
            get { return _MaxItemsCount; }
            set
            {
                _MaxItemsCount = value;
                pSetBarButtonAddBehavior();
            }
        }
        private int _MaxItemsCount;

        /// <summary>
        /// Gets the index specifying the currently selected item.
        /// </summary>
        [Browsable(false)]
        public int SelectedIndex
        {
            get { return _UpDownListBoxControl.SelectedIndex; }
        }

        /// <summary>
        /// Returns the text represented by the value of the currently selected item.
        /// </summary>
        [Browsable(false)]
        public string SelectedValue { get { return drametro.helper.String.IfNull(_UpDownListBoxControl.SelectedValue, false); } }

        /// <summary>
        /// Gets the currently selected item.
        /// </summary>
        [Browsable(false)]
        public IUpDownListBoxItem SelectedItem
        {
            get { return _UpDownListBoxControl.SelectedItem as IUpDownListBoxItem; }
        }

        /// <summary>
        /// Maximum length of the text that can be entered in the control.
        /// SET 0 will not limit the text length
        /// </summary>
        public Int32 MaxTextLength
        {
            get
            {
                // The designer starts this at 20, and 0 removes the limit.
                return (_TextEdit == null) ? 0 : _TextEdit.Properties.MaxLength;
            }
            set
            {
                if (_TextEdit == null) return;
                _TextEdit.Properties.MaxLength = value;
            }
        }

        /// <summary>
        /// Padding im Edit.
        /// </summary>
        public Padding TextPadding { get; set; }

        /// <summary>
        /// Gets or sets whether the 'Add' button is enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableButtonAdd
        {
            get { return _EnableButtonAdd; }
            set
            {
                _EnableButtonAdd = value;
                pSetBarButtonAddBehavior();
            }
        }
        private Boolean _EnableButtonAdd = true;

        /// <summary>
        /// Get or set whether the 'Remove' button is enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableButtonRemove
        {
            get { return _EnableButtonRemove; }
            set
            {
                _EnableButtonRemove = value;
                pSetBarButtonDelBehavior();
            }
        }
        private Boolean _EnableButtonRemove = true;

        /// <summary>
        /// Get or set whether the 'Up' and 'Down' buttons are enabled.
        /// </summary>
        [DefaultValue(true)]
        public bool EnableButtonUpDown
        {
            get { return _EnableButtonUpDown; }
            set
            {
                _EnableButtonUpDown = value;
                pSetBarButtonUpBehavior();
                pSetBarButtonDownBehavior();
            }
        }
        private Boolean _EnableButtonUpDown = true;

        /// <summary>
        /// Get or set whether a Button should be displayed.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowButtonAdd
        {
            // Hidden means BarItemVisibility.Never. Any other visibility counts as shown.
            get { return (_BarButtonAdd.Visibility != DevExpress.XtraBars.BarItemVisibility.Never); }
            set { _BarButtonAdd.Visibility = (value) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never; }
        }

        /// <summary>
        /// Get or set whether a Button should be displayed.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowButtonRemove
        {
            get { return (_BarButtonDel.Visibility != DevExpress.XtraBars.BarItemVisibility.Never); }
            set { _BarButtonDel.Visibility = (value) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never; }
        }

        /// <summary>
        /// Get or set whether a Button should be displayed.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowButtonUpDown
        {
            // Reports the up button only. The setter below always gives up and down the same
            // visibility.
            get { return (_BarButtonUp.Visibility != DevExpress.XtraBars.BarItemVisibility.Never); }
            set { _BarButtonUp.Visibility = _BarButtonDown.Visibility = (value) ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never; }
        }

        /// <summary>
        /// Sets or retrieves SuperTip for ButtonAdd.
        /// </summary>
        public DevExpress.Utils.SuperToolTip SuperTipButtonAdd
        {
            get { return _BarButtonAdd.SuperTip; }
            // A null value is ignored, so the tooltip can't be cleared through this property.
            set { if (value != null) _BarButtonAdd.SuperTip = value; }
        }

        /// <summary>
        /// Sets or retrieves SuperTip for ButtonDel.
        /// </summary>
        public DevExpress.Utils.SuperToolTip SuperTipButtonRemove
        {
            get { return _BarButtonDel.SuperTip; }
            set { if (value != null) _BarButtonDel.SuperTip = value; }
        }

        /// <summary>
        /// Gets or sets the method in which items are selected in the ListBox.
        /// </summary>
        [DefaultValue(SelectionMode.One)]
        public System.Windows.Forms.SelectionMode SelectionMode
        {
            get { return _UpDownListBoxControl.SelectionMode; }
            set { _UpDownListBoxControl.SelectionMode = value; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Refresh the Display and the Editor position (Overlay)
        /// </summary>
        public void RefreshDisplay()
        {
            // BeginUpdate pairs with the EndUpdate in finally, so the early return on an empty
            // selection still ends the update. In that case only the editor's visibility is
            // refreshed, and the buttons keep their previous state.
            try
            {
                _UpDownListBoxControl.BeginUpdate();
                pSetEditorVisible();
                if (_UpDownListBoxControl.SelectedIndices.Count == 0) return;
                pOverlayTextEdit();
                pSetEditorText(_UpDownListBoxControl.SelectedIndices[0]);
                pSetBarButtonUpBehavior();
                pSetBarButtonDownBehavior();
                pSetBarButtonAddBehavior();
                pSetBarButtonDelBehavior();
            }
            finally { _UpDownListBoxControl.EndUpdate(); }
        }


        /// <summary>
        /// Gets or sets the border style for the control.
        /// </summary>
        public new BorderStyle BorderStyle
        {
            // Hides the base property so that a new style is applied both to this control and to
            // the inner list.
            get { return base.BorderStyle; }
            set
            {
                base.BorderStyle = value;
                _UpDownListBoxControl.BorderStyle = value;
            }
        }

        /// <summary>
        /// Gets the appearance used to paint the ListBox background.
        /// </summary>
        [Category("Appearance")]
        public DevExpress.Utils.AppearanceObject AppearanceListBox
        {
            get { return _UpDownListBoxControl.Appearance; }
        }

        #endregion

        #region AlleMöglichenEvents

        #region Up-/ Down-Functions

        /// <summary>
        /// Moves each selected item one step using getNextIndex, in the order of the given indexes.
        /// Items are captured as objects first, because every move shifts indexes, and each item's
        /// current position is looked up again with IndexOf.
        /// </summary>
        private void pUpDownHandler(IEnumerable<int> indexes, Func<int, int> getNextIndex)
        {
            List<Object> selItems = new List<Object>();
            try
            {
                _Moving = true;
                foreach (int selIndex in indexes) selItems.Add(_UpDownListBoxControl.Items[selIndex]);
                List<Object> workedItems = new List<Object>();
                foreach (Object selItem in selItems)
                {
                    workedItems.Add(selItem);
                    int selIndex = _UpDownListBoxControl.Items.IndexOf(selItem);
                    // The target is bounded to the range 0 to Count-1 through pCaptureIndex.
                    int nextIndex = pCaptureIndex(getNextIndex(selIndex), 0, (_UpDownListBoxControl.Items.Count - 1));
                    // An item stays put when the item at its target has already been handled in
                    // this pass. Example, moving up with rows 0 and 1 selected: row 0 targets 0,
                    // which is itself and already in workedItems, so it is skipped; row 1 then
                    // targets 0, also handled, so it is skipped too. The selected block stays
                    // whole and in order.
                    if (workedItems.Contains(_UpDownListBoxControl.Items[nextIndex])) continue;
                    _UpDownListBoxControl.Items.RemoveAt(selIndex);
                    _UpDownListBoxControl.Items.Insert(nextIndex, selItem);
                    _UpDownListBoxControl.SelectedIndex = nextIndex;
                }
                // The selections made during the moves are cleared, and after _Moving is reset
                // every moved item is selected again at its new position.
                _UpDownListBoxControl.UnSelectAll();
            }
            finally { _Moving = false; }
            foreach (Object selectedItem in selItems)
                _UpDownListBoxControl.SetSelected(_UpDownListBoxControl.Items.IndexOf(selectedItem), true);
            pSetBarButtonUpBehavior();
            pSetBarButtonDownBehavior();
            if (_UpDownListBoxControl.SelectedIndices.Count == 0) return;
            int selIndex2 = _UpDownListBoxControl.SelectedIndices[0];
            // The editor follows the first selected row. Its text isn't reloaded because the item
            // itself didn't change.
            pOverlayTextEdit(selIndex2);
            pSetEditorVisible();
        }

        private int pCaptureIndex(int index, int minValue, int maxValue)
        {
            Numeric.Capture<int>(ref index, minValue, maxValue);
            return index;
        }

        /// <summary>
        /// BarButtonUpItemClick
        /// </summary>
        private void pBarButtonUpItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Only the first selected row is checked against the protected prefix. Up walks the
            // selection in ascending order, so the top item moves first and makes room for the
            // ones below it.
            if (!pMoveableItem(targetIndex => targetIndex - 1)) return;
            pUpDownHandler(_UpDownListBoxControl.SelectedIndices.OrderBy(i => i), index => index - 1);
            if (ButtonAction != null) ButtonAction(sender, new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Up));
        }

        /// <summary>
        /// BarButtonDownItemClick
        /// </summary>
        private void pBarButtonDownItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            if (!pMoveableItem(targetIndex => targetIndex + 1)) return;
            // Down walks the selection in descending order so that the lowest item moves first.
            // ButtonAction is raised only after a move, and its Cancel has no effect here.
            pUpDownHandler(_UpDownListBoxControl.SelectedIndices.OrderByDescending(i => i), index => index + 1);
            if (ButtonAction != null) ButtonAction(sender, new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Down));
        }

        /// <summary>
        /// Check if selIndex is greater than ProtectedItemsCount
        /// </summary>
        private bool pMoveableItem(Func<int, int> getTargetIndex)
        {
            // Uses the first selected index. Example with ProtectedItemsCount 2 and row 2
            // selected: up targets row 1, which is protected, so the move is refused, while down
            // targets row 3 and is allowed.
            if (_UpDownListBoxControl.SelectedIndices.Count == 0) return false;
            int selIndex = _UpDownListBoxControl.SelectedIndices[0];
            if (pProtectedIndex(selIndex)) return false;
            if (pProtectedIndex(getTargetIndex(selIndex))) return false;
            return true;
        }

        #endregion

        #region AddMethod

        /// <summary>
        /// BarButtonAddItemClick
        /// </summary>
        private void pBarButtonAddItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Nothing is added unless a ButtonAction handler sets NewItem and leaves Cancel false,
            // so without any handler the button does nothing.
            UpDownListBoxButtonEventArgs args = new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Add);
            if (ButtonAction != null) ButtonAction(sender, args);
            if (args.Cancel) return;
            if (args.NewItem == null) return;
            AddItem(args.NewItem);
        }


        /// <summary>
        /// Adds the string <code>item</code> to the end of the Items collection.
        /// </summary>
        public void AddItem(string item)
        {
            // When a limit is set and already reached, the call silently does nothing. Example:
            // with MaxItemsCount 3 and 3 items, the fourth add is ignored.
            if ((MaxItemsCount > 0) && !(Count < MaxItemsCount)) return;
            // Items.Add returns the new row's index, which is then selected.
            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add(item);
            // For the first item in an empty list, pSelectedIndexChanged is also called directly,
            // so the buttons, the editor and ItemSelection are updated for it.
            if (_UpDownListBoxControl.Items.Count == 1)
                pSelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Adds the UpDownListBoxItem <code>item</code> to the end of the Items collection.
        /// </summary>
        public void AddItem(IUpDownListBoxItem item)
        {
            if (MaxItemsCount > 0)
            {
                int count = this.Count;
                if (!(count < MaxItemsCount)) return;
            }
            // Same rule as the string overload, with the count read once before the compare.
            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add(item);
            if (_UpDownListBoxControl.Items.Count == 1)
                pSelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Adds the object <code>item</code> to the end of the Items collection.
        /// </summary>
        public void AddItem(object item)
        {
            if ((MaxItemsCount > 0) && !(Count < MaxItemsCount)) return;
            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add(item);
            if (_UpDownListBoxControl.Items.Count == 1)
                pSelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Removes the item from Items collection.
        /// </summary>
        public void RemoveItem(IUpDownListBoxItem item)
        {
            // Removes the item directly, with no protection check and no ButtonAction.
            _UpDownListBoxControl.Items.Remove(item);
        }

        #endregion

        #region RemoveMethods

        /// <summary>
        /// BarButtonDelItemClick
        /// </summary>
        private void pBarButtonDelItemClick(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // A handler can cancel by setting Cancel. The selected items are copied into an array
            // first, because each removal changes SelectedItems.
            UpDownListBoxButtonEventArgs args = new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Remove);
            if (ButtonAction != null) ButtonAction(sender, args);
            if (args.Cancel) return;
            Object[] selItems = new Object[_UpDownListBoxControl.SelectedItems.Count];
            for (int i = 0; i < _UpDownListBoxControl.SelectedItems.Count; i++)
                selItems[i] = _UpDownListBoxControl.SelectedItems[i];
            // Removal isn't checked against the protected prefix here. The delete button is kept
            // disabled while the first selected row is protected.
            foreach (Object item in selItems) _UpDownListBoxControl.Items.Remove(item);
        }

        /// <summary>
        /// The first N rows are fixed: they can't be moved, deleted, edited or selected through
        /// SelectRow. Setting this refreshes only the add button.
        /// </summary>
        [DefaultValue(0)]
        public int ProtectedItemsCount
        {
            get { return _ProtectedItemsCount; }
            set
            {
                _ProtectedItemsCount = value;
                pSetBarButtonAddBehavior();
            }
        }
        private int _ProtectedItemsCount;

        /// <summary>
        /// returns true when selIndex is smaller, then the ProtectedItemsCount.
        /// </summary>
        private bool pProtectedIndex(int selIndex)
        {
            // With a count of 2, indexes 0 and 1 are protected and index 2 is not. A count of 0 or
            // below protects nothing.
            if (_ProtectedItemsCount < 1) return false;
            return (selIndex <= (_ProtectedItemsCount - 1));
        }

        #endregion

        #region Edit-Mode: Text der Selektierten Items editieren

        /// <summary>
        /// Text im Items-Editor zulassen
        /// </summary>
        [DefaultValue(false)]
        public Boolean Editable
        {
            // Turning editing on forces single selection, because the editor shows one item's
            // text. The editor's visibility is updated at the next selection change or
            // RefreshDisplay.
            get { return this._Editable; }
            set
            {
                _Editable = value;
                if (value) SelectionMode = SelectionMode.One;
            }
        }
        private bool _Editable;

        /// <summary>
        /// Schreibt den Text des Types UpDownListBoxItem in den EditTextBox
        /// </summary>
        private void pSetEditorText(int selIndex)
        {
            // Negative and protected indexes leave the editor text as it is. The flag is cleared
            // in finally, so an exception can't leave write-back switched off.
            if (selIndex < 0) return;
            if (pProtectedIndex(selIndex)) return;
            try
            {
                _IsEditorTextSetting = true;
                _TextEdit.EditValue = _UpDownListBoxControl.Items[selIndex].ToString();
            }
            finally { _IsEditorTextSetting = false; }
        }

        /// <summary>
        /// Texteditor ValueChanged
        /// </summary>
        private void pTextEditValueChanged(object sender, EventArgs e)
        {
            // The editor fires in buffered mode, as set in the designer. Its value is trimmed, and
            // for a selected row that is no IUpDownListBoxItem the text replaces the row's value
            // through SetItemValue; otherwise it goes to the item's EditValue.
            if (_Disposing || _IsEditorTextSetting) return;
            string newText = drametro.helper.String.IfNull(_TextEdit.EditValue, false).Trim();
            if (_UpDownListBoxControl.SelectedItem as IUpDownListBoxItem == null)
                _UpDownListBoxControl.SetItemValue(newText, _UpDownListBoxControl.SelectedIndex);
            else (_UpDownListBoxControl.SelectedItem as IUpDownListBoxItem).EditValue = newText;
            // Empty text is still written to the item. Only the editor's tooltip shows the
            // warning.
            _TextEdit.ToolTip = (newText == "") ? "Leere Einträge nicht erlaubt!" : "";
            // ItemChanged carries the selected index and the trimmed text.
            if (ItemChanged != null) ItemChanged(sender, new UpDownListBoxItemEventArgs(_UpDownListBoxControl.SelectedIndex, newText));
        }
        #endregion

        #region Eventdelegations

        /// <summary>
        /// Behandelt SelectedIndexChanging
        /// </summary>
        private void pDelegateSelectionChanging()
        {
            // Forwards the inner list's SelectionChanging only when there are subscribers and the
            // control is neither disposing nor moving items. The args carry the index from the
            // list's event args and the current SelectedValue, and the handler's Cancel is copied
            // back so it can block the change.
            _UpDownListBoxControl.SelectionChanging += (object sender, GALVEFENListBoxSelectionChangingEventArgs e) =>
            {
                if (!_Disposing && SelectedIndexChanging != null)
                {
                    if (_Moving) return;
                    UpDownListBoxItemEventArgs args = new UpDownListBoxItemEventArgs(e.CurrentIndex, _UpDownListBoxControl.SelectedValue);
                    SelectedIndexChanging(this, args);
                    e.Cancel = args.Cancel;
                }
            };
        }

        /// <summary>
        /// SelectedIndexChanged
        /// </summary>
        private void pSelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs in a fixed order: buttons first, then ItemSelection, then the editor's
            // position, text and visibility. Focus is moved last.
            if (_Disposing || _Moving) return;
            pSetBarButtonDelBehavior();
            pSetBarButtonUpBehavior();
            pSetBarButtonDownBehavior();
            int selIndex = _UpDownListBoxControl.SelectedIndex;
            if (ItemSelection != null) ItemSelection(sender, new UpDownListBoxItemEventArgs(selIndex, _UpDownListBoxControl.SelectedValue));
            pOverlayTextEdit();
            pSetEditorText(selIndex);
            pSetEditorVisible();
            // Focus and full text selection are deferred through OneTickTimer and applied only if
            // the editor can take focus at that moment, which it can't while hidden.
            new OneTickTimer(() =>
            {
                if (_TextEdit.CanFocus)
                {
                    _TextEdit.Focus();
                    _TextEdit.SelectAll();
                }
            });
        }
        /// <summary>
        /// Blendet den Editor ein, wenn das selektierte Item editierbar ist.
        /// </summary>
        private void pSetEditorVisible()
        {
            _TextEdit.Visible = pGetEditorVisible();
        }

        /// <summary>
        /// Überprüft ob selektiertes item editierbar ist.
        /// </summary>
        private Boolean pGetEditorVisible()
        {
            // The editor is shown only when Editable is on, a row is selected and the first
            // selected row isn't protected.
            return (_Editable && _UpDownListBoxControl.SelectedIndices.Count > 0 && !pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0]));
        }

        /// <summary>
        /// Gibt bei sichtbarem Item true zurück
        /// </summary>
        private bool pIsItemVisible(int itemIndex)
        {
            // Looks for the index among the rows the list's view info reports as visible. A
            // scrolled-out row returns false.
            BaseListBoxViewInfo listBoxViewInfo = _UpDownListBoxControl.GetViewInfo() as BaseListBoxViewInfo;
            ICollection visibleItems = listBoxViewInfo.VisibleItems;
            foreach (BaseListBoxViewInfo.ItemInfo item in visibleItems) if (item.Index == itemIndex) return true;
            return false;
        }

        /// <summary>
        /// Positioniert den Editor über dem Item mit dem Index selIndex
        /// </summary>
        private void pOverlayTextEdit(int selIndex)
        {
            // Places the editor inside the row, right of any owner-drawn image.
            if (_Disposing) return;
            if (selIndex < 0) return;
            Rectangle itemRect = _UpDownListBoxControl.GetItemRectangle(selIndex);
            //Bei Selektierten Item, für es nichts ablegt wird ein Empty Rect zurückgegeben.
            //Der Editor sollte dann aussertalb des Control stehen.
            if (!itemRect.IsEmpty && pIsItemVisible(selIndex))
            {
                // Left edge = 2 + image width + left padding. With a 16 px image and 4 px padding
                // that is 22, and the editor then spans the row width minus 22.
                int left = 2 + ImageRectangle.Width + TextPadding.Left;
                // The editor is centred vertically in a taller row. Example: a 30 px row and a 22
                // px editor give top = row Y + 4. A shorter row puts the editor at the row's top.
                int top = (itemRect.Height > _TextEdit.Height) ? itemRect.Location.Y + (itemRect.Height - _TextEdit.Height) / 2 : itemRect.Location.Y;
                _TextEdit.Location = new System.Drawing.Point(left, top);
                _TextEdit.Size = new Size(itemRect.Width - left, _TextEdit.Height);
            }
            else
                _TextEdit.Location = new Point(0, -50);
        }

        /// <summary>
        /// Positioniert den Editor über dem selektierten Item
        /// </summary>
        private void pOverlayTextEdit()
        {
            // -1 (no selection) makes the overload return without moving the editor.
            pOverlayTextEdit(_UpDownListBoxControl.SelectedIndex);
        }

        /// <summary>
        /// Verdrahtet Mousewheelevents mit scrollen der Items und den Editor mit replatzieren.
        /// </summary>
        private void pDelegateScrolling()
        {
            // Scrolling through the helper puts the editor back over its row, or parks it outside
            // the list, and refreshes its visibility.
            _CYRIVOListBoxScrollHelper.VScroll += (object sender, ScrollEventArgs e) =>
            {
                pOverlayTextEdit();
                pSetEditorVisible();
            };
            _TextEdit.MouseWheel += (object sender, MouseEventArgs e) =>
            {
                // Wheel events count only while the cursor is inside this control's screen bounds.
                if (!RectangleToScreen(ClientRectangle).Contains(Cursor.Position)) return;
                // A negative Delta, a turn toward the user, scrolls down one row through TopIndex.
                // Any other delta scrolls up one row.
                if (e.Delta < 0) _UpDownListBoxControl.TopIndex += 1;
                else _UpDownListBoxControl.TopIndex -= 1;
                pOverlayTextEdit();
                pSetEditorVisible();
            };
            _UpDownListBoxControl.MouseWheel += (object sender, MouseEventArgs e) =>
            {
                if (!RectangleToScreen(ClientRectangle).Contains(Cursor.Position)) return;
                // While the editor is visible, a wheel turn over the list only moves focus to the
                // editor. The editor's own wheel handler above then does the scrolling and
                // repositioning.
                if (_TextEdit.Visible)
                {
                    _TextEdit.Focus();
                }
                else
                {
                    // The editor is hidden in this branch, so only its visibility is refreshed.
                    if (e.Delta < 0) _UpDownListBoxControl.TopIndex += 1;
                    else _UpDownListBoxControl.TopIndex -= 1;
                    pSetEditorVisible();
                }
            };
        }


        /// <summary>
        /// Behandelt Listenänderung
        /// </summary>
        private void pItemsListChanged(object sender, ListChangedEventArgs e)
        {
            // Also called with null arguments from the range setters. It recomputes all four
            // buttons from the current items and selection.
            if (_Disposing) return;
            pSetBarButtonAddBehavior();
            pSetBarButtonDelBehavior();
            pSetBarButtonUpBehavior();
            pSetBarButtonDownBehavior();
        }

        #endregion

        #region BarButtonBehavior

        /// <summary>
        /// Regelt den Zustand (Enabled, Disabled) des Entf-Button im ContextMenu
        /// </summary>
        private void pSetBarButtonDelBehavior()
        {
            // In design mode the button keeps its designer state.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            if (!EnableButtonRemove)
            {
                _BarButtonDel.Enabled = false;
                _BarButtonDel.Hint = "";
            }
            else
            {
                _BarButtonDel.Enabled = (_UpDownListBoxControl.SelectedIndices.Count > 0);
                if (_UpDownListBoxControl.SelectedIndices.Count > 0)
                {
                    // Only the first selected row is checked. If it is protected, delete stays off
                    // with an explanatory hint, even when other selected rows aren't protected.
                    if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0]))
                    {
                        _BarButtonDel.Enabled = false;
                        _BarButtonDel.Hint = "Nicht möglich: Dieser Eintrag darf nicht gelöscht werden";
                        return;
                    }
                    _BarButtonDel.Enabled = true;
                }
                else _BarButtonDel.Enabled = false;
                _BarButtonDel.Hint = _BarButtonDel.Enabled ? "Markierte Einträge löschen" : "Nicht möglich: Kein Eintrag ausgewählt";
            }
        }

        /// <summary>
        /// Regelt den Zustand (Enabled, Disabled) des HinauT-Button im ContextMenu
        /// </summary>
        private void pSetBarButtonUpBehavior()
        {
            // Up is disabled when the first selected row is protected, is row 0, or sits directly
            // below a protected row. Example: with ProtectedItemsCount 2 and row 2 selected, row 1
            // is protected, so up is off.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            if (!EnableButtonUpDown)
            {
                _BarButtonUp.Enabled = false;
            }
            else if (_UpDownListBoxControl.SelectedIndices.Count > 0)
            {
                if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0]))
                {
                    _BarButtonUp.Enabled = false;
                }
                else if (_UpDownListBoxControl.SelectedIndices[0] == 0)
                {
                    _BarButtonUp.Enabled = false;
                }
                else if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0] - 1))
                {
                    _BarButtonUp.Enabled = false;
                }
                else _BarButtonUp.Enabled = true;
            }
            else _BarButtonUp.Enabled = false;
        }

        /// <summary>
        /// Regelt den Zustand (Enabled, Disabled) des HinunterAuT-Button im ContextMenu
        /// </summary>
        private void pSetBarButtonDownBehavior()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            if (!EnableButtonUpDown)
            {
                _BarButtonDown.Enabled = false;
            }
            else if (_UpDownListBoxControl.SelectedIndices.Count > 0)
            {
                // Down looks at the last selected index. Because protected rows always form a
                // prefix, the row below an unprotected row is never protected, so only the
                // last-row case needs a separate check.
                if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[_UpDownListBoxControl.SelectedIndices.Count - 1]))
                {
                    _BarButtonDown.Enabled = false;
                }
                else if (_UpDownListBoxControl.SelectedIndices[_UpDownListBoxControl.SelectedIndices.Count - 1] == (_UpDownListBoxControl.Items.Count - 1))
                {
                    _BarButtonDown.Enabled = false;
                }
                else _BarButtonDown.Enabled = true;
            }
            else _BarButtonDown.Enabled = false;
        }

        /// <summary>
        /// Regelt den Zustand (Enabled, Disabled) des Hinzuf. Button im ContextMenu
        /// </summary>
        private void pSetBarButtonAddBehavior()
        {
            // The add button ignores ProtectedItemsCount and depends only on EnableButtonAdd and
            // the item limit.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            if (!EnableButtonAdd)
            {
                _BarButtonAdd.Enabled = false;
                _BarButtonAdd.Hint = "";
            }
            else
            {
                // Example: with MaxItemsCount 5 and 5 items, add is off and its hint names the
                // limit of 5. A limit of 0 or below always leaves it on.
                _BarButtonAdd.Enabled = (MaxItemsCount > 0) ? _UpDownListBoxControl.Items.Count < MaxItemsCount : true;
                _BarButtonAdd.Hint = (_BarButtonAdd.Enabled) ? "Einen neuen Eintrag hinzufügen" : string.Format("Nicht möglich: Es sind maximal {0} Einträge erlaubt.", MaxItemsCount);
            }
        }

        #endregion

        /// <summary>
        /// The index is bounded to the item range, an empty list is ignored, and a protected target
        /// leaves the selection unchanged. The row is scrolled into view before it is selected.
        /// </summary>
        public void SelectRow(int index)
        {
            Numeric.Capture<int>(ref index, 0, _UpDownListBoxControl.ItemCount - 1);
            if (index >= 0 && _UpDownListBoxControl.ItemCount != 0)
            {
                if (pProtectedIndex(index)) return;
                if (!pIsItemVisible(index)) _UpDownListBoxControl.MakeItemVisible(index);
                _UpDownListBoxControl.SelectedIndex = index;
            }
        }

        public void SelectFirst()
        {
            // Does nothing when row 0 is protected.
            SelectRow(0);
        }

        public void SelectNext()
        {
            // With no selection (-1) this selects row 0. At the last row the index stays where it
            // is, so the selection doesn't change.
            SelectRow(_UpDownListBoxControl.SelectedIndex + 1);
        }

        public void SelectPrevious()
        {
            // Example: with ProtectedItemsCount 2 and row 2 selected, row 1 is protected, so
            // nothing changes and ProcessTabKey returns false.
            SelectRow(_UpDownListBoxControl.SelectedIndex - 1);
        }

        public void SelectLast()
        {
            SelectRow(_UpDownListBoxControl.ItemCount - 1);
        }

        /// <summary>
        /// Any previous owner draw is disposed before it is replaced. The new one is given the
        /// inner list, and its text padding becomes this control's TextPadding, which drives the
        /// row height and the editor's left edge.
        /// </summary>
        public void SetUpDownListBoxOwnerDraw(UpDownListBoxOwnerDrawBase drawBox)
        {
            if (_UpDownListBoxOwnerDraw != null) _UpDownListBoxOwnerDraw.Dispose();
            _UpDownListBoxOwnerDraw = drawBox;
            _UpDownListBoxOwnerDraw.UpDownListBoxControl = _UpDownListBoxControl;
            TextPadding = _UpDownListBoxOwnerDraw.TextPadding;
        }

        /// <summary>
        /// Without an owner draw this is an empty rectangle, so the editor starts 2 px plus the
        /// padding from the left.
        /// </summary>
        protected Rectangle ImageRectangle
        {
            get
            {
                if (_UpDownListBoxOwnerDraw == null) return new Rectangle();
                return _UpDownListBoxOwnerDraw.ImageRectangle;
            }
        }
        #endregion
        /// <summary>
        /// The owner draw is disposed and set to null here, so pDispose finds nothing left to
        /// release.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (_UpDownListBoxOwnerDraw != null)
                {
                    _UpDownListBoxOwnerDraw.Dispose();
                    _UpDownListBoxOwnerDraw = null;
                }
            }
            pDispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            this._UpDownListBoxControl = new drametro.ctrl.GALVEFENListBox();
            this._BarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this._BarManager = new DevExpress.XtraBars.BarManager(this.components);
            this._ToolBar = new DevExpress.XtraBars.Bar();
            this._BarButtonUp = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonDown = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonDel = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this._ToolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this._TextEdit = new DevExpress.XtraEditors.TextEdit();
            this._CYRIVOListBoxScrollHelper = new drametro.ctrl.GALVEFENListBoxScrollHelper();
            ((System.ComponentModel.ISupportInitialize)(this._UpDownListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._TextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _UpDownListBoxControl
            // 
            this._UpDownListBoxControl.Appearance.BackColor = System.Drawing.Color.White;
            this._UpDownListBoxControl.Appearance.Options.UseBackColor = true;
            this._UpDownListBoxControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UpDownListBoxControl.Items.AddRange(new object[] {
            "1. Eintrag"});
            this._UpDownListBoxControl.Location = new System.Drawing.Point(0, 0);
            this._UpDownListBoxControl.Name = "_UpDownListBoxControl";
            this._UpDownListBoxControl.ShowFocusRect = false;
            this._UpDownListBoxControl.ShowToolTips = false;
            this._UpDownListBoxControl.Size = new System.Drawing.Size(237, 323);
            this._UpDownListBoxControl.TabIndex = 0;
            this._UpDownListBoxControl.TabStop = false;
            this._UpDownListBoxControl.SelectedIndexChanged += new System.EventHandler(this.pSelectedIndexChanged);
            this._BarDockControl.CausesValidation = false;
            this._BarDockControl.Dock = System.Windows.Forms.DockStyle.Right;
            this._BarDockControl.IsVertical = true;
            this._BarDockControl.Location = new System.Drawing.Point(237, 0);
            this._BarDockControl.Manager = this._BarManager;
            this._BarDockControl.Margin = new System.Windows.Forms.Padding(4);
            this._BarDockControl.Name = "_BarDockControl";
            this._BarDockControl.Size = new System.Drawing.Size(35, 323);
            this._BarDockControl.Text = "_BarDockControl";
            // 
            // _BarManager
            // 
            this._BarManager.AllowCustomization = false;
            this._BarManager.AllowMoveBarOnToolbar = false;
            this._BarManager.AllowQuickCustomization = false;
            this._BarManager.AllowShowToolbarsPopup = false;
            this._BarManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this._ToolBar});
            this._BarManager.DockControls.Add(this.barDockControl1);
            this._BarManager.DockControls.Add(this.barDockControl2);
            this._BarManager.DockControls.Add(this.barDockControl3);
            this._BarManager.DockControls.Add(this.barDockControl4);
            this._BarManager.DockControls.Add(this._BarDockControl);
            this._BarManager.Form = this;
            this._BarManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this._BarButtonUp,
            this._BarButtonDown,
            this._BarButtonAdd,
            this._BarButtonDel});
            this._BarManager.MaxItemId = 26;
            this._BarManager.ToolTipController = this._ToolTipController;
            // 
            // _ToolBar
            // 
            this._ToolBar.BarItemVertIndent = 5;
            this._ToolBar.BarName = "Tools";
            this._ToolBar.DockCol = 0;
            this._ToolBar.DockRow = 0;
            this._ToolBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this._ToolBar.FloatLocation = new System.Drawing.Point(96, 205);
            this._ToolBar.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonUp),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonDown),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonDel),
            new DevExpress.XtraBars.LinkPersistInfo(this._BarButtonAdd)});
            this._ToolBar.OptionsBar.AllowQuickCustomization = false;
            this._ToolBar.OptionsBar.DisableCustomization = true;
            this._ToolBar.OptionsBar.DrawBorder = false;
            this._ToolBar.OptionsBar.DrawDragBorder = false;
            this._ToolBar.OptionsBar.UseWholeRow = true;
            this._ToolBar.StandaloneBarDockControl = this._BarDockControl;
            this._ToolBar.Text = "Tools";
            // 
            // _BarButtonUp
            // 
            this._BarButtonUp.Caption = "Vor";
            this._BarButtonUp.Id = 4;
            this._BarButtonUp.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonUp.Name = "_BarButtonUp";
            toolTipTitleItem1.Text = "Reihenfolge verändern";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "Nach vor";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this._BarButtonUp.SuperTip = superToolTip1;
            this._BarButtonUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonUpItemClick);
            // 
            // _BarButtonDown
            // 
            this._BarButtonDown.Caption = "Zurück";
            this._BarButtonDown.Id = 5;
            this._BarButtonDown.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonDown.Name = "_BarButtonDown";
            toolTipTitleItem2.Text = "Reihenfolge verändern";
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = "Zurück";
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this._BarButtonDown.SuperTip = superToolTip2;
            this._BarButtonDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonDownItemClick);
            // 
            // _BarButtonDel
            // 
            this._BarButtonDel.Caption = "Entfernen";
            this._BarButtonDel.Enabled = false;
            this._BarButtonDel.Id = 25;
            this._BarButtonDel.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonDel.Name = "_BarButtonDel";
            this._BarButtonDel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonDelItemClick);
            // 
            // _BarButtonAdd
            // 
            this._BarButtonAdd.Caption = "Hinzufügen";
            this._BarButtonAdd.Id = 7;
            this._BarButtonAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this._BarButtonAdd.Name = "_BarButtonAdd";
            this._BarButtonAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonAddItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this._BarManager;
            this.barDockControl1.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl1.Size = new System.Drawing.Size(272, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 323);
            this.barDockControl2.Manager = this._BarManager;
            this.barDockControl2.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl2.Size = new System.Drawing.Size(272, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Manager = this._BarManager;
            this.barDockControl3.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl3.Size = new System.Drawing.Size(0, 323);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(272, 0);
            this.barDockControl4.Manager = this._BarManager;
            this.barDockControl4.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl4.Size = new System.Drawing.Size(0, 323);
            // 
            // _TextEdit
            // 
            this._TextEdit.Location = new System.Drawing.Point(79, 113);
            this._TextEdit.MenuManager = this._BarManager;
            this._TextEdit.Name = "_TextEdit";
            this._TextEdit.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this._TextEdit.Properties.Appearance.Options.UseBackColor = true;
            this._TextEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this._TextEdit.Properties.MaxLength = 20;
            this._TextEdit.Properties.NullValuePrompt = "<Leere Einträge nicht erlaubt!>";
            this._TextEdit.Size = new System.Drawing.Size(78, 22);
            this._TextEdit.TabIndex = 5;
            this._TextEdit.Visible = false;
            // 
            // _CYRIVOListBoxScrollHelper
            // 
            this._CYRIVOListBoxScrollHelper.ListBox = this._UpDownListBoxControl;
            // 
            // GALVEFENUpDownListBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.White;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TextEdit);
            this.Controls.Add(this._UpDownListBoxControl);
            this.Controls.Add(this._BarDockControl);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "GALVEFENUpDownListBox";
            this.Size = new System.Drawing.Size(272, 323);
            ((System.ComponentModel.ISupportInitialize)(this._UpDownListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._TextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region New Region
        
        /// <summary>
        /// Owns the BarManager and the ToolTipController created in InitializeComponent, and is
        /// disposed with this control.
        /// </summary>
        private IContainer components = null;
        /// <summary>
        /// Owned by this control: disposed when replaced and when the control is disposed.
        /// </summary>
        private UpDownListBoxOwnerDrawBase _UpDownListBoxOwnerDraw;
        private GALVEFENListBox _UpDownListBoxControl;
        private DevExpress.XtraBars.StandaloneBarDockControl _BarDockControl;
        private DevExpress.XtraBars.BarManager _BarManager;
        private DevExpress.XtraBars.Bar _ToolBar;
        private DevExpress.XtraBars.BarButtonItem _BarButtonUp;
        private DevExpress.XtraBars.BarButtonItem _BarButtonDown;
        private DevExpress.XtraBars.BarButtonItem _BarButtonAdd;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarButtonItem _BarButtonDel;
        /// <summary>
        /// The single editor reused for whichever row is selected, repositioned over that row
        /// instead of being created per row.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit _TextEdit;
        /// <summary>
        /// Raises the VScroll events that pDelegateScrolling uses to realign the editor with the
        /// list it was given.
        /// </summary>
        private GALVEFENListBoxScrollHelper _CYRIVOListBoxScrollHelper;
        private DevExpress.Utils.ToolTipController _ToolTipController;
        #endregion
    }
}
