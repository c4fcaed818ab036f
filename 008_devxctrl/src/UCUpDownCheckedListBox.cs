/*
 * Wraps a checked list box with a vertical toolbar of Up, Down, Remove and Add buttons, plus an
 * optional text editor that is laid over the selected row. Changes to the item list and to the
 * selection both lead into the pSetBarButton…Behavior methods. These enable each button and set
 * its hint from the selection, the ProtectedItemsCount prefix of fixed rows and MaxItemsCount. Add
 * and Remove raise ButtonAction before acting so a handler can cancel or supply the new item,
 * while Up and Down raise it only after the move. When Editable is set, selecting a row moves the
 * TextEdit onto it and fills it, and edits flow back into the item and out through ItemChanged.
 */
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using cyrivo.helper;
namespace devx.ctrl {
    /// <summary>
    /// Every public member reads or changes _UpDownListBoxControl, the list built in
    /// InitializeComponent.
    /// </summary>
    public class UCUpDownCheckedListBox : XtraUserControl {
        /// <summary>
        /// InitializeComponent must run first because each later step touches the controls it
        /// creates; the check and selection handlers are attached last.
        /// </summary>
        public UCUpDownCheckedListBox() {
            InitializeComponent();
            this.Resize += ( sender, args ) => {
                // 35 is the designer width of _BarDockControl, so the list leaves room for the
                // toolbar on the right.
                _UpDownListBoxControl.Width = this.Width - 35;
            };
            // The editor stays hidden until an editable, unprotected row is selected; see
            // pSetEditorVisible.
            _TextEdit.Visible = false;
            // Der Benutzer darf die Haken setzen.
            _UpDownListBoxControl.allowChangeCheck = true;
            // Any change to the item collection re-evaluates all four toolbar buttons.
            _UpDownListBoxControl.Items.ListChanged += new ListChangedEventHandler( pItemsListChanged );
            _UpDownListBoxControl.MeasureItem += ( sender, e ) => {
                // Each row is as tall as the TextEdit, so pOverlayTextEdit, which copies a row
                // rectangle onto the editor, keeps the editor at its natural height.
                e.ItemHeight = _TextEdit.Height;
            };
            pDelegateItemCheck();
            pDelegateSelectedIndexChanged();
        }
        // Events
        /// <summary>Tritt auf, wenn auf einen der Buttons (Add, Del, Up, Down) der Bar geklickt wird</summary>
        public event UpDownListBoxButtonAction ButtonAction;
        /// <summary>Tritt auf, wenn manuell ein ListItem geändert wird</summary> 
        public event UpDownListBoxItemChanged ItemChanged;
        /// <summary>Tritt auf, wenn ein ListItem per CheckBox aktiviert oder deaktiviert wird</summary> 
        public event UpDownListBoxItemCheck ItemCheck;
        /// <summary>Tritt auf, wenn ein ListItem selektiert wird</summary>
        public event UpDownListBoxItemSelectionChanged ItemSelection;
        // Properties
        /// <summary>Stellt alle Einträge der UpDownCheckedListBox als Strings zur Verfügung.</summary>
        /// <value>Einträge der UpDownCheckedListBox</value>
        /// <returns>Array mit den Einträgen als String</returns>
        public string[] ItemsRange {
            // Builds a snapshot by calling ToString on each item in list order; an empty list
            // gives an empty array.
            get{
                string[] items = new string[_UpDownListBoxControl.Items.Count];
                for ( int i = 0; i < _UpDownListBoxControl.Items.Count; i++ ) {
                    items[i] = _UpDownListBoxControl.Items[i].ToString();
                }

                return items;
            }
            set{
                // pItemsListChanged does not read its arguments, so after replacing the whole list
                // it is called with null to refresh the buttons at once.
                _UpDownListBoxControl.Items.Clear();
                _UpDownListBoxControl.Items.AddRange( value );
                pItemsListChanged( null, null );
            }
        }
        /// <summary>Stellt den Bereich der IUpDownListBoxItem für den CheckedListBoxControl zur Verfügung.</summary>
        /// <value>IUpDownListBoxItem</value>
        /// <returns>Array mit IUpDownListBoxItem</returns>
        public IUpDownListBoxItem[] ItemsObjectRange {
            get {
                IUpDownListBoxItem[] items = new IUpDownListBoxItem[_UpDownListBoxControl.Items.Count];
                for ( int i = 0; i < _UpDownListBoxControl.Items.Count; i++ ) {
                    // Items whose Value is not an IUpDownListBoxItem come back as null entries, so
                    // the array length still equals Count.
                    items[i] = _UpDownListBoxControl.Items[i].Value as IUpDownListBoxItem;
                }

                return items;

            }
            set {
                _UpDownListBoxControl.Items.Clear();
                _UpDownListBoxControl.Items.AddRange( value );
                pItemsListChanged( null, null );
            }
        }
        /// <summary>Gibt die Anzahl der CheckedListBox Items zurück. Es handelt sich hier um das CheckedListBox Control.</summary>
        /// <value>Anzahl der CheckedListBox Items.</value>
        /// <returns>Anzahl der CheckedListBox Items.</returns>
        public int Count => _UpDownListBoxControl.Items.Count;
        /// <summary>Gibt von diesem HostControl das aktuelle SelectedValue als String zurück.</summary>
        /// <returns>(string)</returns>
        public string SelectedValue => cyrivo.helper.String.IfNull( _UpDownListBoxControl.SelectedValue );
        /// <summary>Gibt von diesem HostControl das aktuelle SelectedItem zurück.</summary>
        /// <returns>(SelectedItem)</returns>
        public IUpDownListBoxItem SelectedItem => _UpDownListBoxControl.SelectedItem as IUpDownListBoxItem;
        /// <summary>Die Maxiamle anzahl der EIntraege in UpDownCheckedListBox</summary>
        public int MaxItemsCount {
            get { return _MaxItemsCount; }
            set {
                // Changing the limit re-evaluates the Add button at once; _MaxItemsCount starts at
                // 0, so until a limit is set the Add button stays disabled.
                _MaxItemsCount = value;
                pSetBarButtonAddBehavior();
            }
        }
        /// <summary>
        /// Upper bound on the item count, read by pSetBarButtonAddBehavior and both AddItem
        /// overloads.
        /// </summary>
        private int _MaxItemsCount;
        private bool _EnableButtonAdd = true;
        [DefaultValue( true )]
        public bool EnableButtonAdd {
            get { return _EnableButtonAdd; }
            set {
                _EnableButtonAdd = value;
                pSetBarButtonAddBehavior();
            }
        }
        /// <summary>Gibt an ob der AddButton angezeigt wird.</summary>
        [DefaultValue( true )]
        public bool ShowButtonAdd {
            // Only Never counts as hidden; any other visibility reports true.
            get { return _BarButtonAdd.Visibility != BarItemVisibility.Never; }
            set { _BarButtonAdd.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }
        /// <summary>Gibt an ob der RemoveButton angezeigt wird.</summary>
        [DefaultValue( true )]
        public bool ShowButtonRemove {
            get { return _BarButtonDel.Visibility != BarItemVisibility.Never; }
            set { _BarButtonDel.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }
        // Methodes
        private void pUpDownHandler( IEnumerable<int> indexes, Func<int, int> getNextIndex ) {

            // Item objects are captured first because indices go stale as soon as the first item
            // moves; later steps look each item up again with IndexOf.
            List<CheckedListBoxItem> baseObjects = new List<CheckedListBoxItem>();
            foreach ( int index in indexes ) {
                baseObjects.Add( _UpDownListBoxControl.Items[index] );
            }

            // workedItems holds the items already handled in this pass, and an item only moves if
            // its target slot holds none of them. Example for Up with rows 2 and 3 selected: the
            // item at 2 moves to 1, then the item now at 3 targets 2, which holds the unselected
            // former row 1, so it moves as well and both end one row higher.
            List<CheckedListBoxItem> workedItems = new List<CheckedListBoxItem>();
            foreach ( CheckedListBoxItem item in baseObjects ) {
                workedItems.Add( item );
                int curIndex = _UpDownListBoxControl.Items.IndexOf( item );
                // The target index is passed through pCaptureIndex with the bounds 0 and Count-1
                // before it is used.
                int nextIndex = pCaptureIndex( getNextIndex( curIndex ), 0, _UpDownListBoxControl.Items.Count - 1 );
                if ( !workedItems.Contains( _UpDownListBoxControl.Items[nextIndex] ) ) {
                    // Remove followed by Insert shifts the neighbour into the vacated slot, which
                    // swaps the two rows.
                    _UpDownListBoxControl.Items.RemoveAt( curIndex );
                    _UpDownListBoxControl.Items.Insert( nextIndex, item );
                    _UpDownListBoxControl.SelectedIndex = nextIndex;
                }
            }

            // Moving rows disturbs the selection, so it is cleared and each moved item is
            // reselected at its new index.
            _UpDownListBoxControl.UnSelectAll();
            foreach ( CheckedListBoxItem item in baseObjects ) {
                _UpDownListBoxControl.SetSelected( _UpDownListBoxControl.Items.IndexOf( item ), true );
            }
        }
        /// <summary>
        /// Passes index by ref to the Numeric.Capture helper with the given bounds and returns the
        /// value it leaves there.
        /// </summary>
        private int pCaptureIndex( int index, int minValue, int maxValue ) {
            cyrivo.helper.Numeric.Capture( ref index, minValue, maxValue );
            return index;
        }
        private void pBarButtonUpItemClick( object sender, ItemClickEventArgs e ) {
            // Only the first selected index is checked, with the same offset the move will use.
            if ( !pMoveableItem( (int targetIndex) => {
                return targetIndex - 1;
            } ) ) {
                return;
            }

            // Ascending order handles the topmost selected item first, which the workedItems check
            // relies on to keep a selected block together.
            pUpDownHandler( _UpDownListBoxControl.SelectedIndices.OrderBy( i => i ),(int index) => {
                return index - 1;
            } );

            // ButtonAction is raised only after the move and with fresh args, so a handler cannot
            // cancel Up or Down.
            if ( ButtonAction != null ) ButtonAction.Invoke( sender, new UpDownListBoxButtonEventArgs( UpDownListBoxButton.Up ) );
        }
        private void pBarButtonDownItemClick( object sender, ItemClickEventArgs e ) {
            if ( !pMoveableItem( (int targetIndex) => {
                return targetIndex + 1;
            } ) ) {
                return;
            }

            // Mirrors Up: descending order moves the lowest selected item first.
            pUpDownHandler( _UpDownListBoxControl.SelectedIndices.OrderByDescending( i => i ), ( int index) => {
                return index + 1;
            } );

            if ( ButtonAction != null ) ButtonAction.Invoke( sender, new UpDownListBoxButtonEventArgs( UpDownListBoxButton.Down ) );
        }
        /// <summary>
        /// Returns false when nothing is selected, when the first selected index is protected, or
        /// when its target is. With ProtectedItemsCount 2 and row 2 selected, Up targets row 1,
        /// which is protected, so nothing moves.
        /// </summary>
        private bool pMoveableItem( Func<int, int> getTargetIndex ) {
            if ( _UpDownListBoxControl.SelectedIndices.Count == 0 ) {
                return false;
            }

            int selIndex = _UpDownListBoxControl.SelectedIndices[0];
            if ( pProtectedIndex( selIndex ) ) {
                return false;
            }

            if ( pProtectedIndex( getTargetIndex( selIndex ) ) ) {
                return false;
            }
            return true;
        }
        private void pBarButtonAddItemClick( object sender, ItemClickEventArgs e ) {
            // The handler sees the args before anything changes; setting Cancel or leaving NewItem
            // null stops the add.
            var args = new UpDownListBoxButtonEventArgs( UpDownListBoxButton.Add );
            if ( ButtonAction != null ) ButtonAction( sender, args );
            if ( args.Cancel || args.NewItem == null ) {
                return;
            }

            // AddItem still applies its Editable and limit checks, so a supplied item can be
            // dropped without notice.
            this.AddItem(args.NewItem);
        }
        /// <summary>Fügt einen String welcher als Parameter dient zur Liste hinzu.</summary>
        public void AddItem(string item) {
            // Adding is tied to Editable: with Editable false, the default, nothing is added.
            if ( !_Editable ) {
                return;
            }
            if ( Count == MaxItemsCount ) { 
                return; 
            }
            // Selecting the new item raises SelectedIndexChanged, which updates the buttons and,
            // when editable, opens the editor on it. Nothing is added when Count has reached
            // MaxItemsCount exactly.
            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add( item );
        }
        /// <summary>Fügt ein <see cref="IUpDownListBoxItem">IUpDownListBoxItem</see> Item welches als Parameter dient zur Liste hinzu.</summary>
        public void AddItem( IUpDownListBoxItem item ) {
            // Same checks as the string overload, then the item object is added and selected.
            if ( !_Editable ) {
                return;
            }
            if ( Count == MaxItemsCount ) {
                return;
            }
            _UpDownListBoxControl.SelectedIndex = _UpDownListBoxControl.Items.Add( item );
        }
        private void pBarButtonDelItemClick( object sender, ItemClickEventArgs e ) {
            var args = new UpDownListBoxButtonEventArgs( UpDownListBoxButton.Remove );
            // Remove raises ButtonAction before deleting, and a handler can veto the deletion with
            // Cancel.
            if ( ButtonAction != null ) ButtonAction( sender, args );
            if ( args.Cancel ) return;

            // The selected items are copied first because each removal changes SelectedItems, so
            // it cannot be iterated while items are removed.
            var selItems = new object[_UpDownListBoxControl.SelectedItems.Count];
            for ( int i = 0; i < _UpDownListBoxControl.SelectedItems.Count; i++ ) {
                selItems[i] = _UpDownListBoxControl.SelectedItems[i];
            }

            foreach ( var baseObj in selItems ) {
                // Removal is by object, so each copied item is found wherever it sits after
                // earlier removals.
                _UpDownListBoxControl.Items.Remove( baseObj );
            }
        }
        /// <summary>
        /// Number of leading rows that cannot be moved, removed or edited.
        /// </summary>
        private int _ProtectedItemsCount;
        /// <summary>Di Anzahl Eintraege die nicht geloescht oder verschoben werden koennen.</summary>
        [DefaultValue( 0 )]
        public int ProtectedItemsCount {
            get { return _ProtectedItemsCount; }
            set {
                _ProtectedItemsCount = value;
                pSetBarButtonAddBehavior();
            }
        }
        /// <summary>
        /// Protected rows always form a prefix: with a count of 3, indices 0, 1 and 2 are
        /// protected, and so is any negative index. With a count below 1, no index is protected.
        /// </summary>
        private bool pProtectedIndex( int selIndex ) {
            if ( _ProtectedItemsCount < 1 ) {
                return false;
            }

            return selIndex <= _ProtectedItemsCount - 1;
        }
        /// <summary>
        /// Controls in-place editing and whether AddItem accepts new items.
        /// </summary>
        private bool _Editable;
        [DefaultValue( false )]
        public bool Editable {
            get { return _Editable; }
            set {
                _Editable = value;
                // Editing forces single selection because the overlay editor can stand over only
                // one row.
                if ( value ) {
                    _TextEdit.EditValueChanged += new EventHandler( pTextEditValueChanged );
                    _UpDownListBoxControl.SelectionMode = SelectionMode.One;
                }
                else {
                    // A new delegate for the same method compares equal, so this removes the
                    // subscription made above.
                    _TextEdit.EditValueChanged -= new EventHandler( pTextEditValueChanged );
                }

                // At design time the editor is never shown.
                if ( LicenseManager.UsageMode != LicenseUsageMode.Designtime ) {
                    _TextEdit.Visible = value;
                }
                else {
                    _TextEdit.Visible = false;
                }
            }
        }
        /// <summary>
        /// Set while pSetEditorText writes into the editor, so pTextEditValueChanged ignores that
        /// write instead of pushing it back into the item and raising ItemChanged.
        /// </summary>
        private bool _IsEditorTextSetting;
        private void pSetEditorText( int selIndex ) {
            // Protected rows cannot be edited, so the editor is hidden instead of filled.
            if ( pProtectedIndex( selIndex ) ) {
                _TextEdit.Visible = false;
                return;
            }

            try {
                _IsEditorTextSetting = true;
                _TextEdit.EditValue = _UpDownListBoxControl.Items[selIndex].ToString();
                _TextEdit.Visible = true;
                _TextEdit.Focus();
                _TextEdit.SelectAll();
            }
            finally {
                // The finally block resets the flag even if filling or focusing throws, so later
                // user edits are not ignored.
                _IsEditorTextSetting = false;
            }
        }
        private void pTextEditValueChanged( object sender, EventArgs e ) {
            if ( _IsEditorTextSetting ) {
                return;
            }

            // The text is trimmed before storing, so leading and trailing spaces never reach the
            // item.
            string textEditValue = cyrivo.helper.String.IfNull( _TextEdit.EditValue).Trim();
            // IUpDownListBoxItem rows take the text through their EditValue; other rows get it
            // through SetItemValue at the selected index.
            if ( _UpDownListBoxControl.SelectedItem is IUpDownListBoxItem ) {
                ( _UpDownListBoxControl.SelectedItem as IUpDownListBoxItem ).EditValue = textEditValue;
            }
            else {
                _UpDownListBoxControl.SetItemValue( textEditValue, _UpDownListBoxControl.SelectedIndex );
            }

            // An empty value is still stored; it is only flagged through the tooltip.
            _TextEdit.ToolTip = ( textEditValue == "" ) ? "Leere Einträge nicht erlaubt!" : "";

            // ItemChanged carries the selected index and the trimmed text.
            if ( ItemChanged != null ) ItemChanged.Invoke( sender, new UpDownListBoxItemEventArgs( _UpDownListBoxControl.SelectedIndex, textEditValue ) );
        }
        private void pDelegateSelectedIndexChanged() {
            _UpDownListBoxControl.SelectedIndexChanged += (sender, e) => {
                // Editor visibility and button states are updated first, then ItemSelection is
                // raised, and only then is the editor moved and filled.
                pSetEditorVisible();
                pSetBarButtonDelBehavior();
                pSetBarButtonUpBehavior();
                pSetBarButtonDownBehavior();
                if ( ItemSelection != null ) ItemSelection.Invoke( sender, new UpDownListBoxItemEventArgs( _UpDownListBoxControl.SelectedIndex, _UpDownListBoxControl.SelectedValue ) );
                // At run time Remove is enabled only when a row is selected and the first selected
                // row is unprotected, so SelectedIndices[0] exists and that row may be edited.
                if ( _BarButtonDel.Enabled && Editable ) {
                    int selIndex = _UpDownListBoxControl.SelectedIndices[0];
                    pOverlayTextEdit( selIndex );
                    pSetEditorText( selIndex );
                }
            };
        }
        private void pSetEditorVisible() {
            // The editor is visible only when editing is on, a row is selected and the first
            // selected row is not protected.
            _TextEdit.Visible = (_Editable && 
                _UpDownListBoxControl.SelectedIndices.Count > 0 && 
                !pProtectedIndex( _UpDownListBoxControl.SelectedIndices[0] ) );
        }
        private void pOverlayTextEdit( int selIndex ) {
            // GetItemRectangle gives the row bounds in list coordinates; the list sits at 0,0 in
            // the designer layout, so those bounds serve directly as the editor's place.
            Rectangle rect = _UpDownListBoxControl.GetItemRectangle( selIndex );
            _TextEdit.Location = rect.Location;
            _TextEdit.Size = rect.Size;
        }
        /// <summary>
        /// Refreshes every toolbar button; also called directly with null arguments after a bulk
        /// replacement.
        /// </summary>
        private void pItemsListChanged( object sender, ListChangedEventArgs e ) {
            pSetBarButtonAddBehavior();
            pSetBarButtonDelBehavior();
            pSetBarButtonUpBehavior();
            pSetBarButtonDownBehavior();
        }
        private void pSetBarButtonDelBehavior() {
            // Skipped at design time, so the designer shows the buttons as set in
            // InitializeComponent.
            if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime ) return;

            _BarButtonDel.Enabled = _UpDownListBoxControl.SelectedIndices.Count > 0;
            if ( _UpDownListBoxControl.SelectedIndices.Count > 0 ) {
                // Only the first selected row is checked; a protected first row returns early with
                // its own hint.
                if ( pProtectedIndex( _UpDownListBoxControl.SelectedIndices[0] ) ) {
                    _BarButtonDel.Enabled = false;
                    _BarButtonDel.Hint = "Nicht möglich: Dieser Eintrag darf nicht gelöscht werden";
                    return;
                }
                else {
                    _BarButtonDel.Enabled = true;
                }
            }
            else {
                _BarButtonDel.Enabled = false;
            }

            _BarButtonDel.Hint = (_BarButtonDel.Enabled) ? "Markierte Einträge löschen" : "Nicht möglich: Kein Eintrag ausgewählt";
        }
        private void pSetBarButtonUpBehavior() {
            if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime ) return;

            // Up is blocked when the first selected row is protected, is already at the top, or
            // sits just below a protected row. Example with ProtectedItemsCount 2: selecting row 2
            // disables Up because row 1 is protected.
            if ( _UpDownListBoxControl.SelectedIndices.Count > 0 ) {
                if ( pProtectedIndex( _UpDownListBoxControl.SelectedIndices[0] ) ) {
                    _BarButtonUp.Enabled = false;
                    _BarButtonUp.Hint = "Nicht möglich: Dieser Eintrag kann nicht verschoben werden";
                    return;
                }
                else {
                    if ( _UpDownListBoxControl.SelectedIndices[0] == 0 ) {
                        _BarButtonUp.Enabled = false;
                        _BarButtonUp.Hint = "Nach vor";
                        return;
                    }
                    else if ( _UpDownListBoxControl.SelectedIndices[0] == 0 || pProtectedIndex( _UpDownListBoxControl.SelectedIndices[0] - 1 ) ) {
                        _BarButtonUp.Enabled = false;
                        _BarButtonUp.Hint = "Nicht möglich: Dieser Eintrag kann nicht verschoben werden";
                        return;
                    }
                    _BarButtonUp.Enabled = true;
                }
            }
            else {
                _BarButtonUp.Enabled = false;
            }

            _BarButtonUp.Hint = (_BarButtonUp.Enabled) ? "Nach vor" : "Nicht möglich: Kein Eintrag ausgewählt";
        }
        private void pSetBarButtonDownBehavior() {
            if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime ) return;

            if ( _UpDownListBoxControl.SelectedIndices.Count > 0 ) {
                // Down looks at the last entry of SelectedIndices. Its successor needs no
                // protection check, because protected rows form a prefix, so any row after an
                // unprotected one is unprotected too.
                if ( pProtectedIndex( _UpDownListBoxControl.SelectedIndices[_UpDownListBoxControl.SelectedIndices.Count - 1] ) ) {
                    _BarButtonDown.Enabled = false;
                    _BarButtonDown.Hint = "Nicht möglich: Dieser Eintrag kann nicht verschoben werden";
                    return;
                }
                else {
                    // Down is disabled when that row is already the last item.
                    if ( _UpDownListBoxControl.SelectedIndices[_UpDownListBoxControl.SelectedIndices.Count - 1] == _UpDownListBoxControl.Items.Count - 1 ) {
                        _BarButtonDown.Enabled = false;
                        _BarButtonDown.Hint = "Zurück";
                        return;
                    }
                    _BarButtonDown.Enabled = true;
                }
            }
            else {
                _BarButtonDown.Enabled = false;
            }

            _BarButtonDown.Hint = (_BarButtonDown.Enabled) ? "Zurück" : "Nicht möglich: Kein Eintrag ausgewählt";
        }
        private void pSetBarButtonAddBehavior() {
            if ( LicenseManager.UsageMode == LicenseUsageMode.Designtime ) return;

            // With EnableButtonAdd off, the button is disabled whatever the limit and has no hint.
            if ( !this.EnableButtonAdd ) {
                _BarButtonAdd.Enabled = false;
                _BarButtonAdd.Hint = "";
                return;
            }
            // Add is enabled only below the limit: with MaxItemsCount 5, four items keep Add
            // enabled and a fifth disables it.
            _BarButtonAdd.Enabled = _UpDownListBoxControl.Items.Count < this.MaxItemsCount;
            _BarButtonAdd.Hint = (_BarButtonAdd.Enabled) ? "Einen neuen Eintrag hinzufügen" : "Nicht möglich: Es können maximal " + this.MaxItemsCount + " Einträge angeführt werden.";
        }
        private void pDelegateItemCheck() {
            // The check event is forwarded with EventArgs.Empty, so subscribers learn that a check
            // changed but not which item or state; they can read CheckedItems.
            _UpDownListBoxControl.ItemCheck += delegate( object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e ){
                if ( ItemCheck != null ) ItemCheck( sender, EventArgs.Empty );
            };
        }
        /// <summary>Diese Proberty dient zum Weiterreichen das aktuell aktiviertes UpDownCheckedListBox Item als String</summary>
        /// <returns>Gibt das aktuell aktivierte CheckedListBox Control(CheckBox) als String wieder.</returns>
        public string[] CheckedItems {
            get {
                // Each checked item is turned into text with ToString, in the order CheckedItems
                // returns them.
                string[] checkedItems = new string[_UpDownListBoxControl.CheckedItems.Count];
                for ( int i = 0; i < _UpDownListBoxControl.CheckedItems.Count; i++) {
                    checkedItems[i] = _UpDownListBoxControl.CheckedItems[i].ToString();
                }

                return checkedItems;
            }
            set {
                // All checks are cleared first, so strings that match no item leave nothing
                // checked for them.
                _UpDownListBoxControl.UnCheckAll();
                int firstItemIndex = -1;
                foreach ( string item in value ) {
                    int index = _UpDownListBoxControl.FindStringExact( item );
                    // firstItemIndex ends up as the first found index, because while it is -1 an
                    // unmatched string assigns -1 again. For {"x", "b"} with "b" at row 3, "x" is
                    // skipped and row 3 is checked and selected.
                    if ( firstItemIndex == -1 ) firstItemIndex = index;
                    if ( index > -1 ) {
                        _UpDownListBoxControl.SetItemChecked( index, true );
                    }
                }
                if ( firstItemIndex != -1 ) {
                    // Selecting the first match raises SelectedIndexChanged, which refreshes the
                    // buttons and the editor.
                    _UpDownListBoxControl.SetSelected( firstItemIndex, true );
                }
            }
        }
        /// <summary>Gibt die Anzahl der angehakten Einträge zurück.</summary>
        public int CheckedItemsCount {
            get { return _UpDownListBoxControl.CheckedItems.Count; }
        }
        // Designer
        private IContainer components;
        /// <summary>
        /// Holds all items; allowChangeCheck is set on it in the constructor.
        /// </summary>
        private CYRIVOCheckedListBoxControl _UpDownListBoxControl;
        /// <summary>
        /// Standalone dock on the right that hosts _ToolBar; its designer width of 35 is the offset
        /// used in the Resize handler.
        /// </summary>
        private StandaloneBarDockControl _BarDockControl;
        private BarManager _BarManager;
        private Bar _ToolBar;
        private BarButtonItem _BarButtonUp;
        private BarButtonItem _BarButtonDown;
        private BarButtonItem _BarButtonAdd;
        /// <summary>
        /// The four default dock controls have zero size; the toolbar is placed in _BarDockControl
        /// instead.
        /// </summary>
        private BarDockControl barDockControl1;
        private BarDockControl barDockControl2;
        private BarDockControl barDockControl3;
        private BarDockControl barDockControl4;
        private BarButtonItem _BarButtonDel;
        private ImageCollection _ImageCollection;
        /// <summary>
        /// Editor laid over the selected row when Editable; InitializeComponent sets its MaxLength
        /// to 20 and its firing mode to Buffered.
        /// </summary>
        private TextEdit _TextEdit;
        private ToolTipController _ToolTipController;
        protected override void Dispose( bool disposing ) {
            // Disposes the components container, which holds the BarManager, ImageCollection and
            // ToolTipController created with it.
            if ( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Designer layout: the list starts with one sample item, the buttons map to images by
        /// ImageIndex, and _TextEdit is added to Controls first so it stays in front of the list it
        /// overlays.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager( typeof( UCUpDownCheckedListBox ) );
            this._UpDownListBoxControl = new CYRIVOCheckedListBoxControl();
            this._BarDockControl = new StandaloneBarDockControl();
            this._BarManager = new BarManager( this.components );
            this._ToolBar = new Bar();
            this._BarButtonUp = new BarButtonItem();
            this._BarButtonDown = new BarButtonItem();
            this._BarButtonDel = new BarButtonItem();
            this._BarButtonAdd = new BarButtonItem();
            this.barDockControl1 = new BarDockControl();
            this.barDockControl2 = new BarDockControl();
            this.barDockControl3 = new BarDockControl();
            this.barDockControl4 = new BarDockControl();
            this._ImageCollection = new ImageCollection( this.components );
            this._TextEdit = new TextEdit();
            this._ToolTipController = new ToolTipController( this.components );
            ( (ISupportInitialize)this._UpDownListBoxControl ).BeginInit();
            ( (ISupportInitialize)this._BarManager ).BeginInit();
            ( (ISupportInitialize)this._ImageCollection ).BeginInit();
            ( (ISupportInitialize)this._TextEdit.Properties ).BeginInit();
            this.SuspendLayout();
            // _UpDownListBoxControl
            this._UpDownListBoxControl.Dock = DockStyle.Fill;
            this._UpDownListBoxControl.Items.AddRange( new CheckedListBoxItem[] {
                new CheckedListBoxItem( "1. Eintrag" ) } );
            this._UpDownListBoxControl.Location = new Point( 0, 0 );
            this._UpDownListBoxControl.Name = "_UpDownListBoxControl";
            this._UpDownListBoxControl.ShowToolTips = false;
            this._UpDownListBoxControl.Size = new Size( 237, 323 );
            this._UpDownListBoxControl.TabIndex = 0;
            this._UpDownListBoxControl.TabStop = false;
            // _BarDockControl
            this._BarDockControl.CausesValidation = false;
            this._BarDockControl.Dock = DockStyle.Right;
            this._BarDockControl.IsVertical = true;
            this._BarDockControl.Location = new Point( 237, 0 );
            this._BarDockControl.Margin = new Padding( 4 );
            this._BarDockControl.Name = "_BarDockControl";
            this._BarDockControl.Size = new Size( 35, 323 );
            this._BarDockControl.Text = "_BarDockControl";
            // _BarManager
            this._BarManager.AllowCustomization = false;
            this._BarManager.AllowMoveBarOnToolbar = false;
            this._BarManager.AllowQuickCustomization = false;
            this._BarManager.Bars.AddRange( new Bar[] {
                this._ToolBar } );
            this._BarManager.DockControls.Add( this.barDockControl1 );
            this._BarManager.DockControls.Add( this.barDockControl2 );
            this._BarManager.DockControls.Add( this.barDockControl3 );
            this._BarManager.DockControls.Add( this.barDockControl4 );
            this._BarManager.DockControls.Add( this._BarDockControl );
            this._BarManager.Form = this;
            this._BarManager.Images = this._ImageCollection;
            this._BarManager.Items.AddRange( new BarItem[] {
                this._BarButtonUp,
                this._BarButtonDown,
                this._BarButtonAdd,
                this._BarButtonDel } );
            this._BarManager.MaxItemId = 26;
            this._BarManager.ToolTipController = this._ToolTipController;
            // _ToolBar
            this._ToolBar.BarItemVertIndent = 5;
            this._ToolBar.BarName = "Tools";
            this._ToolBar.DockCol = 0;
            this._ToolBar.DockRow = 0;
            this._ToolBar.DockStyle = BarDockStyle.Standalone;
            this._ToolBar.FloatLocation = new Point( 96, 205 );
            this._ToolBar.LinksPersistInfo.AddRange( new LinkPersistInfo[] {
                new LinkPersistInfo( this._BarButtonUp ),
                new LinkPersistInfo( this._BarButtonDown ),
                new LinkPersistInfo( this._BarButtonDel ),
                new LinkPersistInfo( this._BarButtonAdd ) } );
            this._ToolBar.OptionsBar.AllowQuickCustomization = false;
            this._ToolBar.OptionsBar.DisableCustomization = true;
            this._ToolBar.OptionsBar.DrawBorder = false;
            this._ToolBar.OptionsBar.DrawDragBorder = false;
            this._ToolBar.OptionsBar.UseWholeRow = true;
            this._ToolBar.StandaloneBarDockControl = this._BarDockControl;
            this._ToolBar.Text = "Tools";
            // _BarButtonUp
            this._BarButtonUp.Caption = "Reihenfolge ändern";
            this._BarButtonUp.Hint = "Markierte Einträge nach vorn reihen";
            this._BarButtonUp.Id = 4;
            this._BarButtonUp.ImageIndex = 1;
            this._BarButtonUp.Name = "_BarButtonUp";
            this._BarButtonUp.ItemClick += new ItemClickEventHandler( this.pBarButtonUpItemClick );
            // _BarButtonDown
            this._BarButtonDown.Caption = "Reihenfolge ändern";
            this._BarButtonDown.Hint = "Markierte Einträge nach hinten reihen";
            this._BarButtonDown.Id = 5;
            this._BarButtonDown.ImageIndex = 0;
            this._BarButtonDown.Name = "_BarButtonDown";
            this._BarButtonDown.ItemClick += new ItemClickEventHandler( this.pBarButtonDownItemClick );
            // _BarButtonDel
            this._BarButtonDel.Caption = "Entfernen";
            this._BarButtonDel.Enabled = false;
            this._BarButtonDel.Id = 25;
            this._BarButtonDel.ImageIndex = 3;
            this._BarButtonDel.Name = "_BarButtonDel";
            this._BarButtonDel.ItemClick += new ItemClickEventHandler( this.pBarButtonDelItemClick );
            // _BarButtonAdd
            this._BarButtonAdd.Caption = "Hinzufügen";
            this._BarButtonAdd.Id = 7;
            this._BarButtonAdd.ImageIndex = 2;
            this._BarButtonAdd.Name = "_BarButtonAdd";
            this._BarButtonAdd.ItemClick += new ItemClickEventHandler( this.pBarButtonAddItemClick );
            // barDockControl1
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = DockStyle.Top;
            this.barDockControl1.Location = new Point( 0, 0 );
            this.barDockControl1.Margin = new Padding( 4 );
            this.barDockControl1.Size = new Size( 272, 0 );
            // barDockControl2
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = DockStyle.Bottom;
            this.barDockControl2.Location = new Point( 0, 323 );
            this.barDockControl2.Margin = new Padding( 4 );
            this.barDockControl2.Size = new Size( 272, 0 );
            // barDockControl3
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = DockStyle.Left;
            this.barDockControl3.Location = new Point( 0, 0 );
            this.barDockControl3.Margin = new Padding( 4 );
            this.barDockControl3.Size = new Size( 0, 323 );
            // barDockControl4
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = DockStyle.Right;
            this.barDockControl4.Location = new Point( 272, 0 );
            this.barDockControl4.Margin = new Padding( 4 );
            this.barDockControl4.Size = new Size( 0, 323 );
            // _ImageCollection
            this._ImageCollection.ImageStream = (ImageCollectionStreamer)resources.GetObject( "_ImageCollection.ImageStream" );
            this._ImageCollection.Images.SetKeyName( 0, "ArrowDown" );
            this._ImageCollection.Images.SetKeyName( 1, "ArrowUp" );
            this._ImageCollection.Images.SetKeyName( 2, "Add" );
            this._ImageCollection.Images.SetKeyName( 3, "Delete" );
            // _TextEdit
            this._TextEdit.Location = new Point( 146, 284 );
            this._TextEdit.MenuManager = this._BarManager;
            this._TextEdit.Name = "_TextEdit";
            this._TextEdit.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
            this._TextEdit.Properties.HideSelection = false;
            this._TextEdit.Properties.MaxLength = 20;
            this._TextEdit.Properties.NullValuePrompt = "<Leere Einträge nicht erlaubt!>";
            this._TextEdit.Properties.NullValuePromptShowForEmptyValue = true;
            this._TextEdit.Size = new Size( 78, 22 );
            this._TextEdit.TabIndex = 5;
            this._TextEdit.Visible = false;
            // UCUpDownCheckedListBox
            this.AutoScaleDimensions = new SizeF( 7F, 16F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add( this._TextEdit );
            this.Controls.Add( this._UpDownListBoxControl );
            this.Controls.Add( this._BarDockControl );
            this.Controls.Add( this.barDockControl3 );
            this.Controls.Add( this.barDockControl4 );
            this.Controls.Add( this.barDockControl2 );
            this.Controls.Add( this.barDockControl1 );
            this.Name = "UCUpDownCheckedListBox";
            this.Size = new Size( 272, 323 );
            ( (ISupportInitialize)this._UpDownListBoxControl ).EndInit();
            ( (ISupportInitialize)this._BarManager ).EndInit();
            ( (ISupportInitialize)this._ImageCollection ).EndInit();
            ( (ISupportInitialize)this._TextEdit.Properties ).EndInit();
            this.ResumeLayout( false );
        }
    }
}
