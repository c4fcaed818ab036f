/*
 * Implements a user control that shows an ordered list of entries, with toolbar buttons to move
 * the selected entries up or down, to add entries and to remove them, and an optional text editor
 * laid over the selected row so its text can be edited in place. Add and remove clicks raise
 * ButtonAction first, so the host can cancel or supply the new item. List changes, selection
 * changes, resizing and scrolling all lead into the pSetBarButton…Behavior methods and into
 * pOverlayTextEdit/pSetEditorVisible, which keep the button states and the editor's position in
 * step with the list. Entries at indexes below ProtectedItemsCount are treated as protected:
 * SelectRow skips them, the editor is not shown for them, and the move and delete buttons refuse
 * or disable when the selection involves them. Two flags shared by the handlers, _Moving and
 * _Disposing, suppress selection and change handling while items are being reordered or the
 * control is torn down.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cyrivo.helper;
using cyrivo.repository;
using System.Drawing.Design;

namespace devx.ctrl
{
    public partial class UCUpDownListBox : XtraUserControl
    {
        #region Constructors
        public UCUpDownListBox()
        {
            InitializeComponent();
                        
            // Keine weiteren Initialisierungen im Designer
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime)
            {
                // At design time the constructor stops right after InitializeComponent, so none of
                // the event wiring below runs in the designer; the pSetBarButton methods make the
                // same design-time check.
                return;
            }                       

            // Resizing moves the row rectangles, so the overlaid editor is placed over the
            // selected row again.
            Resize += delegate { pOverlayTextEdit(); };

            // Focus given to the user control or to the inner list box is passed on to the overlay
            // editor when it can take it; CanFocus is false while the editor is hidden, so
            // keyboard input then stays where it is.
            GotFocus += delegate {
                if (_TextEdit.CanFocus)
                {
                    _TextEdit.Focus();
                }
            };

            _UpDownListBoxControl.GotFocus += delegate {
                if (_TextEdit.CanFocus)
                {
                    _TextEdit.Focus();
                }
            };

            pDelegateScrolling();

            #region _TextEdit Einstellungen
            // The editor starts hidden; pSetEditorVisible shows it only when Editable is set and
            // the first selected entry is not protected.
            _TextEdit.Visible = false;
            _TextEdit.EditValueChanged += pTextEditValueChanged;
            #endregion

            // Lets subscribers of SelectedIndexChanging veto a selection change in the inner list
            // box.
            pDelegateSelectionChanging();

            #region _UpDownListBoxControl Einstellungen

            // Each change to the item collection re-evaluates the four toolbar buttons.
            _UpDownListBoxControl.Items.ListChanged += pItemsListChanged;

            // Every row is sized to the editor's height, so the overlaid editor covers exactly one
            // row.
            _UpDownListBoxControl.MeasureItem += delegate (object s, MeasureItemEventArgs e)
            {                
                e.ItemHeight = _TextEdit.Height;
            };

            // The inner list box's mouse-up is re-raised as this user control's own MouseUp, so
            // hosts can subscribe to the user control instead of its child.
            _UpDownListBoxControl.MouseUp += delegate (object s, MouseEventArgs e) {
                // Das muss verzögert aufgerufen werden, damit die aktuelle Selection berücksichtigt wird
                new OneTickTimer(() => {
                    OnMouseUp(e);
                });
            };
            #endregion
        }
        #endregion

        #region ProcessTabKey
        protected override bool ProcessTabKey(bool forward)
        {
            // Tab moves the selection one row forward and Shift+Tab one row back through
            // SelectRow; when SelectRow leaves the index unchanged (for example at the end of the
            // list or at a protected row), false is returned and the default tab handling takes
            // over.
            int selIndex = _UpDownListBoxControl.SelectedIndex;

            if (forward) SelectNext();
            else
            {
                SelectPrevious();
            }

            // Fokus im UserControl halten.
            return selIndex != _UpDownListBoxControl.SelectedIndex;
        }
        #endregion

        #region Events
        // Button wurde gedrückt
        public event UpDownListBoxButtonAction ButtonAction;

        /* Änderung am aktuellen Eintrag
         * e.Value = Wert der Änderung */
        public event UpDownListBoxItemChanged ItemChanged;

        // Selection im UserControl wurde geändert, bevor der Index geändert wird.
        public event UpDownListBoxItemSelectionChanged SelectedIndexChanging;


        // Selection im UserControl wurde geändert, nachdem der Index geändert wurde.
        public event UpDownListBoxItemSelectionChanged ItemSelection;
        #endregion

        #region pDispose
        private void pDispose(bool disposing)
        {
            // Set first so that handlers still firing during teardown (text, list, selection and
            // positioning handlers) return at once.
            _Disposing = true;

            if (_UpDownListBoxOwnerDraw != null) _UpDownListBoxOwnerDraw.Dispose();

            // Handlers are detached before the items are cleared, so clearing the list does not
            // call back into the button-state updates.
            _TextEdit.EditValueChanged -= pTextEditValueChanged;
            _UpDownListBoxControl.Items.ListChanged -= pItemsListChanged;
            _UpDownListBoxControl.Items.Clear();
            
            // Reached from the Dispose override, which has already disposed and nulled the
            // owner-draw object when disposing is true, so the check above finds nothing to
            // dispose in that case.
            base.Dispose(disposing);
        }
        #endregion

        #region Properties

        #region Items
        /// <summary>
        /// Gets or sets the entries as strings via ToString. Setting always clears the list first;
        /// null, or an array that contains a null, leaves the list empty, and button states are
        /// refreshed explicitly only after items were actually added.
        /// </summary>
        public string[] ItemsRange
        {
            get
            {
                var items = new string[_UpDownListBoxControl.Items.Count];
                for (int i = 0; i < _UpDownListBoxControl.Items.Count; i++)
                {
                    items[i] = _UpDownListBoxControl.Items[i].ToString();
                }
                return items;
            }
            set
            {
                _UpDownListBoxControl.Items.Clear();
                if (value != null)
                {
                    if (pNoItemIsNull(value))
                    {
                        _UpDownListBoxControl.Items.AddRange(value);
                        pItemsListChanged(null, null);
                    }
                }
            }
        }
        /// <summary>
        /// Same contract for item objects; the getter yields null in every slot whose entry does
        /// not implement IUpDownListBoxItem, for example entries added as plain strings.
        /// </summary>
        [DefaultValue(null)]
        public IUpDownListBoxItem[] ItemsObjectRange
        {
            get
            {
                var items = new IUpDownListBoxItem[_UpDownListBoxControl.Items.Count];
                for (int i = 0; i < _UpDownListBoxControl.Items.Count; i++)
                {
                    items[i] = _UpDownListBoxControl.Items[i] as IUpDownListBoxItem;
                }
                return items;
            }
            set
            {
                _UpDownListBoxControl.Items.Clear();
                if (value != null)
                {
                    if (pNoItemIsNull(value))
                    {
                        _UpDownListBoxControl.Items.AddRange(value);
                        pItemsListChanged(null, null);
                    }
                }
            }
        }
        /// <summary>
        /// The getter returns a new ArrayList, so changing it does not change the list. The setter
        /// copies the collection into an object array for AddRange and, unlike the two setters
        /// above, turns editing off and refreshes the buttons in every case, even for null or a
        /// collection holding a null.
        /// </summary>
        [DefaultValue(null)]
        public System.Collections.ICollection ItemsCollectionRange
        {
            get
            {
                return new ArrayList(_UpDownListBoxControl.Items);
            }
            set
            {
                _UpDownListBoxControl.Items.Clear();

                if (value != null)
                {
                    if (pNoItemIsNull(value))
                    {
                        var items = new object[value.Count];
                        value.CopyTo(items, 0);
                        _UpDownListBoxControl.Items.AddRange(items);
                    }
                }
                Editable = false;
                pItemsListChanged(null, null);
            }
        }

        /// <summary>
        /// Returns false at the first null element; an empty sequence yields true, so assigning an
        /// empty array simply clears the list.
        /// </summary>
        private bool pNoItemIsNull(System.Collections.IEnumerable list)
        {
            foreach (object o in list)
            {
                if (o == null)
                {
                    return false;
                }
            }
            return true;            
        }

        [Browsable(false)]
        public Int32 Count
        {
            get
            {
                return _UpDownListBoxControl.Items.Count;
            }
        }
        /// <summary>
        /// Zero or less means no limit. Above zero, AddItem drops additions once Count has reached
        /// the limit and the add button is disabled; e.g. with 3 and three entries nothing more is
        /// added.
        /// </summary>
        public Int32 MaxItemsCount { get; set; } = 0;

        // ArrayIndex wird 0-basiert zurückgegeben, wenn moeglich
        [Browsable(false)]
        public Int32 SelectedIndex
        {
            get
            {
                return _UpDownListBoxControl.SelectedIndex;
            }
        }

        [Browsable(false)]
        public string SelectedValue
        {
            get
            {
                return cyrivo.helper.String.IfNull(_UpDownListBoxControl.SelectedValue);
            }
        }

        /// <summary>
        /// Null when the selected entry does not implement IUpDownListBoxItem, such as a plain
        /// string entry.
        /// </summary>
        [Browsable(false)]
        public IUpDownListBoxItem SelectedItem
        {
            get
            {
                return _UpDownListBoxControl.SelectedItem as IUpDownListBoxItem;
            }
        }
        #endregion

        #region Enable / Show (Buttons)
        /// <summary>
        /// The Enable flags are combined with the list state in the pSetBarButton methods: false
        /// disables the button whatever is selected (clearing the add and remove hints), while the
        /// Show flags below change only visibility.
        /// </summary>
        private Boolean _EnableButtonAdd = true;
        [DefaultValue(true)]
        public Boolean EnableButtonAdd
        {
            get
            {
                return _EnableButtonAdd;
            }
            set
            {
                _EnableButtonAdd = value;
                pSetBarButtonAddBehavior();
            }
        }

        private Boolean _EnableButtonRemove = true;
        [DefaultValue(true)]
        public Boolean EnableButtonRemove
        {
            get
            {
                return _EnableButtonRemove;
            }
            set
            {
                _EnableButtonRemove = value;
                pSetBarButtonDelBehavior();
            }
        }

        private Boolean _EnableButtonUpDown = true;
        [DefaultValue(true)]
        public Boolean EnableButtonUpDown
        {
            get
            {
                return _EnableButtonUpDown;
            }
            set
            {
                _EnableButtonUpDown = value;
                pSetBarButtonUpBehavior();
                pSetBarButtonDownBehavior();
            }
        }

        [DefaultValue(true)]
        public Boolean ShowButtonAdd
        {
            get
            {
                return _BarButtonAdd.Visibility != BarItemVisibility.Never;
            }
            set
            {
                _BarButtonAdd.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

        [DefaultValue(true)]
        public Boolean ShowButtonRemove
        {
            get
            {
                return _BarButtonDel.Visibility != BarItemVisibility.Never;
            }
            set
            {
                _BarButtonDel.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// The getter reads only the up button; the setter always gives up and down the same
        /// visibility.
        /// </summary>
        [DefaultValue(true)]
        public Boolean ShowButtonUpDown
        {
            get
            {
                return _BarButtonUp.Visibility != BarItemVisibility.Never;
            }
            set
            {
                _BarButtonUp.Visibility = _BarButtonDown.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

        /// <summary>
        /// A null value leaves the current tooltip in place; the same holds for the remove button
        /// below.
        /// </summary>
        public DevExpress.Utils.SuperToolTip SuperTipButtonAdd
        {
            get
            {
                return _BarButtonAdd.SuperTip;
            }
            set
            {
                if (value != null) _BarButtonAdd.SuperTip = value;
            }
        }

        public DevExpress.Utils.SuperToolTip SuperTipButtonRemove
        {
            get
            {
                return _BarButtonDel.SuperTip;
            }
            set
            {
                if (value != null) _BarButtonDel.SuperTip = value;
            }
        }
        #endregion

        #region SelectionMode

        /// <summary>
        /// Mirrored to the inner list box; the Editable setter forces it to One when editing is
        /// turned on.
        /// </summary>
        private SelectionMode _SelectionMode = SelectionMode.One;
        [DefaultValue(SelectionMode.One)]
        public SelectionMode SelectionMode
        {
            get
            {
                return _SelectionMode;
            }
            set
            {
                _SelectionMode = value;
                _UpDownListBoxControl.SelectionMode = value;
            }
        }
        #endregion

        #endregion

        #region RefreshDisplay
        public void RefreshDisplay()
        {
            try
            {
                // BeginUpdate/EndUpdate in try/finally pause list repainting during the updates
                // and make sure EndUpdate runs even on the early return; with nothing selected
                // only the editor's visibility is updated and the button states stay as they were.
                _UpDownListBoxControl.BeginUpdate();

                pSetEditorVisible();

                if (_UpDownListBoxControl.SelectedIndices.Count == 0)
                {
                    return;
                }

                pOverlayTextEdit();
                // The editor text comes from the first entry in SelectedIndices.
                pSetEditorText(_UpDownListBoxControl.SelectedIndices[0]);
                pSetBarButtonUpBehavior();
                pSetBarButtonDownBehavior();
                pSetBarButtonAddBehavior();
                pSetBarButtonDelBehavior();
            }
            finally
            {
                _UpDownListBoxControl.EndUpdate();
            }

        }
        #endregion

        //BorderStyle des UserControl und der CYRIVOListBox
        public new BorderStyle BorderStyle { 
            get { return base.BorderStyle; }
            // Sets the same style on the user control and on the inner list box; the getter reads
            // only the user control's value.
            set { base.BorderStyle = _UpDownListBoxControl.BorderStyle = value; }
        }

        #region BarButton UpDown

        #region pUpDownHandler
        /// <summary>
        /// Verschiebt die selektierten Items in der UpDownListBox
        /// </summary>
        /// <param name="getNextIndex">Funktion, die zum aktuellen Index eines Items den TargetIndex (die Stelle in der Liste, wohin das Item bewegt werden soll) liefert.</param>
        private void pUpDownHandler(IEnumerable<Int32> indexes, Func<int, int> getNextIndex)
        {
            // Items are captured as objects before anything moves, because each RemoveAt/Insert
            // shifts the indexes; positions are looked up again with IndexOf on each step.
            var selItems = new List<Object>();
            try
            {
                // While _Moving is true, the SelectionChanging veto and pSelectedIndexChanged are
                // skipped, so the repeated SelectedIndex assignments below raise no intermediate
                // selection events to the host.
                _Moving = true;
                // Selektierte Items holen
                foreach (var selectedIndex in indexes)
                {
                    selItems.Add(_UpDownListBoxControl.Items[selectedIndex]);
                }

                var workedItems = new List<object>();
                foreach (var selItem in selItems)
                {
                    workedItems.Add(selItem);

                    // Aktueller Index des Items
                    var index = _UpDownListBoxControl.Items.IndexOf(selItem);

                    // Zielposition auf den Bereich der Liste begrenzen
                    var nextIndex = pCaptureIndex(getNextIndex(index), 0, _UpDownListBoxControl.Items.Count - 1);

                    // An item is not moved when its target slot holds an item already handled in
                    // this pass, so selected items never swap places with each other. Example
                    // moving up with entries A B C D E and B, C selected (ascending order): B goes
                    // from 1 to 0 giving B A C D E, then C goes from 2 to 1 giving B C A D E, so
                    // the block moves as one.
                    if (!workedItems.Contains(_UpDownListBoxControl.Items[nextIndex]))
                    {
                        _UpDownListBoxControl.Items.RemoveAt(index);
                        _UpDownListBoxControl.Items.Insert(nextIndex, selItem);
                        // This selection is only transient; it is cleared after the loop and
                        // rebuilt from the moved items.
                        _UpDownListBoxControl.SelectedIndex = nextIndex;
                    }
                }
                _UpDownListBoxControl.UnSelectAll();
            }
            finally
            {
                _Moving = false;
            }

            // Runs after _Moving is reset, so any selection events raised by SetSelected are
            // handled normally again.
            foreach (var selectedItem in selItems)
            {
                _UpDownListBoxControl.SetSelected(_UpDownListBoxControl.Items.IndexOf(selectedItem), true);
            }

            // Only the up and down states can change here, since a move keeps the number of
            // entries and of selected entries the same.
            pSetBarButtonUpBehavior();
            pSetBarButtonDownBehavior();

            // Textfeld neu positionieren
            if (_UpDownListBoxControl.SelectedIndices.Count == 0) return;
            // The editor follows the first selected entry to its new row.
            var selIndex2 = _UpDownListBoxControl.SelectedIndices[0];
            pOverlayTextEdit(selIndex2);
            pSetEditorVisible();
        }

        #endregion

        #region pCaptureIndex

        /// <summary>
        /// Passes the index by reference to Numeric.Capture with the given bounds and returns the
        /// resulting value; pUpDownHandler uses 0 and Count-1 as bounds.
        /// </summary>
        private Int32 pCaptureIndex(Int32 index, Int32 minValue, Int32 maxValue)
        {
            Numeric.Capture(ref index, minValue, maxValue);
            return index;
        }

        #endregion
        
        #region pBarButtonUpItemClick
        private void pBarButtonUpItemClick(object sender, ItemClickEventArgs e)
        {
            // pMoveableItem checks only the first selected index and its neighbour. E.g. with
            // ProtectedItemsCount 2 and index 2 selected, the target 1 is protected, so nothing
            // moves and ButtonAction is not raised.
            if (!pMoveableItem(targetIndex => targetIndex - 1))
                return;

            // Nach vorne einreihen
            pUpDownHandler(_UpDownListBoxControl.SelectedIndices.OrderBy(i=> i),
               index => index - 1);            

            // ButtonAction is raised only after a move that passed the check, reporting the Up
            // button.
            if (ButtonAction != null)
            {
                ButtonAction(sender, new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Up));
            }
        }
        #endregion

        #region pBarButtonDownItemClick
        private void pBarButtonDownItemClick(object sender, ItemClickEventArgs e)
        {
            // Only the first selected index and the one after it are checked here; the bottom edge
            // is left to pSetBarButtonDownBehavior. The selected indexes are handed over highest
            // first, so the lowest entry of a block follows into the space the others left.
            if (!pMoveableItem(targetIndex => targetIndex + 1))
                return;

            // Nach hinten einreihen
            pUpDownHandler(_UpDownListBoxControl.SelectedIndices.OrderByDescending(i => i), 
                index => index + 1);

            if (ButtonAction != null)
            {
                ButtonAction(sender, new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Down));
            }
        }
        #endregion

        #region pMoveableItem
       
        private Boolean pMoveableItem(Func<Int32, Int32> getTargetIndex)
        {
            // Returns false when nothing is selected. getTargetIndex is applied to the first
            // selected index; moving up from index 0 gives -1, which pProtectedIndex treats as
            // protected whenever ProtectedItemsCount is at least 1.
            if (_UpDownListBoxControl.SelectedIndices.Count == 0) return false;
            var selIndex = _UpDownListBoxControl.SelectedIndices[0];

            if (pProtectedIndex(selIndex)) return false;
            if (pProtectedIndex(getTargetIndex(selIndex))) return false;

            return true;
        }

        #endregion
        #endregion

        #region BarButton Add

        private void pBarButtonAddItemClick(object sender, ItemClickEventArgs e)
        {
            // Nothing is added when a handler sets Cancel or leaves NewItem null.
            var args = new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Add);
            if (ButtonAction != null)
            {
                // es können nun neue Einträge abgefragt oder hinzugefügt werden
                ButtonAction(sender, args);
            }
            if (args.Cancel || args.NewItem == null) return;
            AddItem(args.NewItem);
        }

        /// <summary>
        /// Once a positive MaxItemsCount is reached the item is dropped without notice. The new
        /// entry becomes the selection, and for the first entry pSelectedIndexChanged is also
        /// called directly so the buttons, the editor and ItemSelection are refreshed for it.
        /// </summary>
        public void AddItem(string item)
        {
            if (MaxItemsCount > 0 && Count >= MaxItemsCount) return;

            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add(item);

            if (_UpDownListBoxControl.Items.Count == 1)
            {
                pSelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Same steps as the string overload; the three overloads differ only in the parameter
        /// type.
        /// </summary>
        public void AddItem(IUpDownListBoxItem item)
        {
            if (MaxItemsCount > 0 && Count >= MaxItemsCount) return;

            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add(item);

            if (_UpDownListBoxControl.Items.Count == 1)
            {
                pSelectedIndexChanged(null, null);
            }
        }

        public void AddItem(object item)
        {
            if (MaxItemsCount > 0 && Count >= MaxItemsCount) return;

            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add(item);

            if (_UpDownListBoxControl.Items.Count == 1)
            {
                pSelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// Removes the given object from the list; unlike the remove button, this does not consult
        /// ProtectedItemsCount or the selection.
        /// </summary>
        public void RemoveItem(IUpDownListBoxItem item)
        {
            _UpDownListBoxControl.Items.Remove(item);
        }

        #endregion

        #region BarButton Del

        //--> Entfernt markierte Eintraege aus der ListBox
        private void pBarButtonDelItemClick(object sender, ItemClickEventArgs e)
        {
            var args = new UpDownListBoxButtonEventArgs(UpDownListBoxButton.Remove);
            if (ButtonAction != null)
            {
                // das Löschen kann nun abgefragt oder abgebrochen werden
                ButtonAction(sender, args);
            }
            if (args.Cancel) return;

            // The selected items are copied first, because removing them can change SelectedItems
            // while it is being walked.
            var selItems = new object[_UpDownListBoxControl.SelectedItems.Count];

            for (Int32 i = 0; i < _UpDownListBoxControl.SelectedItems.Count; i++)
            {
                selItems[i] = _UpDownListBoxControl.SelectedItems[i];
            }

            foreach (var selectedItem in selItems)
            {
                _UpDownListBoxControl.Items.Remove(selectedItem);
            }
        }

        #endregion

        #region Protectd Indices

        /// <summary>
        /// The first N entries (indexes 0 to N-1) are protected, and zero or less means none. E.g.
        /// with 2, indexes 0 and 1 cannot be selected by SelectRow, edited, moved, or have another
        /// entry moved into them.
        /// </summary>
        private Int32 _ProtectedItemsCount = 0;
        [DefaultValue(0)]
        public Int32 ProtectedItemsCount
        {
            get
            {
                return _ProtectedItemsCount;
            }
            set
            {
                _ProtectedItemsCount = value;
                pSetBarButtonAddBehavior();
            }
        }

        /// <summary>
        /// Every index below the count is protected, negative ones included: with a count of 2, the
        /// indexes -1, 0 and 1 return true and 2 returns false.
        /// </summary>
        private Boolean pProtectedIndex(Int32 selIndex)
        {
            if (_ProtectedItemsCount < 1) return false;

            return selIndex <= _ProtectedItemsCount - 1;
        }
        #endregion

        #region Textfeldoption inkl. Editorbox

        /// <summary>
        /// Turning editing on forces single selection, so the editor maps to exactly one entry;
        /// turning it off leaves SelectionMode as it is.
        /// </summary>
        private Boolean _Editable = false;
        [DefaultValue(false)]
        public Boolean Editable
        {
            get
            {
                return _Editable;
            }
            set
            {
                _Editable = value;
                if (value) SelectionMode = SelectionMode.One;
            }
        }

        //soll der Name im Textfeld (selIndex) im TextEdit angezeigt werden
        private void pSetEditorText(Int32 selIndex)
        {
            // Negative indexes (no selection) and protected entries are skipped, leaving the
            // editor's previous text.
            if (selIndex < 0) return;
            if (pProtectedIndex(selIndex)) return;
            try
            {
                // The flag makes pTextEditValueChanged ignore the change this assignment triggers,
                // so loading the text is not reported as a user edit.
                _IsEditorTextSetting = true;
                _TextEdit.EditValue = _UpDownListBoxControl.Items[selIndex].ToString();
            }
            finally
            {
                _IsEditorTextSetting = false;
            }
        }

        private Boolean _IsEditorTextSetting = false;
        //für den Fall, dass ein Name in der TextBox verändert wurde.
        private void pTextEditValueChanged(object sender, EventArgs e)
        {
            if (_Disposing || _IsEditorTextSetting) return;

            // Text is trimmed before storing, e.g. "  abc " is written back as "abc". Entries
            // implementing IUpDownListBoxItem receive it through EditValue; plain entries are
            // replaced in the list at the selected index via SetItemValue.
            var lstr_Text = cyrivo.helper.String.IfNull(_TextEdit.EditValue).Trim();
            if (_UpDownListBoxControl.SelectedItem is IUpDownListBoxItem)
            {
                (_UpDownListBoxControl.SelectedItem as IUpDownListBoxItem).EditValue = lstr_Text;
            }
            else
            {
                _UpDownListBoxControl.SetItemValue(lstr_Text, _UpDownListBoxControl.SelectedIndex);
            }

            // An empty entry is not rejected; the editor only shows a warning tooltip, cleared
            // again once text is present.
            _TextEdit.ToolTip = lstr_Text == "" ? "Leere Einträge nicht erlaubt!" : "";

            // ItemChanged carries the selected index and the trimmed text.
            if (ItemChanged != null)
            {
                ItemChanged(sender, new UpDownListBoxItemEventArgs(_UpDownListBoxControl.SelectedIndex, lstr_Text));
            }
        }
        #endregion

        #region pDelegateSelectionChanging
        private void pDelegateSelectionChanging()
        {
            // Each SelectionChanging of the inner list box is forwarded as SelectedIndexChanging
            // with e.CurrentIndex and the current SelectedValue, and the subscriber's Cancel is
            // copied back to veto the change. Nothing is forwarded while disposing, while items
            // are being moved, or when no one subscribed.
            _UpDownListBoxControl.SelectionChanging +=
                (sender, e) =>
                {
                    if (!_Disposing && SelectedIndexChanging != null)
                    {
                        if (_Moving) return;
                        var args = new UpDownListBoxItemEventArgs(e.CurrentIndex, _UpDownListBoxControl.SelectedValue);
                        SelectedIndexChanging(this, args);
                        e.Cancel = args.Cancel;
                    }
                };
        }
        #endregion

        #region pSelectedIndexChanged
        //Entspricht dem Ereignis SelectedIndexChanged ohne Abbruchmoeglichkeit
        private void pSelectedIndexChanged(object sender, EventArgs e)
        {
            // Skipped during reordering, so the transient SelectedIndex assignments in
            // pUpDownHandler raise no ItemSelection.
            if (_Disposing || _Moving) return;            

            pSetBarButtonDelBehavior();
            pSetBarButtonUpBehavior();
            pSetBarButtonDownBehavior();

            // Read once and used for both the event and the editor; it is -1 when nothing is
            // selected, and then pOverlayTextEdit and pSetEditorText return early.
            var lint_Selects = _UpDownListBoxControl.SelectedIndex;

            if (ItemSelection != null)
            {
                ItemSelection(sender, new UpDownListBoxItemEventArgs(lint_Selects, _UpDownListBoxControl.SelectedValue));
            }

            // Position, then text, then visibility, so the editor appears over the new row already
            // showing its text.
            pOverlayTextEdit();
            pSetEditorText(lint_Selects);
            pSetEditorVisible();

            // Focus and select-all are deferred through OneTickTimer; the CanFocus check skips
            // them while the editor is hidden.
            new OneTickTimer(() =>
            {
                if (_TextEdit.CanFocus)
                {
                    _TextEdit.Focus();
                    _TextEdit.SelectAll();
                }
            });
        }
        #endregion

        #region Positionieren des TextEdit's
        private void pSetEditorVisible()
        {
            _TextEdit.Visible = pGetEditorVisible();
        }

        private Boolean pGetEditorVisible()
        {
            // & binds tighter than &&, so this reads (_Editable & Count > 0) && !protected; the
            // short-circuit keeps SelectedIndices[0] from being read when nothing is selected.
            return _Editable &
                        _UpDownListBoxControl.SelectedIndices.Count > 0 &&
                        !pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0]);
        }

        private Boolean pIsItemVisible(Int32 itemIndex)
        {
            // Looks for the index among the VisibleItems of the list's current view info, i.e. the
            // rows laid out in the visible area.
            var avi_Temp = _UpDownListBoxControl.GetViewInfo() as DevExpress.XtraEditors.ViewInfo.BaseListBoxViewInfo;
            foreach (DevExpress.XtraEditors.ViewInfo.BaseListBoxViewInfo.ItemInfo item in avi_Temp.VisibleItems)
            {
                if (item.Index == itemIndex)
                {
                    return true;
                }
            }

            return false;
        }

        private void pOverlayTextEdit(Int32 selIndex)
        {
            if (_Disposing) return;
            if (selIndex < 0) return;
            // When the selected row has no rectangle or is scrolled out of view, the editor is
            // moved to y = -50, outside the visible area, without changing its Visible state.
            var lrec_SelItemRect = _UpDownListBoxControl.GetItemRectangle(selIndex);

            if (!lrec_SelItemRect.IsEmpty && pIsItemVisible(selIndex))
            {
                // The editor is indented past the owner-draw image area plus a 2-pixel gap.
                // Without owner drawing the rectangle is empty, width 0 gives 2 and is reset to 0
                // so the editor starts at the left edge; an image width of 16 gives a left of 18
                // and an editor width of the row width minus 18.
                var aint_Left = this.ImageRectangle.Width + 2;
                if (aint_Left == 2) aint_Left = 0;

                _TextEdit.Location = new Point(aint_Left, lrec_SelItemRect.Location.Y);
                _TextEdit.Size = new Size(lrec_SelItemRect.Width - aint_Left, _TextEdit.Height);
            }
            else _TextEdit.Location = new Point(0, -50); 
        }

        /// <summary>
        /// Overload for the current SelectedIndex, used by the resize, scroll and selection
        /// handlers.
        /// </summary>
        private void pOverlayTextEdit()
        {
            pOverlayTextEdit(_UpDownListBoxControl.SelectedIndex);
        }

        private void pDelegateScrolling()
        {
            // After any vertical scroll the editor is moved onto the selected row's new position
            // or parked off-screen.
            _CYRIVOListBoxScrollHelper.VScroll += (sender, e) =>
            {
                pOverlayTextEdit();
                pSetEditorVisible();
            };

            // A wheel over the editor scrolls the list by one row per event in the wheel's
            // direction, whatever the delta's size (e.g. -120 raises TopIndex by 1), and only
            // while the cursor lies inside this control's screen rectangle.
            _TextEdit.MouseWheel += (sender, e) =>
            {
                var rec = RectangleToScreen(ClientRectangle);
                if (!rec.Contains(Cursor.Position)) return;
               
                if (e.Delta < 0) _UpDownListBoxControl.TopIndex++;
                else
                {
                    _UpDownListBoxControl.TopIndex--;
                }

                pOverlayTextEdit();
                pSetEditorVisible();
            };

            // With the editor visible, a wheel on the list only moves focus to the editor and does
            // not scroll; with the editor hidden the list scrolls by one row here.
            _UpDownListBoxControl.MouseWheel += (sender, e) =>
            {                
                var rec = RectangleToScreen(ClientRectangle);
                if (!rec.Contains(Cursor.Position))
                {
                    return;
                }

                if (_TextEdit.Visible)
                {
                    _TextEdit.Focus();
                    return ;
                }
                
                if (e.Delta < 0) _UpDownListBoxControl.TopIndex++;
                else
                {
                    _UpDownListBoxControl.TopIndex--;
                }
                
                pSetEditorVisible();
            };
        }
        #endregion

        private void pItemsListChanged(object sender, ListChangedEventArgs e)
        {
            // Each change to the item list re-evaluates all four buttons; the parameters are
            // unused, so the property setters call it with null arguments.
            if (_Disposing) return;
            pSetBarButtonAddBehavior();
            pSetBarButtonDelBehavior();
            pSetBarButtonUpBehavior();
            pSetBarButtonDownBehavior();
        }

        #region pSetBarButton ... Behavior
        private void pSetBarButtonDelBehavior()
        {
            // At design time the button states set by InitializeComponent are kept.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            if (!EnableButtonRemove)
            {
                _BarButtonDel.Enabled = false;
                _BarButtonDel.Hint = "";
                return;
            }

            // With a selection, the state depends only on whether the first selected index is
            // protected; the hint then explains why the button is disabled.
            _BarButtonDel.Enabled = _UpDownListBoxControl.SelectedIndices.Count > 0;

            if (_UpDownListBoxControl.SelectedIndices.Count > 0)
            {
                if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0]))
                {
                    _BarButtonDel.Enabled = false;
                    _BarButtonDel.Hint = "Nicht möglich: Dieser Eintrag darf nicht gelöscht werden";
                    return;
                }
                else _BarButtonDel.Enabled = true;
            }
            else _BarButtonDel.Enabled = false;

            _BarButtonDel.Hint = _BarButtonDel.Enabled ? "Markierte Einträge löschen" : "Nicht möglich: Kein Eintrag ausgewählt";
        }

        private void pSetBarButtonUpBehavior()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            if (!EnableButtonUpDown)
            {
                _BarButtonUp.Enabled = false;
                return;
            }
            // Up is enabled only when the first selected index is unprotected, not 0, and its
            // predecessor is unprotected; e.g. with ProtectedItemsCount 1, index 1 cannot move up
            // because index 0 is protected.
            if (_UpDownListBoxControl.SelectedIndices.Count > 0)
            {
                if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0]))
                {
                    _BarButtonUp.Enabled = false;
                    return;
                }

                if (_UpDownListBoxControl.SelectedIndices[0] == 0)
                {
                    _BarButtonUp.Enabled = false;
                    return;
                }

                if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[0] - 1))
                {
                    _BarButtonUp.Enabled = false;
                    return;
                }

                _BarButtonUp.Enabled = true;
            }
            else _BarButtonUp.Enabled = false;
        }

        private void pSetBarButtonDownBehavior()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            if (!EnableButtonUpDown)
            {
                _BarButtonDown.Enabled = false;
                return;
            }
            // Down looks at the last entry of SelectedIndices and is disabled when that entry is
            // protected or already the final row. The row below it needs no check, because
            // protected entries form a prefix and cannot lie below an unprotected one.
            if (_UpDownListBoxControl.SelectedIndices.Count > 0)
            {
                if (pProtectedIndex(_UpDownListBoxControl.SelectedIndices[_UpDownListBoxControl.SelectedIndices.Count - 1]))
                {
                    _BarButtonDown.Enabled = false;
                    return;
                }

                if (_UpDownListBoxControl.SelectedIndices[_UpDownListBoxControl.SelectedIndices.Count - 1] == _UpDownListBoxControl.Items.Count - 1)
                {
                    _BarButtonDown.Enabled = false;
                    return;
                }

                _BarButtonDown.Enabled = true;
            }
            else _BarButtonDown.Enabled = false;
        }

        private void pSetBarButtonAddBehavior()
        {
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;
            if (!EnableButtonAdd)
            {
                _BarButtonAdd.Enabled = false;
                _BarButtonAdd.Hint = "";
                return;
            }
            // The add state does not depend on the selection. With MaxItemsCount 5 and five
            // entries the button is disabled and the hint names the limit; with four it is
            // enabled.
            _BarButtonAdd.Enabled = MaxItemsCount > 0 ? _UpDownListBoxControl.Items.Count < MaxItemsCount : true;
            _BarButtonAdd.Hint = _BarButtonAdd.Enabled ? "Einen neuen Eintrag hinzufügen" : string.Format("Nicht möglich: Es sind maximal {0} Einträge erlaubt.", MaxItemsCount);                
        }
        #endregion

        #region Selectionfunktionen

        #region SelectRow
        public void SelectRow(Int32 index)
        {
            // The index goes through Numeric.Capture with 0 and ItemCount-1; for an empty list
            // that upper bound is -1, which the ItemCount == 0 check on the next line catches.
            Numeric.Capture(ref index, 0, _UpDownListBoxControl.ItemCount - 1);
            // Protected rows are refused, leaving the current selection unchanged.
            if (index < 0 || _UpDownListBoxControl.ItemCount == 0 || pProtectedIndex(index)) return;
            // The row is scrolled into view first, so the overlay editor can be placed over it
            // when the selection change is handled.
            if (!pIsItemVisible(index))
            {
                _UpDownListBoxControl.MakeItemVisible(index);
            }
            _UpDownListBoxControl.SelectedIndex = index;
        }

        #endregion

        #region SelectFirst
        public void SelectFirst()
        {
            SelectRow(0);
        }
        #endregion

        #region SelectNext
        public void SelectNext()
        {
            // With nothing selected SelectedIndex is -1, so this passes 0 and selects the first
            // entry unless it is protected.
            SelectRow(_UpDownListBoxControl.SelectedIndex + 1);
        }
        #endregion

        #region SelectPrevious
        public void SelectPrevious()
        {
            // From index 0 this passes -1 to SelectRow.
            SelectRow(_UpDownListBoxControl.SelectedIndex - 1);
        }
        #endregion

        #region SelectLast
        public void SelectLast()
        {            
            SelectRow(_UpDownListBoxControl.ItemCount-1);            
        }
        #endregion

        #endregion

        #region SetUpDownListBoxOwnerDraw
        /// <summary>
        /// Zeichnet die Elementliste selbstständig.
        /// </summary>
        public void SetUpDownListBoxOwnerDraw(UpDownListBoxOwnerDrawBase drawBox)
        {
            // Any earlier drawer is disposed before being replaced, and the current one is
            // disposed again in Dispose; drawBox must not be null, since it is dereferenced right
            // after assignment.
            if (_UpDownListBoxOwnerDraw != null) _UpDownListBoxOwnerDraw.Dispose();
            _UpDownListBoxOwnerDraw = drawBox;
            _UpDownListBoxOwnerDraw.UpDownListBoxControl = _UpDownListBoxControl;
        }
        #endregion

        /// <summary>
        /// An empty rectangle without owner drawing, which makes pOverlayTextEdit place the editor
        /// at the left edge.
        /// </summary>
        protected Rectangle ImageRectangle
        {
            get
            {
                if (_UpDownListBoxOwnerDraw != null)
                {
                    return _UpDownListBoxOwnerDraw.ImageRectangle;
                }
                return new Rectangle();
            }
        }
        #region Boolean variablen
        /// <summary>
        /// Set in pDispose and never reset; guards the handlers that can still fire during
        /// teardown.
        /// </summary>
        private Boolean _Disposing = false;
        /// <summary>
        /// True only inside the reordering loop of pUpDownHandler.
        /// </summary>
        private Boolean _Moving = false;
        #endregion

        private UpDownListBoxOwnerDrawBase _UpDownListBoxOwnerDraw;

        #region Designer
        #region Dispose
        protected override void Dispose(bool disposing)
        {
            // Components and the owner-draw object are released only when disposing; pDispose then
            // runs in both cases and calls base.Dispose.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                if (_UpDownListBoxOwnerDraw != null)
                {
                    _UpDownListBoxOwnerDraw.Dispose();
                    _UpDownListBoxOwnerDraw = null;
                }

            }

            pDispose(disposing);
        }
        #endregion

        #region Component Designer generierter Code

        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCUpDownListBox));
            this._UpDownListBoxControl = new cyrivo.repository.CYRIVOListBox();
            this._BarDockControl = new DevExpress.XtraBars.StandaloneBarDockControl();
            this._BarManager = new DevExpress.XtraBars.BarManager();
            this._ToolBar = new DevExpress.XtraBars.Bar();
            this._BarButtonUp = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonDown = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonDel = new DevExpress.XtraBars.BarButtonItem();
            this._BarButtonAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this._ImageCollection = new DevExpress.Utils.ImageCollection();
            this._ToolTipController = new DevExpress.Utils.ToolTipController();
            this._TextEdit = new DevExpress.XtraEditors.TextEdit();
            this._CYRIVOListBoxScrollHelper = new cyrivo.repository.CYRIVOListBoxScrollHelper();
            ((System.ComponentModel.ISupportInitialize)(this._UpDownListBoxControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._ImageCollection)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._TextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // _UpDownListBoxControl
            // 
            this._UpDownListBoxControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._UpDownListBoxControl.Items.AddRange(new object[] {
            "1. Eintrag"});
            this._UpDownListBoxControl.Location = new System.Drawing.Point(0, 0);
            this._UpDownListBoxControl.Name = "_UpDownListBoxControl";
            this._UpDownListBoxControl.ShowToolTips = false;
            this._UpDownListBoxControl.Size = new System.Drawing.Size(237, 323);
            this._UpDownListBoxControl.TabIndex = 0;
            this._UpDownListBoxControl.TabStop = false;
            this._UpDownListBoxControl.SelectedIndexChanged += new System.EventHandler(this.pSelectedIndexChanged);
            // 
            // _BarDockControl
            // 
            this._BarDockControl.CausesValidation = false;
            this._BarDockControl.Dock = System.Windows.Forms.DockStyle.Right;
            this._BarDockControl.IsVertical = true;
            this._BarDockControl.Location = new System.Drawing.Point(237, 0);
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
            this._BarManager.Images = this._ImageCollection;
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
            this._BarButtonUp.ImageIndex = 1;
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
            this._BarButtonDown.ImageIndex = 0;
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
            this._BarButtonDel.ImageIndex = 3;
            this._BarButtonDel.Name = "_BarButtonDel";
            this._BarButtonDel.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonDelItemClick);
            // 
            // _BarButtonAdd
            // 
            this._BarButtonAdd.Caption = "Hinzufügen";
            this._BarButtonAdd.Id = 7;
            this._BarButtonAdd.ImageIndex = 2;
            this._BarButtonAdd.Name = "_BarButtonAdd";
            this._BarButtonAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.pBarButtonAddItemClick);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl1.Size = new System.Drawing.Size(272, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 323);
            this.barDockControl2.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl2.Size = new System.Drawing.Size(272, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl3.Size = new System.Drawing.Size(0, 323);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(272, 0);
            this.barDockControl4.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl4.Size = new System.Drawing.Size(0, 323);
            // 
            // _ImageCollection
            // 
            this._ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("_ImageCollection.ImageStream")));
            this._ImageCollection.Images.SetKeyName(0, "ArrowDown");
            this._ImageCollection.Images.SetKeyName(1, "ArrowUp");
            this._ImageCollection.Images.SetKeyName(2, "Add");
            this._ImageCollection.Images.SetKeyName(3, "Delete");
            // 
            // _TextEdit
            // 
            this._TextEdit.Location = new System.Drawing.Point(79, 113);
            this._TextEdit.MenuManager = this._BarManager;
            this._TextEdit.Name = "_TextEdit";
            this._TextEdit.Properties.Appearance.BackColor = System.Drawing.Color.White;
            this._TextEdit.Properties.Appearance.Options.UseBackColor = true;
            this._TextEdit.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Buffered;
            this._TextEdit.Properties.HideSelection = false;
            this._TextEdit.Properties.MaxLength = 20;
            this._TextEdit.Properties.NullValuePrompt = "<Leere Einträge nicht erlaubt!>";
            this._TextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this._TextEdit.Size = new System.Drawing.Size(78, 22);
            this._TextEdit.TabIndex = 5;
            this._TextEdit.Visible = false;
            // 
            // _CYRIVOListBoxScrollHelper
            // 
            this._CYRIVOListBoxScrollHelper.ListBox = this._UpDownListBoxControl;
            // 
            // UCUpDownListBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._TextEdit);
            this.Controls.Add(this._UpDownListBoxControl);
            this.Controls.Add(this._BarDockControl);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Name = "UCUpDownListBox";
            this.Size = new System.Drawing.Size(272, 323);
            ((System.ComponentModel.ISupportInitialize)(this._UpDownListBoxControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._BarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._ImageCollection)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._TextEdit.Properties)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
