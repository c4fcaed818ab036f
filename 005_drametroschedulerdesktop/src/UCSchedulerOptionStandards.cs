/*
 * A DevExpress options panel that lists scheduler resources (therapists and rooms) and edits the
 * selected one's name, color, default appointment type, default duration and default partner
 * resource. OnFirstLoad fills _UpDownListBox from LCDBMinister.CollLCResourceSetting and hooks its
 * events; each selection runs pLBItemSelection, which copies the resource into the editors while
 * _IsLoading is set. The editor change handlers write back to the selected LCResource. Changes are
 * committed through LCDBMinister.CommitChanges when the selection moves, when a list item changes,
 * after a reorder and on each rename. Scheduler must be assigned before the first load because its
 * Storage feeds the appointment type editor.
 */
using DevExpress.Utils.Drawing;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using drametro.scheduler;
using drametro.ctrl;
using devx.ctrl;
using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.UI;
using drametro.repository;
using drametro.helper;
using DevExpress.Utils.Design;
using DevExpress.XtraEditors.Repository;

namespace drametro.scheduler.desktop {
	public class UCSchedulerOptionStandards:XtraUserControl
	{
		/// <summary>
		/// Name of the selected resource as it was when it was selected; pTextEditNameChanged
		/// restores it when the text is cleared or left unchanged.
		/// </summary>
		private string _OriginalResName;
		/// <summary>
		/// True while pLBItemSelection fills the editors, so the change handlers do not write those
		/// values back into the resource.
		/// </summary>
		private bool _IsLoading = false;
		
		public UCSchedulerOptionStandards() {
			InitializeComponent();
			// Session-dependent setup is skipped in the designer, where only InitializeComponent
			// runs.
			if( DesignTimeTools.IsDesignMode ) return;
			_NotePanelStandards.Text =
				" ● Die Darstellung kann pro Benutzer individuell gewählt werden.\n" +
				" ● Reihe die Ressourcen mit dem Auf/Ab Pfeil."
			;
			if( LCSession.CurrentSession.CalendarUser.IsAdmin )
				_NotePanelStandards.Text += "\n ● Füge einen weiteren Raum oder ein Gerät hinzu. Eine neue Therapeutin muss zuerst in der Administration aufgenommen werden.";
			// Sicherstellen, dass der Text immer sichtbar ist.
			_LabelTextEditName.Resize += ( s, e ) => { 
				// Keeps the bottom-docked settings group below the wrapping name hint: with the
				// designer values 298 - (32 + 16 + 2 + 12) gives a height of 236.
				_GroupOwnRes.Height = _GroupPanel.Height - ( _LabelTextEditName.Bottom + _LabelTextEditName.Margin.Bottom + 12 );
			};
			// Both hint labels size vertically as their text wraps, so each resize restacks the
			// controls below them.
			_LabelTerminTyp.Resize += pResize;
			_LabelTerminDauer.Resize += pResize;
		}

		// Aus Performance-Gründen (Flickern) Methoden direkt auf den Control anwenden
		private void pResize( object sender, EventArgs e ) {
			// Each control is placed under the previous label's bottom plus a 12 pixel gap; with
			// _LabelTerminTyp at 26 and height 16, the combo lands at 42 + 2 + 12 = 56 and its
			// caption at 58.
			_ComboBoxTerminDauer.Top = _LabelTerminTyp.Bottom + _LabelTerminTyp.Margin.Bottom +12;
			_LabelStandardDauer.Top = _ComboBoxTerminDauer.Top + 2;
			_LabelTerminDauer.Top = _ComboBoxTerminDauer.Bottom + _ComboBoxTerminDauer.Margin.Bottom + _LabelTerminDauer.Margin.Top;
			_ResourceComboBox.Top = _LabelTerminDauer.Bottom + _LabelTerminDauer.Margin.Bottom +12;
			_LabelStandardResource.Top = _ResourceComboBox.Top + 2;
			_LabelResource.Top = _ResourceComboBox.Bottom + _ResourceComboBox.Margin.Bottom + _LabelResource.Margin.Top;
		}

		#region Properties

		/// <summary>
		/// Must be set before OnFirstLoad, since pInitializeAppmtLabels reads Scheduler.Storage.
		/// </summary>
		public SchedulerControl Scheduler { get; set; }

		#endregion
		#region First load

		protected override void OnFirstLoad() {
			if( DesignTimeTools.IsDesignMode ) return;

			// The list box and the appointment labels must be ready before SelectFirst, because
			// the selection handler reads both.
			pInitializeUpDownListBox();
			pInitializeAppmtLabels();

			_UpDownListBox.SelectFirst();
		}

		private void pInitializeUpDownListBox() {
			
			_UpDownListBox.BorderStyle = BorderStyle.None;
			_UpDownListBox.Editable = false;

			// Tool Tips für Buttons initialisieren
			_UpDownListBox.SuperTipButtonAdd = pGetAddRaumSuperTT();
			_UpDownListBox.SuperTipButtonRemove = pGetDeleteRaumSuperTT();
			// Sets the prepared items array, with the inactive entries placed first.
			_UpDownListBox.ItemsObjectRange = pGetResourceSettingDataSource();
			
			// Commits pending edits of the old resource before the selection moves on.
			_UpDownListBox.SelectedIndexChanging += pSelectedIndexChanging;
			_UpDownListBox.ItemSelection += pLBItemSelection;
			_UpDownListBox.ItemChanged += pItemChanged;
			_UpDownListBox.ButtonAction += pLBButtonAction;
		}

		/// <summary>
		/// Builds the list in two passes over the same settings: the first takes the inactive ones,
		/// the second the active ones, each filtered the same way. The count from the first pass
		/// becomes ProtectedItemsCount, so the inactive entries sit at the top and the reordering
		/// in pLBButtonAction leaves them out.
		/// </summary>
		private IUpDownListBoxItem[] pGetResourceSettingDataSource() {
			// User (or impersonate user) access rights
			bool isAdmin     = LCSession.CurrentSession.CalendarUser.IsAdmin;

			var colItems = new List<ResourceSettingListBoxItem>();
			var rscSettingColl = LCDBMinister.CollLCResourceSetting;
			int protectedCount = 0;
			for( int i = 0; i < rscSettingColl.Count; i++ ) {
				if( rscSettingColl[ i ].Aktiv ) continue;
				// Non-admins only get room resources; therapist resources are skipped for them.
				if( isAdmin == false && rscSettingColl[ i ].Resource.IsRoom == false )
					continue;
				if(
					rscSettingColl[ i ].IsReadableByCurrentUser == false
					)
					continue;
				colItems.Add( new ResourceSettingListBoxItem( rscSettingColl[ i ] ) );
				protectedCount++;
			}
			// For example, two readable inactive settings give ProtectedItemsCount 2, so list
			// indexes 0 and 1 are never renumbered.
			_UpDownListBox.ProtectedItemsCount = protectedCount;
			for( int i = 0; i < rscSettingColl.Count; i++ ) {
				if( rscSettingColl[ i ].Aktiv == false ) continue;
				if( isAdmin == false && rscSettingColl[ i ].Resource.IsRoom == false )
					continue;
				if(
					rscSettingColl[ i ].IsReadableByCurrentUser == false
					)
					continue;
				colItems.Add( new ResourceSettingListBoxItem( rscSettingColl[ i ] ) );
			}
			// The list is copied into an array because ItemsObjectRange takes an array.
			var objArr = new ResourceSettingListBoxItem[ colItems.Count ];
			colItems.CopyTo( objArr );
			
			return objArr;
		}
		
		private SuperToolTip pGetAddRaumSuperTT() {
			SuperToolTip superTT = new SuperToolTip();
			superTT.Items.Add( new ToolTipTitleItem{ Text = "Raum oder Gerät hinzufügen" } );
			superTT.Items.Add( new ToolTipItem{ Text = "Es können weitere Resourcen hinzugefügt werden.", LeftIndent = 6 } );
			return superTT;
		}
		private SuperToolTip pGetDeleteRaumSuperTT() {
			// AllowHtmlText is needed so the <b> tag in the hint text is rendered as bold.
			SuperToolTip superTT = new SuperToolTip{ AllowHtmlText = DefaultBoolean.True };
			superTT.Items.Add( new ToolTipTitleItem{ Text = "Raum oder Gerät löschen" } );
			superTT.Items.Add( new ToolTipItem{ Text =
				"Löscht die angezeigte Resource unwiederbringlich\r\n" +
				"\r\n" +
				"<b>Hinweis:</b>\r\n"+
				"Das Löschen ist nicht möglich, wenn für diese Resource bereits Termine vorhanden sind.", LeftIndent = 6 } );
			return superTT;
		}

		private void pInitializeAppmtLabels() {
			// The appointment type items come from the scheduler's storage; pSelectAppointmentType
			// searches these items.
			_AppointmentLabelEdit.Storage = ( DevExpress.XtraScheduler.ISchedulerStorage )Scheduler.Storage;
		}

		#endregion

		private void pResourceComboBoxButtonClick( object sender, ButtonPressedEventArgs e ) {
			// The Delete button clears the choice; pResourceComboBoxChanged then stores 0 as
			// DefaultLCResource.
			if( e.Button.Kind == ButtonPredefines.Delete )
				_ResourceComboBox.SelectedIndex = -1;
		}

		/// <summary>
		/// Null when nothing is selected or the selected item is not a resource setting entry.
		/// </summary>
		private LCResource SelectedResource {
			get {
				if( _UpDownListBox.SelectedItem is ResourceSettingListBoxItem )
					return ( _UpDownListBox.SelectedItem as ResourceSettingListBoxItem ).Resource;
				else
					return null;
			}
		}

		#region Event handlers

		private void pSelectedIndexChanging( object sender, UpDownListBoxItemEventArgs e ) {
			SaveChanges();
		}

		/// <summary>
		/// The optional parameters let the method also be called directly, without an event.
		/// </summary>
		private void pLBItemSelection( object sender = null, UpDownListBoxItemEventArgs e = null ) {
			bool isAdmin     = LCSession.CurrentSession.CalendarUser.IsAdmin;
			bool isSecretary = LCSession.CurrentSession.CalendarUser.IsSecretary;

			LCResource selectedRes = SelectedResource;

			_OriginalResName = null;
			// Das custom colors muss zuerst geleert werden.
			for( int i = 0; i < _ColorResource.Properties.CustomColors.Length; i++ ) _ColorResource.Properties.CustomColors[ i ] = Color.Empty;
			try {
				// Everything from here to finally runs with the change handlers muted; finally
				// clears the flag even if loading throws.
				_IsLoading = true;
				// Buttons Steuerung
				pShowAndEnableButton( isAdmin );

				// Both combos are cleared so values from the previous resource do not remain when
				// the settings group is hidden.
				_ResourceComboBox.SelectedIndex = _AppointmentLabelEdit.SelectedIndex = -1;

				if( selectedRes != null ) {
					bool isThis      = selectedRes.Guid.Equals( LCSession.CurrentSession.CalendarUser.TherapistGuid );
					// Settings are offered for the user's own resource, for secretaries, and for
					// any room.
					bool canSettings = isThis || isSecretary || selectedRes.IsRoom;

					// nur wenn die Ressource die Eigene ist oder der Benutzer die Sekretärin ist dann ist dieser Tab sichtbar
					_GroupOwnRes.Visible = canSettings;

					// The default partner resource is shown to secretaries, and to other users
					// only for therapist resources.
					_LabelResource.Visible = _LabelStandardResource.Visible = _ResourceComboBox.Visible = isSecretary || selectedRes.IsTherapist;

					// Bei Admin und wenn die ausgewählte Resource der Raum ist, dann muss der Text bearbeitbar sein. Ansonsten ReadOnly.
					_TextEditName.ReadOnly = selectedRes.IsRoom == false || isAdmin == false || selectedRes.Aktiv == false;

					// Das ursprüngliche Text ist wichtig anderenfalls wird es während Bedienung aus.
					_TextEditName.EditValue = _OriginalResName = selectedRes.Name;
					{
						// The hint depends on role and resource: admins may rename rooms, and a
						// therapist looking at their own entry is told to rename in the address
						// book.
						if( isAdmin ) {
							if( selectedRes.IsRoom )
								_LabelTextEditName.Text = "Lege den angezeigten Namen und die Farbe des Raumes fest.";
							else {
								if( isThis ) {
									_LabelTextEditName.Text = "Ändere deinen Namen bitte im Adressbuch im Hauptprogramm. Die Farbe kann frei gewählt werden.";
								} else {
									_LabelTextEditName.Text = "Der Therapeuten Name kann nicht geändert werden. Die Farbe kann frei gewählt werden.";
								}
							}
						} else if( isSecretary ) {
							if( selectedRes.IsRoom )
								_LabelTextEditName.Text = "Der Name des Raumes kann nur vom Administrator geändert werden. Die Farbe kann frei gewählt werden.";
							else
								_LabelTextEditName.Text = "Der Therapeuten Name kann nicht geändert werden. Die Farbe kann frei gewählt werden.";
						} else {
							if( selectedRes.IsRoom )
								_LabelTextEditName.Text = "Der Name des Raumes kann nur vom Administrator geändert werden. Die Farbe kann frei gewählt werden.";
							else {
								if( isThis ) {
									_LabelTextEditName.Text = "Ändere deinen Namen bitte im Adressbuch im Hauptprogramm. Die Farbe kann frei gewählt werden.";
								} else {
									_LabelTextEditName.Text = "Der Therapeuten Name kann nicht geändert werden. Die Farbe kann frei gewählt werden.";
								}
							}
						}
					}

					// The stored ARGB integer becomes the editor color and also the first custom
					// palette slot.
					_ColorResource.Color = _ColorResource.Properties.CustomColors[ 0 ] = Color.FromArgb( selectedRes.Color );

					if( canSettings ) {
						pSelectAppointmentType( selectedRes.DefaultAppointmentType );
						// zurücksetzen auf 4 (30 Minuten)
						_ComboBoxTerminDauer.SelectedIndex = 4;
						// Each entry text is parsed to minutes, e.g. "  5 Minuten" to 5; if none
						// equals the stored duration, index 4 ("30 Minuten") stays selected.
						foreach( object item in _ComboBoxTerminDauer.Properties.Items ) {
							int intValue = int.Parse( item.ToString().Replace( "Minuten","" ).Trim() );
							if( intValue == selectedRes.DefaultAppointmentDuration ) {
								_ComboBoxTerminDauer.EditValue = item;
								break;
							}
						}
						// The list is cleared before reloading: rooms get therapists to choose
						// from, therapists get rooms.
						_ResourceComboBox.Properties.Items.Clear();
						if( selectedRes.IsRoom ) {
							_LabelStandardResource.Text = "Standard-Therapeutin:";
							// alle Sekretärinnen können die Raum-Einstellung von allen Therapeuten ändern.
							ResourceComboBoxInitializer.LoadTherapistResources( _ResourceComboBox.Properties, null, PermissionType.ReadOnly );
							_LabelResource.Text = "Automatisch vorgeschlagene Therapeutin des neuen Termins im ausgewählten Raum";
							_LabelTerminTyp.Text = "Automatisch vorgeschlagene Art des neuen Termins im ausgewählten Raum";
							_LabelTerminDauer.Text = "Automatisch vorgeschlagene Dauer des neuen Termins im ausgewählten Raum";
						} else {
							_LabelStandardResource.Text = "Standard-Raum:";
							ResourceComboBoxInitializer.LoadRoomResources( _ResourceComboBox.Properties, null );
							if( isThis ) {
								_LabelResource.Text = "Automatisch vorgeschlagener Raum des neuen Termins";
								_LabelTerminTyp.Text = "Automatisch vorgeschlagene Art des neuen Termins";
								_LabelTerminDauer.Text = "Automatisch vorgeschlagene Dauer des neuen Termins";
							} else {
								_LabelResource.Text = "Automatisch vorgeschlagener Raum des neuen Termins bei der ausgewählten Therapeutin";
								_LabelTerminTyp.Text = "Automatisch vorgeschlagene Art des neuen Termins bei der ausgewählten Therapeutin";
								_LabelTerminDauer.Text = "Automatisch vorgeschlagene Dauer des neuen Termins bei der ausgewählten Therapeutin";
							}
						}
						// Picks the entry whose Oid equals DefaultLCResource; a value of 0 or no
						// match leaves the combo empty.
						foreach( ImageComboBoxItem item in _ResourceComboBox.Properties.Items ) {
							if( ( item.Value as LCResource ).Oid == selectedRes.DefaultLCResource ) {
								_ResourceComboBox.SelectedItem = item;
								break;
							}
						}
					}
				}
			} finally {
				// The flag is cleared before focusing, so edits made after loading are written
				// back.
				_IsLoading = false;
				if( _TextEditName.CanFocus )
					_TextEditName.Focus();
			}
		}

		void pSelectAppointmentType( AppointmentType tType ) {
			// Index 0 is the fallback when no item Id matches the stored type.
			_AppointmentLabelEdit.SelectedIndex = 0;
			foreach( ImageComboBoxItem item in _AppointmentLabelEdit.Properties.Items ) {
				// Item Id and enum are compared as int values.
				if( ( int )( item.Value as UserInterfaceObject ).Id == ( int )tType ) {
					_AppointmentLabelEdit.EditValue = item.Value;
					break;
				}
			}
		}

		private void pTextEditNameChanged( object sender, EventArgs e ) {
			LCResource selectedRes = SelectedResource;
			string newResourceName = drametro.helper.String.IfNull( _TextEditName.EditValue, true );
			// Only non-therapist resources can be renamed, and never while loading.
			if( !_IsLoading && selectedRes != null ) {
				// Therapeuten Ressource sind nicht änderbar.
				if( selectedRes.IsTherapist ) return;
				// Ohne Änderungen
				if( newResourceName == _OriginalResName ) {
					selectedRes.Name = _OriginalResName; // ist wichtig damit der Datenbank-Wert mitgeändert werden und später nicht neu gespeichert wird.
					_UpDownListBox.RefreshDisplay();
					return;
				}
				// Wenn löschen der TextEdit-Value, dann zurücksetzen ( keine Leere Name erlaubt )
				if( newResourceName == "" ) {
					// An empty name is not allowed: the editor and the resource both go back to
					// the name from selection time.
					_TextEditName.EditValue = selectedRes.Name = _OriginalResName;
					return;
				}
				// Raum wird anders benannt			
				selectedRes.Name = newResourceName;
				// A rename is committed at once, unlike the other fields, which wait for
				// SaveChanges.
				LCDBMinister.CommitChanges(); // sofort auf Datenbank schreiben
				_UpDownListBox.RefreshDisplay();
			}
		}

		private void pResourceComboBoxChanged( object sender, EventArgs e ) {
			LCResource selectedRes = SelectedResource;
			if( _IsLoading || selectedRes == null ) return;
			// No selection stores 0, meaning no default partner resource.
			selectedRes.DefaultLCResource = _ResourceComboBox.SelectedItem == null ? 0: ( ( _ResourceComboBox.SelectedItem as ImageComboBoxItem ).Value as LCResource ).Oid;
		}

		private void pAppointmentLabelEditChanged( object sender, EventArgs e ) {
			LCResource selectedRes = SelectedResource;
			if( !_IsLoading && selectedRes != null && _AppointmentLabelEdit.EditValue != null ) {
				// Group is never stored as DefaultAppointmentType for a therapist or a room; the
				// editor is set to Group again and the stored type stays unchanged.
				var appointmentType = ( AppointmentType )( _AppointmentLabelEdit.EditValue as UserInterfaceObject ).Id;
				if( appointmentType == AppointmentType.Group && selectedRes.IsTherapist )
					pSelectAppointmentType( AppointmentType.Group );
				else if( appointmentType == AppointmentType.Group && selectedRes.IsRoom )
					pSelectAppointmentType( AppointmentType.Group );
				else
					selectedRes.DefaultAppointmentType = appointmentType;
			}
		}

		private void pComboBoxTerminDauerChanged( object sender, EventArgs e ) {
			LCResource selectedRes = SelectedResource;
			// Parsed the same way as in pLBItemSelection, e.g. "45 Minuten" becomes 45.
			if( !_IsLoading && selectedRes != null && _ComboBoxTerminDauer.EditValue != null )
				selectedRes.DefaultAppointmentDuration = int.Parse( _ComboBoxTerminDauer.EditValue.ToString().Replace( "Minuten","" ).Trim() );
		}

		private void pColorResourceChanged( object sender, EventArgs e ) {
			LCResource selectedRes = SelectedResource;
			if( !_IsLoading && selectedRes != null && _ColorResource.EditValue != null ) {
				// The color is stored as an ARGB integer, then added to the first empty palette
				// slot unless a slot already holds it.
				selectedRes.Color = _ColorResource.Color.ToArgb();
				for( int i = 0; i < _ColorResource.Properties.CustomColors.Length; i++ ) {
					// existing
					if( _ColorResource.Properties.CustomColors[ i ].Equals( _ColorResource.Color ) )
						break;
					// not existing
					if( _ColorResource.Properties.CustomColors[ i ].Equals( Color.Empty ) ) {
						_ColorResource.Properties.CustomColors[ i ] = _ColorResource.Color;
						break;
					}
				}
			}
		}

		private void pItemChanged( object sender, UpDownListBoxItemEventArgs e ) {
			SaveChanges();
		}

		/// <summary>
		/// Internal so that the hosting form can also commit pending changes.
		/// </summary>
		internal void SaveChanges() {
			LCDBMinister.CommitChanges();
		}

		#endregion
		#region helpers

		private void pShowAndEnableButton( bool isAdmin ) {
			// Enabled
			_UpDownListBox.EnableButtonUpDown = SelectedResource != null;
			_UpDownListBox.EnableButtonAdd = _UpDownListBox.ShowButtonAdd = isAdmin;
			_UpDownListBox.ShowButtonRemove = _UpDownListBox.EnableButtonAdd;
			if( SelectedResource == null )
				_UpDownListBox.EnableButtonRemove = false;
			else {
				// Sichtbar machen --> während pLBItemSelection() wird alles resettet und deswegen muss der Remove Button sichtbar (relevant für Admin).
				_UpDownListBox.EnableButtonRemove = isAdmin && SelectedResource.IsDeletable;
			}
		}

		private void pLBButtonAction( object sender, UpDownListBoxButtonEventArgs e ) {
			if( e.Button == UpDownListBoxButton.Up || e.Button == UpDownListBoxButton.Down ) {
				if( SelectedResource == null ) return;
				for( int i = 0; i < _UpDownListBox.Count; i++ ) {
					// Protected (inactive) entries keep their order; the rest are numbered from 1,
					// e.g. with 2 protected, index 2 gets 1 and index 3 gets 2.
					if( i - _UpDownListBox.ProtectedItemsCount < 0 ) continue;
					var ordered = _UpDownListBox.ItemsObjectRange[ i ] as ResourceSettingListBoxItem;
					ordered.Order = 1 + i - _UpDownListBox.ProtectedItemsCount;
				}
				LCDBMinister.CommitChanges();
			} else if( e.Button == UpDownListBoxButton.Add ) {
				// The new room is created and stored right away, and its list entry is handed back
				// to the list box through e.NewItem.
				LCResourceSetting addedRaum = pAddNewRaumResourceAndSetting( "Neuer Raum" );
				e.NewItem = new ResourceSettingListBoxItem( addedRaum );
			} else if( e.Button == UpDownListBoxButton.Remove ) {
				// Removal stays cancelled unless the delete below succeeds, so the list only drops
				// entries that were actually deleted.
				e.Cancel = true; // remove behandeln wir selbst
				if( SelectedResource == null ) return;
				var resourceSetting = _UpDownListBox.SelectedItem as ResourceSettingListBoxItem;
				if( resourceSetting == null ) return;
				e.Cancel = !pDeleteRaumResourceAndSetting( resourceSetting.ResourceSettingDevice );
			}
		}

		/// <summary>
		/// ReOrganizeSettings runs before the lookup so that the new room already has a setting to
		/// find by its Oid.
		/// </summary>
		private LCResourceSetting pAddNewRaumResourceAndSetting( string name ) {
			var res = LCDBMinister.LCResources.CreateNewLCRoomResource( name );
			var resourceSettingsStore = LCDBMinister.CollLCResourceSetting;
			resourceSettingsStore.ReOrganizeSettings();

			return resourceSettingsStore.ResourceSetting( res.Oid );
		}

		/// <summary>
		/// Undeletable resources are refused with false; otherwise the room leaves both resource
		/// lists, and the resource and its setting are deleted. The result reports whether the
		/// setting ended up deleted.
		/// </summary>
		private bool pDeleteRaumResourceAndSetting( LCResourceSetting resourceAndSettingToDelete ) {
			if( resourceAndSettingToDelete.Resource.IsDeletable == false ) return false;
			// wie beim Hinzufügen (CreateNewLCRoomResource) verlässt der Raum beide Listen der Ressourcen
			LCResource resource = resourceAndSettingToDelete.Resource;
			LCDBMinister.LCResources.LCRoomResources.Remove( resource );
			LCDBMinister.LCResources.Remove( resource );
			resource.Delete();
			resourceAndSettingToDelete.Delete();

			return resourceAndSettingToDelete.IsDeleted;
		}

		/// <summary>
		/// Adapts an LCResourceSetting for the up/down list box; Order and Name go straight to the
		/// underlying setting and resource.
		/// </summary>
		class ResourceSettingListBoxItem: IUpDownListBoxItem {

			public ResourceSettingListBoxItem( LCResourceSetting setting ) {
				ResourceSettingDevice = setting;
			}

			public event EventHandler Changed;

			public LCResourceSetting ResourceSettingDevice { get; }
			public LCResource Resource => ResourceSettingDevice.Resource;

			public int Order {
				get => ResourceSettingDevice.Order;
				set
				{
					// Changed is raised only when the order really changes, so rewriting an equal
					// value stays silent.
					if( ResourceSettingDevice.Order == value ) return;
                    ResourceSettingDevice.Order = value;
					Changed?.Invoke( this, EventArgs.Empty );
				}
			}

			// ResourceSettingDevice kann nicht ersetzt, sondern existiert nur so einmal. wird deswegen hier darauf
			// bearbeitet
			public string Name {
				// The setter discards the value; renaming goes through _TextEditName and
				// pTextEditNameChanged.
				get => ResourceSettingDevice.Resource.Name;

				set
				{
				}
			}

			/// <summary>
			/// The list box's edit value is the resource name, so edits through it are discarded as
			/// well.
			/// </summary>
			public string EditValue {
				get => Name;

				set => Name = value;
			}

			public override string ToString() => Name;
		}

		#endregion
		#region Designer

		private GroupControl _GroupPanel;
		private InfoPanel _NotePanelStandards;
		private PanelControl _PanelDistanceLeft;
		private GALVEFENUpDownListBox _UpDownListBox;
		private TextEdit _TextEditName;
		private LabelControl labelControl1;
		private LabelControl _LabelTextEditName;
		private ColorEdit _ColorResource;
		private LabelControl labelControl5;
		private PanelControl panelControl2;
		private CaptionLabel _CaptionResources;
		private CaptionLabel _CaptionProprties;
		private GroupControl _GroupOwnRes;
		private ComboBoxEdit _ComboBoxTerminDauer;
		private AppointmentLabelEdit _AppointmentLabelEdit;
		private LabelControl _LabelTerminDauer;
		private LabelControl _LabelTerminTyp;
		private LabelControl _LabelResource;
		private LabelControl _LabelStandardDauer;
		private LabelControl _LabelStandardTyp;
		private LabelControl _LabelStandardResource;
		private ImageComboBoxEdit _ResourceComboBox;
		private CaptionLabel _CaptionLabel;
		private IContainer components = null;

		/// <summary>
		/// Frees the designer's component container before the base control.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. The duration entries must keep the form "&lt;number&gt; Minuten",
		/// because the handlers parse them back to integers.
		/// </summary>
		private void InitializeComponent() {
			EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
			SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
			SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
			ComponentResourceManager resources = new ComponentResourceManager( typeof( UCSchedulerOptionStandards ) );
			_GroupPanel = new GroupControl();
			_GroupOwnRes = new GroupControl();
			_ComboBoxTerminDauer = new ComboBoxEdit();
			_AppointmentLabelEdit = new AppointmentLabelEdit();
			_LabelTerminDauer = new LabelControl();
			_LabelTerminTyp = new LabelControl();
			_LabelResource = new LabelControl();
			_LabelStandardDauer = new LabelControl();
			_LabelStandardTyp = new LabelControl();
			_LabelStandardResource = new LabelControl();
			_ResourceComboBox = new ImageComboBoxEdit();
			_ColorResource = new ColorEdit();
			_TextEditName = new TextEdit();
			_LabelTextEditName = new LabelControl();
			labelControl5 = new LabelControl();
			labelControl1 = new LabelControl();
			_UpDownListBox = new GALVEFENUpDownListBox();
			_PanelDistanceLeft = new PanelControl();
			_NotePanelStandards = new InfoPanel();
			panelControl2 = new PanelControl();
			_CaptionResources = new CaptionLabel();
			_CaptionProprties = new CaptionLabel();
			_CaptionLabel = new CaptionLabel();
			( ( ISupportInitialize )_GroupPanel ).BeginInit();
			_GroupPanel.SuspendLayout();
			( ( ISupportInitialize )_GroupOwnRes ).BeginInit();
			_GroupOwnRes.SuspendLayout();
			( ( ISupportInitialize )_ComboBoxTerminDauer.Properties ).BeginInit();
			( ( ISupportInitialize )_AppointmentLabelEdit.Properties ).BeginInit();
			( ( ISupportInitialize )_ResourceComboBox.Properties ).BeginInit();
			( ( ISupportInitialize )_ColorResource.Properties ).BeginInit();
			( ( ISupportInitialize )_TextEditName.Properties ).BeginInit();
			( ( ISupportInitialize )_PanelDistanceLeft ).BeginInit();
			( ( ISupportInitialize )_NotePanelStandards ).BeginInit();
			( ( ISupportInitialize )panelControl2 ).BeginInit();
			panelControl2.SuspendLayout();
			SuspendLayout();
			// 
			// _GroupPanel
			// 
			_GroupPanel.BorderStyle = BorderStyles.NoBorder;
			_GroupPanel.Controls.Add( _GroupOwnRes );
			_GroupPanel.Controls.Add( _ColorResource );
			_GroupPanel.Controls.Add( _TextEditName );
			_GroupPanel.Controls.Add( _LabelTextEditName );
			_GroupPanel.Controls.Add( labelControl5 );
			_GroupPanel.Controls.Add( labelControl1 );
			_GroupPanel.Controls.Add( _UpDownListBox );
			_GroupPanel.Controls.Add( _PanelDistanceLeft );
			_GroupPanel.Dock = DockStyle.Fill;
			_GroupPanel.Location = new Point( 0, 173 );
			_GroupPanel.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_GroupPanel.Name = "_GroupPanel";
			_GroupPanel.Size = new Size( 771, 298 );
			_GroupPanel.TabIndex = 0;
			_GroupPanel.Text = "Sichtbare Wochentage";
			// 
			// _GroupOwnRes
			// 
			_GroupOwnRes.BorderStyle = BorderStyles.NoBorder;
			_GroupOwnRes.Controls.Add( _ComboBoxTerminDauer );
			_GroupOwnRes.Controls.Add( _AppointmentLabelEdit );
			_GroupOwnRes.Controls.Add( _LabelTerminDauer );
			_GroupOwnRes.Controls.Add( _LabelTerminTyp );
			_GroupOwnRes.Controls.Add( _LabelResource );
			_GroupOwnRes.Controls.Add( _LabelStandardDauer );
			_GroupOwnRes.Controls.Add( _LabelStandardTyp );
			_GroupOwnRes.Controls.Add( _LabelStandardResource );
			_GroupOwnRes.Controls.Add( _ResourceComboBox );
			_GroupOwnRes.Dock = DockStyle.Bottom;
			_GroupOwnRes.Location = new Point( 197, 72 );
			_GroupOwnRes.Name = "_GroupOwnRes";
			_GroupOwnRes.Size = new Size( 574, 226 );
			_GroupOwnRes.TabIndex = 75;
			_GroupOwnRes.Text = "groupControl1";
			// 
			// _ComboBoxTerminDauer
			// 
			_ComboBoxTerminDauer.Location = new Point( 184, 82 );
			_ComboBoxTerminDauer.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_ComboBoxTerminDauer.Name = "_ComboBoxTerminDauer";
			_ComboBoxTerminDauer.Properties.AllowFocused = false;
			_ComboBoxTerminDauer.Properties.AllowMouseWheel = false;
			_ComboBoxTerminDauer.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( ButtonPredefines.Combo ) } );
			_ComboBoxTerminDauer.Properties.CycleOnDblClick = false;
			_ComboBoxTerminDauer.Properties.Items.AddRange( new object[] {
				"  5 Minuten",
				"10 Minuten",
				"15 Minuten",
				"20 Minuten",
				"30 Minuten",
				"45 Minuten",
				"60 Minuten" } );
			_ComboBoxTerminDauer.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
			_ComboBoxTerminDauer.Size = new Size( 161, 22 );
			_ComboBoxTerminDauer.TabIndex = 79;
			_ComboBoxTerminDauer.EditValueChanged += pComboBoxTerminDauerChanged;
			// 
			// _AppointmentLabelEdit
			// 
			_AppointmentLabelEdit.Location = new Point( 184, 0 );
			_AppointmentLabelEdit.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_AppointmentLabelEdit.Name = "_AppointmentLabelEdit";
			_AppointmentLabelEdit.Properties.AllowFocused = false;
			_AppointmentLabelEdit.Properties.AllowMouseWheel = false;
			_AppointmentLabelEdit.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( ButtonPredefines.Combo ) } );
			_AppointmentLabelEdit.Properties.CycleOnDblClick = false;
			_AppointmentLabelEdit.Size = new Size( 161, 22 );
			_AppointmentLabelEdit.TabIndex = 78;
			_AppointmentLabelEdit.EditValueChanged += pAppointmentLabelEditChanged;
			// 
			// _LabelTerminDauer
			// 
			_LabelTerminDauer.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_LabelTerminDauer.Appearance.Font = new Font( "Tahoma", 7.8F, FontStyle.Italic, GraphicsUnit.Point, ( byte )0 );
			_LabelTerminDauer.Appearance.Options.UseFont = true;
			_LabelTerminDauer.Appearance.Options.UseTextOptions = true;
			_LabelTerminDauer.Appearance.TextOptions.VAlignment = VertAlignment.Top;
			_LabelTerminDauer.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			_LabelTerminDauer.AutoSizeMode = LabelAutoSizeMode.Vertical;
			_LabelTerminDauer.Location = new Point( 184, 108 );
			_LabelTerminDauer.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_LabelTerminDauer.Name = "_LabelTerminDauer";
			_LabelTerminDauer.Size = new Size( 378, 16 );
			_LabelTerminDauer.TabIndex = 75;
			_LabelTerminDauer.Text = "text";
			// 
			// _LabelTerminTyp
			// 
			_LabelTerminTyp.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_LabelTerminTyp.Appearance.Font = new Font( "Tahoma", 7.8F, FontStyle.Italic, GraphicsUnit.Point, ( byte )0 );
			_LabelTerminTyp.Appearance.Options.UseFont = true;
			_LabelTerminTyp.Appearance.Options.UseTextOptions = true;
			_LabelTerminTyp.Appearance.TextOptions.VAlignment = VertAlignment.Top;
			_LabelTerminTyp.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			_LabelTerminTyp.AutoSizeMode = LabelAutoSizeMode.Vertical;
			_LabelTerminTyp.Location = new Point( 184, 26 );
			_LabelTerminTyp.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_LabelTerminTyp.Name = "_LabelTerminTyp";
			_LabelTerminTyp.Size = new Size( 376, 16 );
			_LabelTerminTyp.TabIndex = 76;
			_LabelTerminTyp.Text = "text";
			// 
			// _LabelResource
			// 
			_LabelResource.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_LabelResource.Appearance.Font = new Font( "Tahoma", 7.8F, FontStyle.Italic, GraphicsUnit.Point, ( byte )0 );
			_LabelResource.Appearance.Options.UseFont = true;
			_LabelResource.Appearance.Options.UseTextOptions = true;
			_LabelResource.Appearance.TextOptions.VAlignment = VertAlignment.Top;
			_LabelResource.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			_LabelResource.AutoSizeMode = LabelAutoSizeMode.Vertical;
			_LabelResource.Location = new Point( 184, 185 );
			_LabelResource.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_LabelResource.Name = "_LabelResource";
			_LabelResource.Size = new Size( 378, 16 );
			_LabelResource.TabIndex = 77;
			_LabelResource.Text = "text";
			// 
			// _LabelStandardDauer
			// 
			_LabelStandardDauer.Appearance.Options.UseTextOptions = true;
			_LabelStandardDauer.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			_LabelStandardDauer.AutoSizeMode = LabelAutoSizeMode.None;
			_LabelStandardDauer.Location = new Point( 29, 84 );
			_LabelStandardDauer.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_LabelStandardDauer.Name = "_LabelStandardDauer";
			_LabelStandardDauer.Size = new Size( 150, 18 );
			_LabelStandardDauer.TabIndex = 72;
			_LabelStandardDauer.Text = "Standard-Termindauer:";
			// 
			// _LabelStandardTyp
			// 
			_LabelStandardTyp.Appearance.Options.UseTextOptions = true;
			_LabelStandardTyp.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			_LabelStandardTyp.AutoSizeMode = LabelAutoSizeMode.None;
			_LabelStandardTyp.Location = new Point( 29, 2 );
			_LabelStandardTyp.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_LabelStandardTyp.Name = "_LabelStandardTyp";
			_LabelStandardTyp.Size = new Size( 150, 18 );
			_LabelStandardTyp.TabIndex = 73;
			_LabelStandardTyp.Text = "Standard-Termin:";
			// 
			// _LabelStandardResource
			// 
			_LabelStandardResource.Appearance.Options.UseTextOptions = true;
			_LabelStandardResource.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			_LabelStandardResource.AutoSizeMode = LabelAutoSizeMode.None;
			_LabelStandardResource.Location = new Point( 29, 161 );
			_LabelStandardResource.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_LabelStandardResource.Name = "_LabelStandardResource";
			_LabelStandardResource.Size = new Size( 150, 18 );
			_LabelStandardResource.TabIndex = 74;
			_LabelStandardResource.Text = "Standard-Therapeutin:";
			// 
			// _ResourceComboBox
			// 
			_ResourceComboBox.Location = new Point( 184, 159 );
			_ResourceComboBox.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_ResourceComboBox.Name = "_ResourceComboBox";
			_ResourceComboBox.Properties.AllowFocused = false;
			_ResourceComboBox.Properties.AllowMouseWheel = false;
			_ResourceComboBox.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( ButtonPredefines.Combo ),
				new EditorButton( ButtonPredefines.Delete, "", -1, true, true, false, editorButtonImageOptions1, new KeyShortcut( Keys.None ), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "Keinen Standard festlegen", null, null, ToolTipAnchor.Default ) } );
			_ResourceComboBox.Properties.CycleOnDblClick = false;
			_ResourceComboBox.Size = new Size( 161, 22 );
			_ResourceComboBox.TabIndex = 71;
			_ResourceComboBox.EditValueChanged += pResourceComboBoxChanged;
			_ResourceComboBox.ButtonClick += pResourceComboBoxButtonClick;
			// 
			// _ColorResource
			// 
			_ColorResource.EditValue = Color.Empty;
			_ColorResource.Location = new Point( 608, 6 );
			_ColorResource.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_ColorResource.Name = "_ColorResource";
			_ColorResource.Properties.AllowFocused = false;
			_ColorResource.Properties.AllowMouseWheel = false;
			_ColorResource.Properties.Buttons.AddRange( new EditorButton[] {
				new EditorButton( ButtonPredefines.Combo ) } );
			_ColorResource.Properties.ColorAlignment = HorzAlignment.Center;
			_ColorResource.Properties.ShowSystemColors = false;
			_ColorResource.Properties.ShowWebColors = false;
			_ColorResource.Size = new Size( 59, 22 );
			_ColorResource.TabIndex = 74;
			_ColorResource.EditValueChanged += pColorResourceChanged;
			// 
			// _TextEditName
			// 
			_TextEditName.Location = new Point( 381, 6 );
			_TextEditName.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_TextEditName.Name = "_TextEditName";
			_TextEditName.Properties.AllowFocused = false;
			_TextEditName.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
			_TextEditName.Properties.MaxLength = 100;
			_TextEditName.Size = new Size( 161, 22 );
			_TextEditName.TabIndex = 71;
			_TextEditName.EditValueChanged += pTextEditNameChanged;
			// 
			// _LabelTextEditName
			// 
			_LabelTextEditName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_LabelTextEditName.Appearance.Font = new Font( "Tahoma", 7.8F, FontStyle.Italic, GraphicsUnit.Point, ( byte )0 );
			_LabelTextEditName.Appearance.Options.UseFont = true;
			_LabelTextEditName.Appearance.Options.UseTextOptions = true;
			_LabelTextEditName.Appearance.TextOptions.VAlignment = VertAlignment.Top;
			_LabelTextEditName.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
			_LabelTextEditName.AutoSizeMode = LabelAutoSizeMode.Vertical;
			_LabelTextEditName.Location = new Point( 381, 32 );
			_LabelTextEditName.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_LabelTextEditName.Name = "_LabelTextEditName";
			_LabelTextEditName.Size = new Size( 378, 16 );
			_LabelTextEditName.TabIndex = 68;
			_LabelTextEditName.Text = "text";
			// 
			// labelControl5
			// 
			labelControl5.Appearance.Options.UseTextOptions = true;
			labelControl5.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			labelControl5.AutoSizeMode = LabelAutoSizeMode.None;
			labelControl5.Location = new Point( 549, 6 );
			labelControl5.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			labelControl5.Name = "labelControl5";
			labelControl5.Size = new Size( 52, 18 );
			labelControl5.TabIndex = 67;
			labelControl5.Text = "Farbe:";
			// 
			// labelControl1
			// 
			labelControl1.Appearance.Options.UseTextOptions = true;
			labelControl1.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			labelControl1.AutoSizeMode = LabelAutoSizeMode.None;
			labelControl1.Location = new Point( 226, 6 );
			labelControl1.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			labelControl1.Name = "labelControl1";
			labelControl1.Size = new Size( 150, 18 );
			labelControl1.TabIndex = 67;
			labelControl1.Text = "Name:";
			// 
			// _UpDownListBox
			// 
			_UpDownListBox.Dock = DockStyle.Left;
			_UpDownListBox.EnableButtonAdd = false;
			_UpDownListBox.EnableButtonRemove = false;
			_UpDownListBox.EnableButtonUpDown = false;
			_UpDownListBox.ItemsCollectionRange = ( System.Collections.ICollection )resources.GetObject( "_UpDownListBox.ItemsCollectionRange" );
			_UpDownListBox.ItemsObjectRange = new IUpDownListBoxItem[ 1 ];
			_UpDownListBox.ItemsRange = new string[] { "1. Eintrag" };
			_UpDownListBox.Location = new Point( 17, 0 );
			_UpDownListBox.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_UpDownListBox.MaxItemsCount = 0;
			_UpDownListBox.MaxTextLength = 20;
			_UpDownListBox.Name = "_UpDownListBox";
			_UpDownListBox.SelectionMode = System.Windows.Forms.SelectionMode.One;
			_UpDownListBox.Size = new Size( 180, 298 );
			_UpDownListBox.SuperTipButtonAdd = null;
			_UpDownListBox.SuperTipButtonRemove = null;
			_UpDownListBox.TabIndex = 2;
			_UpDownListBox.TabStop = false;
			_UpDownListBox.TextPadding = new System.Windows.Forms.Padding( 0 );
			// 
			// _PanelDistanceLeft
			// 
			_PanelDistanceLeft.BorderStyle = BorderStyles.NoBorder;
			_PanelDistanceLeft.Dock = DockStyle.Left;
			_PanelDistanceLeft.Location = new Point( 0, 0 );
			_PanelDistanceLeft.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_PanelDistanceLeft.Name = "_PanelDistanceLeft";
			_PanelDistanceLeft.Size = new Size( 17, 298 );
			_PanelDistanceLeft.TabIndex = 1;
			// 
			// _NotePanelStandards
			// 
			_NotePanelStandards.Appearance.BackColor = Color.Transparent;
			_NotePanelStandards.Appearance.Options.UseBackColor = true;
			_NotePanelStandards.BorderStyle = BorderStyles.NoBorder;
			_NotePanelStandards.Dock = DockStyle.Top;
			_NotePanelStandards.Location = new Point( 0, 44 );
			_NotePanelStandards.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_NotePanelStandards.Name = "_NotePanelStandards";
			_NotePanelStandards.Padding = new System.Windows.Forms.Padding( 10, 10, 10, 20 );
			_NotePanelStandards.Size = new Size( 771, 64 );
			_NotePanelStandards.TabIndex = 31;
			// 
			// panelControl2
			// 
			panelControl2.BorderStyle = BorderStyles.NoBorder;
			panelControl2.Controls.Add( _CaptionResources );
			panelControl2.Controls.Add( _CaptionProprties );
			panelControl2.Dock = DockStyle.Top;
			panelControl2.Location = new Point( 0, 108 );
			panelControl2.Name = "panelControl2";
			panelControl2.Size = new Size( 771, 65 );
			panelControl2.TabIndex = 33;
			// 
			// _CaptionResources
			// 
			_CaptionResources.AllowHtmlString = true;
			_CaptionResources.Appearance.Font = new Font( "Tahoma", 7.8F, FontStyle.Bold, GraphicsUnit.Point, ( byte )0 );
			_CaptionResources.Appearance.Options.UseFont = true;
			_CaptionResources.AutoSizeMode = LabelAutoSizeMode.None;
			_CaptionResources.BorderStyle = BorderStyles.NoBorder;
			_CaptionResources.LineOrientation = LabelLineOrientation.Horizontal;
			_CaptionResources.Location = new Point( 6, 17 );
			_CaptionResources.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_CaptionResources.Name = "_CaptionResources";
			_CaptionResources.Padding = new System.Windows.Forms.Padding( 12, 0, 12, 0 );
			_CaptionResources.Size = new Size( 195, 36 );
			_CaptionResources.TabIndex = 77;
			_CaptionResources.Text = "Therapeuten && Räume  ";
			// 
			// _CaptionProprties
			// 
			_CaptionProprties.AllowHtmlString = true;
			_CaptionProprties.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			_CaptionProprties.Appearance.Font = new Font( "Tahoma", 7.8F, FontStyle.Bold, GraphicsUnit.Point, ( byte )0 );
			_CaptionProprties.Appearance.Options.UseFont = true;
			_CaptionProprties.AutoSizeMode = LabelAutoSizeMode.None;
			_CaptionProprties.BorderStyle = BorderStyles.NoBorder;
			_CaptionProprties.LineOrientation = LabelLineOrientation.Horizontal;
			_CaptionProprties.LineVisible = true;
			_CaptionProprties.Location = new Point( 207, 16 );
			_CaptionProprties.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_CaptionProprties.Name = "_CaptionProprties";
			_CaptionProprties.Padding = new System.Windows.Forms.Padding( 12, 0, 12, 0 );
			_CaptionProprties.Size = new Size( 561, 36 );
			_CaptionProprties.TabIndex = 76;
			_CaptionProprties.Text = "Eigenschaften:  ";
			// 
			// _CaptionLabel
			// 
			_CaptionLabel.AllowHtmlString = true;
			_CaptionLabel.Appearance.Font = new Font( "Tahoma", 7.8F, FontStyle.Bold, GraphicsUnit.Point, ( byte )0 );
			_CaptionLabel.Appearance.Options.UseFont = true;
			_CaptionLabel.AutoSizeMode = LabelAutoSizeMode.None;
			_CaptionLabel.BorderStyle = BorderStyles.NoBorder;
			_CaptionLabel.Dock = DockStyle.Top;
			_CaptionLabel.LineOrientation = LabelLineOrientation.Horizontal;
			_CaptionLabel.LineVisible = true;
			_CaptionLabel.Location = new Point( 0, 0 );
			_CaptionLabel.Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			_CaptionLabel.Name = "_CaptionLabel";
			_CaptionLabel.Padding = new System.Windows.Forms.Padding( 12, 0, 12, 0 );
			_CaptionLabel.Size = new Size( 771, 44 );
			_CaptionLabel.TabIndex = 1;
			_CaptionLabel.Text = "Darstellung von Therapeutinnen und Räumen  ";
			// 
			// UCSchedulerOptionStandards
			// 
			AutoScaleDimensions = new SizeF( 7F, 16F );
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add( _GroupPanel );
			Controls.Add( panelControl2 );
			Controls.Add( _NotePanelStandards );
			Controls.Add( _CaptionLabel );
			Margin = new System.Windows.Forms.Padding( 3, 2, 3, 2 );
			Name = "UCSchedulerOptionStandards";
			Size = new Size( 771, 471 );
			( ( ISupportInitialize )_GroupPanel ).EndInit();
			_GroupPanel.ResumeLayout( false );
			( ( ISupportInitialize )_GroupOwnRes ).EndInit();
			_GroupOwnRes.ResumeLayout( false );
			( ( ISupportInitialize )_ComboBoxTerminDauer.Properties ).EndInit();
			( ( ISupportInitialize )_AppointmentLabelEdit.Properties ).EndInit();
			( ( ISupportInitialize )_ResourceComboBox.Properties ).EndInit();
			( ( ISupportInitialize )_ColorResource.Properties ).EndInit();
			( ( ISupportInitialize )_TextEditName.Properties ).EndInit();
			( ( ISupportInitialize )_PanelDistanceLeft ).EndInit();
			( ( ISupportInitialize )_NotePanelStandards ).EndInit();
			( ( ISupportInitialize )panelControl2 ).EndInit();
			panelControl2.ResumeLayout( false );
			ResumeLayout( false );
		}

		#endregion
	}
}
