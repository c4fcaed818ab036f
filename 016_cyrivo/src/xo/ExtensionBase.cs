/*
 * Shows one persistent object in a WinForms user control and reports its dirty and valid state to
 * a hosting container through IExtension. LoadDataSource resolves a CtorXPO descriptor, lets a
 * subclass swap it, picks a session and fetches the object; it then assigns DataSource. The
 * DataSource setter unbinds the previous object and binds each property of the new one to the
 * child editor whose Name equals the property name, using the ControlBinder classes. _CtorXPO and
 * _Session are shared by the loading steps, the setter and the lazy Session getter. Activation,
 * tooltip controllers, the ribbon menu manager and the F1 help guide are wired around that core
 * through overridable On... hooks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Data.Filtering;
using DevExpress.LookAndFeel;
using DevExpress.Printing;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Menu;
using DevExpress.Utils.VisualEffects;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid;
using DevExpress.XtraPrinting;
using DevExpress.Xpo;

using devx.ctrl;

using cyrivo.app;
using cyrivo.app.core;
using cyrivo.app.list;
using cyrivo.security;
using cyrivo.winform;
using cyrivo.xpo;
using cyrivo.xpo.validation;

namespace cyrivo.xo
{
    /// <summary>
    /// Base control for extensions; subclasses add editors named after the data object's properties
    /// and override the virtual On... hooks instead of handling events directly.
    /// </summary>
    public class ExtensionBase : XtraUserControl, IExtension, IAppMsgListener
    {
        #region Privatefelder
        /// <summary>
        /// Descriptor used to fetch the data object; it can be replaced by LoadDataSource, by
        /// OnDataSourceLoading and by the DataSource setter when it lacks a type name.
        /// </summary>
        private CtorXPO _CtorXPO;
        private CtorBook _CtorBook;
        /// <summary>
        /// Recreated on each InitializeXOStyle call; the previous instance is disposed first.
        /// </summary>
        private CYRIVOEditorStyleBook _CYRIVOEditorStyle;
        private bool _Disposed;
        /// <summary>
        /// Re-entrancy guard for the DataSource setter, also exposed as IsDataSourceLoading.
        /// </summary>
        private bool _IsDataSourceSetting;
        private object _DataSource;
        /// <summary>
        /// One ErrorInformant per bound property; it stays null until pDisposeErrorInformanten
        /// first runs, which happens before any Add.
        /// </summary>
        private List<ErrorInformant> _ErrorInformanten;
        /// <summary>
        /// Cached session, taken from the constructor's descriptor, from the loading descriptor, or
        /// lazily from the Session getter.
        /// </summary>
        private Session _Session;
        private ExtensionChangedEventHandler _ExtensionChangedHandler;
        /// <summary>
        /// Lets IExtension.Activating pass firstTime = true to OnActivating exactly once.
        /// </summary>
        private bool _ActivationFirstTimeDone;
        /// <summary>
        /// Set after the first menu-manager pass with a non-null manager, so later activations skip
        /// the control walk.
        /// </summary>
        private bool _MenuManagerSettingDone;
        /// <summary>
        /// Lazily filled by the ImageCollection16x16 property through an app message.
        /// </summary>
        private ImageCollection _ImageCollection16x16;
        private ToolTipController _ToolTipController;

        #region GuideFlyout
        /// <summary>
        /// Created on the first StartHelpGuide call with a tutorial and reused afterwards.
        /// </summary>
        private GuideFlyoutPanel _GuideFlyoutPanel;
        #endregion
        #endregion
        #region ...structor/dtor
        /// <summary>
        /// Uses a fresh Oid from CYRIVOObject.NewCYRIVOOid, so the descriptor names a new object
        /// rather than an existing one.
        /// </summary>
        public ExtensionBase()
            : this(new CtorXPO(CYRIVOObject.NewCYRIVOOid))
        {
        }
        public ExtensionBase(int oid)
            : this(new CtorXPO(oid))
        {
        }
        public ExtensionBase(string eOTypeName, int oid)
            : this(new CtorXPO(eOTypeName, oid))
        {
        }
        public ExtensionBase(CriteriaOperator criteria)
            : this(new CtorXPO(criteria))
        {
        }
        public ExtensionBase(Session session)
            : this(new CtorXPO(session))
        {
        }
        public ExtensionBase(string eOTypeName, CriteriaOperator criteria)
            : this(new CtorXPO(eOTypeName, criteria))
        {
        }
        public ExtensionBase(CtorXPO ctorXPO)
            : this(ctorXPO, null)
        {
        }
        /// <summary>
        /// Every other constructor chains here. The designer check returns before authorisation and
        /// event wiring, and pDispose skips unhooking in design mode, so both sides stay
        /// consistent.
        /// </summary>
        public ExtensionBase(CtorXPO ctorXPO, CtorBook owner)
            : base()
        {
            _CtorXPO = ctorXPO;
            _CtorBook = owner;
            if (ctorXPO != null)
                _Session = ctorXPO.Session;
            InitializeComponent();
            if (DesignTimeTools.IsDesignMode)
                return;
            //
            pCheckAuthorisation();
            // Handler detaches itself the first time the control becomes visible, giving
            // OnShowExtensionFirstTime one call.
            this.VisibleChanged += new EventHandler(pVisibleChanged);
            //
            LookAndFeel.ActiveLookAndFeel.StyleChanged += new EventHandler(pActiveLookAndFeelStyleChanged);
        }

        // Bei VisibleChanged oder Load wird diese Methode aufgerufen
        // (derzeit VisibleChanged)
        // Subklassen können hier eine Initialisierung vornehmen, die nur
        // im Falle einer sichtbaren Extension notwendig ist.
        //
        private void pVisibleChanged(object sender, EventArgs e)
        {
            // Sollte nur einmalig aufgerufen werden, deshalb
            if (Visible)
            {
                // Removal with a new delegate instance works because delegates compare equal by
                // target and method.
                this.VisibleChanged -= new EventHandler(pVisibleChanged);
                OnShowExtensionFirstTime();
            }
        }

        // Überschreibbar bei VisibleChanged oder Load
        // (derzeit VisibleChanged)
        // Subklassen können hier eine Initialisierung vornehmen, die nur
        // im Falle einer sichtbaren Extension notwendig ist.
        //     
        protected virtual void OnShowExtensionFirstTime()
        {
        }

        /// <summary>
        /// Style setup runs after the base Load so the child controls exist when tooltip
        /// controllers are pushed into them.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //
            if (DesignTimeTools.IsDesignMode)
                return;
            //
            InitializeXOStyle();
        }

        /// <summary>
        /// Disposes the previous style book so repeated calls keep only one alive, then notifies
        /// subclasses and pushes ToolTipController into every descendant control.
        /// </summary>
        protected void InitializeXOStyle()
        {
            if (_CYRIVOEditorStyle != null)
                _CYRIVOEditorStyle.Dispose();
            //
            _CYRIVOEditorStyle = new CYRIVOEditorStyleBook(this);
            OnLookAndFeelStyleChanged();
            pSetToolTipController(this);
        }
        /// <summary>
        /// Forwards the shared look-and-feel change to the overridable hook; detached again in
        /// pDispose.
        /// </summary>
        private void pActiveLookAndFeelStyleChanged(object sender, EventArgs e)
        {
            OnLookAndFeelStyleChanged();
        }

        protected virtual void OnLookAndFeelStyleChanged()
        {
        }

        /// <summary>
        /// Routes the interface call through Dispose(bool), which reaches pDispose.
        /// </summary>
        void IExtension.Dispose()
        {
            Dispose(true);
        }
        /// <summary>
        /// _Disposed is set on either path, so the cleanup block runs at most once; managed cleanup
        /// runs only when disposing and not in the designer.
        /// </summary>
        private void pDispose(bool disposing)
        {
            if (!_Disposed)
            {
                try
                {
                    if (disposing && !DesignTimeTools.IsDesignMode)
                    {
                        this.VisibleChanged -= new EventHandler(pVisibleChanged);
                        // Stops app-message delivery that SubscribeThisAppMsg may have started.
                        AppMsgDirektor.App.UnSubscribeThis(this);
                        //
                        LookAndFeel.ActiveLookAndFeel.StyleChanged -= new EventHandler(pActiveLookAndFeelStyleChanged);
                        //
                        pDisposeErrorInformanten();

                        if (_CYRIVOEditorStyle != null)
                        {
                            _CYRIVOEditorStyle.Dispose();
                            _CYRIVOEditorStyle = null;
                        }
                        _CtorXPO = null;
                        _DataSource = null;
                        _Session = null;
                        //
                        _ImageCollection16x16 = null;
                        // Clears the controller on every descendant and drops the cached one.
                        pTerminateToolTipController(this);
                    }
                    _Disposed = true;
                }
                finally
                {
                    base.Dispose(disposing);
                }
            }
        }

        #region FindControl - Eigenschaft
        /// <summary>
        /// Depth-first search by control Name, e.g. a TextEdit named "Name" inside a panel is found
        /// for the property "Name"; returns null when no control matches.
        /// </summary>
        public Control this[string propertyName]
        {
            get { return pFindInControls(this.Controls, propertyName); }
        }
        /// <summary>
        /// Does not descend into nested ExtensionBase controls, so a child extension's editors are
        /// never bound to this extension's object; a nested extension itself still matches by its
        /// own Name.
        /// </summary>
        private Control pFindInControls(Control.ControlCollection ctrlColl, string ctrlName)
        {
            foreach (Control ctrl in ctrlColl)
            {
                if (ctrl.Name == ctrlName)
                    return ctrl;
                //
                if (!(ctrl is ExtensionBase))
                {
                    Control c = pFindInControls(ctrl.Controls, ctrlName);
                    if (c != null)
                        return c;
                }
            }
            return null;
        }
        #endregion
        #endregion
        #region Daten
        /// <summary>
        /// Both parameterless forms reuse the descriptor passed to the constructor.
        /// </summary>
        void IExtension.LoadDataSource()
        {
            LoadDataSource(_CtorXPO);
        }
        public void LoadDataSource()
        {
            LoadDataSource(_CtorXPO);
        }
        public void LoadDataSource(int oid)
        {
            LoadDataSource(new CtorXPO(oid));
        }
        public void LoadDataSource(Session session)
        {
            LoadDataSource(new CtorXPO(session));
        }

        // wird von den anderen Überladungen benutzt
        public void LoadDataSource(CtorXPO ctorXPO)
        {
            // Does nothing once a data source is set; reloading needs DataSource set to null
            // first. The order matters: the descriptor must be final before the session is chosen,
            // and the session before the fetch; ExtensionChanged fires after binding.
            if (DataSource != null)
                return;
            //
            pFillUpEmptyEOTypeAndSetCtorXPO(ctorXPO);
            pQueryForDifferentCtorXPO();
            pSetCtorSession();
            DataSource = cyrivo.xpo.Factory.XPO.GetEOByCtorXPO(Session, _CtorXPO);
            OnExtensionChanged();
        }

        /// <summary>
        /// A null descriptor becomes one for this class's EO type with a fresh Oid; one without a
        /// type name is copied with the type filled in from EOTypeName(GetType().Name).
        /// </summary>
        private void pFillUpEmptyEOTypeAndSetCtorXPO(CtorXPO ctorXPO)
        {
            if (ctorXPO == null)
            {
                ctorXPO = new CtorXPO(EOTypeName(GetType().Name), CYRIVOObject.NewCYRIVOOid);
            }
            if (String.IsNullOrEmpty(ctorXPO.EOTypeName))
            {
                _CtorXPO = new CtorXPO(EOTypeName(GetType().Name), ctorXPO);
            }
            else
                _CtorXPO = ctorXPO;
        }

        /// <summary>
        /// The subclass edits a clone, so _CtorXPO changes only when it returns a non-null,
        /// different descriptor; setting the ref to null keeps the original.
        /// </summary>
        private void pQueryForDifferentCtorXPO()
        {
            CtorXPO di = (CtorXPO)_CtorXPO.Clone();
            OnDataSourceLoading(ref di);
            if (di != null && !_CtorXPO.Equals(di))
                _CtorXPO = di;
        }

        protected virtual void OnDataSourceLoading(ref CtorXPO ctorXPO)
        {
        }

        /// <summary>
        /// Keeps the existing _Session when the descriptor carries none; the Session getter then
        /// falls back or creates one.
        /// </summary>
        private void pSetCtorSession()
        {
            if (_CtorXPO.Session != null)
                _Session = _CtorXPO.Session;
        }
        #region Eigenschaften

        /// <summary>
        /// True only while the DataSource setter is unbinding and rebinding.
        /// </summary>
        [Browsable(false)]
        public bool IsDataSourceLoading
        {
            get { return _IsDataSourceSetting; }
        }
        [Browsable(false)]
        public object DataSource
        {
            get
            {
                return _DataSource;
            }
            set
            {
                // Returns early when re-entered or given the same reference. The flag is cleared
                // before OnDataSourceLoaded so that hook may assign DataSource again; the finally
                // clears it if binding throws.
                try
                {
                    if (_IsDataSourceSetting || _DataSource == value)
                        return;
                    _IsDataSourceSetting = true;

                    // Only CYRIVOObject values can complete the descriptor; other values leave it
                    // untouched.
                    pEnsureCtorXPOIsCorrect(value as CYRIVOObject);

                    pUnloadCurrentDataSource();
                    _DataSource = value;
                    RefreshBindings();
                    _IsDataSourceSetting = false;
                    pOnDataSourceLoaded();
                }
                finally
                {
                    _IsDataSourceSetting = false;
                }
            }
        }

        /// <summary>
        /// Builds the descriptor from the object's runtime type name and Oid when none exists, or
        /// when it has no type name, keeping its Criteria in the latter case. A descriptor that
        /// already has a type name is left as it is.
        /// </summary>
        private void pEnsureCtorXPOIsCorrect(CYRIVOObject value)
        {
            if (value == null)
                return;
            //
            if (_CtorXPO == null)
            {
                _CtorXPO = new CtorXPO(value.GetType().Name, value.Oid);
                return;
            }
            //
            if (String.IsNullOrEmpty(_CtorXPO.EOTypeName))
            {
                _CtorXPO = new CtorXPO(value.GetType().Name, value.Oid, _CtorXPO.Criteria);
                return;
            }
        }

        /// <summary>
        /// OnDataSourceUnLoading runs before bindings are removed, so a subclass still sees editors
        /// showing the old object.
        /// </summary>
        private void pUnloadCurrentDataSource()
        {
            if (_DataSource != null)
            {
                OnDataSourceUnLoading();
                pRemoveBindingsAndResetEditors();
            }
        }

        protected virtual void OnDataSourceUnLoading()
        {
        }

        private CYRIVOObject DataSourceAsCYRIVOObject
        {
            get { return _DataSource as CYRIVOObject; }
        }

        /// <summary>
        /// Reports -1 when nothing is loaded or no descriptor exists; otherwise the OID comes from
        /// the descriptor, not from the object.
        /// </summary>
        private void pOnDataSourceLoaded()
        {
            if (_DataSource == null)
                OnDataSourceLoaded(-1);
            else
                OnDataSourceLoaded(_CtorXPO != null ? _CtorXPO.OID : -1);
        }

        protected virtual void OnDataSourceLoaded(int oid)
        {
        }
        #endregion

        #region Helfer
        /// <summary>
        /// Maps an XO type name to its EO type name through the app factory; returns null for an
        /// empty name or when no XO info is registered.
        /// </summary>
        public static string EOTypeName(string xoTypeName)
        {
            if (String.IsNullOrEmpty(xoTypeName))
                return null;
            IXOInfo info = cyrivo.app.Factory.App.GetXOInfo(xoTypeName);
            if (info == null)
                return null;
            return info.EOTypeName;
        }
        protected void RefreshBindings()
        {
            pBindEditorsAndSubscribePropertyInValidatedEvents();
        }
        /// <summary>
        /// Only CYRIVOObject sources are bound. For each property, the control with the same Name
        /// gets an ErrorInformant on the shared error provider and then a binding; properties
        /// without a matching control are skipped.
        /// </summary>
        private void pBindEditorsAndSubscribePropertyInValidatedEvents()
        {
            CYRIVOObject cyrivoO = DataSourceAsCYRIVOObject;
            if (cyrivoO == null)
                return;
            pDisposeErrorInformanten();
            foreach (PropertyBase po in cyrivoO)
            {
                try
                {
                    Control ctrl = this[po.PropertyName];
                    if (ctrl == null)
                        continue;

                    // The informant is added before BindThis, so it is kept in the list even when
                    // binding then fails.
                    _ErrorInformanten.Add(new ErrorInformant(po, ctrl, _DXErrorProvider));

                    ControlBinder.BindThis(po, ctrl);
                }
                catch (ArgumentException ae)
                {
                    // Wraps the ArgumentException thrown for an unsupported editor and records the
                    // property name, so loading stops at the first such control.
                    CYRIVOExtensionBaseException we = new CYRIVOExtensionBaseException("Beim Laden einer Extension ist ein Problem aufgetreten.", ae);
                    we.AdditionalInformation.Add("PO", po.PropertyName);
                    throw we;
                }
            }
        }

        /// <summary>
        /// Disposes all informants and always leaves a new empty list, which also serves as
        /// first-time initialisation.
        /// </summary>
        private void pDisposeErrorInformanten()
        {
            if (_ErrorInformanten != null)
            {
                _ErrorInformanten.ForEach(myEI =>
                {
                    myEI.Dispose();
                });
            }
            _ErrorInformanten = new List<ErrorInformant>();
        }

        /// <summary>
        /// Mirrors the binding walk: clears each matched control's bindings and empties the editor
        /// value so no stale value shows while the next object loads.
        /// </summary>
        private void pRemoveBindingsAndResetEditors()
        {
            CYRIVOObject cyrivoO = DataSourceAsCYRIVOObject;
            if (cyrivoO == null)
                return;

            pDisposeErrorInformanten();

            foreach (PropertyBase po in cyrivoO)
            {
                try
                {
                    Control ctrl = this[po.PropertyName];
                    if (ctrl == null)
                        continue;

                    ctrl.DataBindings.Clear();
                    if (ctrl is BaseEdit)
                    {
                        ((BaseEdit)ctrl).EditValue = null;
                    }
                    else if (ctrl is IExternListEdit)
                    {
                        IExternListEdit el = ((IExternListEdit)ctrl);
                        if (el.ExternList != null)
                        {
                            // An extern-list editor holds its value in its ExternList, so that
                            // list is reset instead of the control.
                            el.ExternList.EditValue = null;
                        }
                    }
                }
                catch (ArgumentException)
                {
                }
            }
        }

        private Session Session
        {
            get
            {
                // Falls back to the data object's own session, and only when there is none opens a
                // new CYRIVOSession, so editors and the loaded object share one session.
                if (_Session == null)
                {
                    // Reused by LoadDataSource for the fetch; pDispose nulls the cache, so a later
                    // read creates a new session.
                    if (DataSourceAsCYRIVOObject != null)
                        _Session = DataSourceAsCYRIVOObject.Session;
                    else
                        _Session = new CYRIVOSession();
                }
                return _Session;
            }
        }
        #endregion
        #endregion
        #region Authorisierung
        /// <summary>
        /// Called from the constructor, so an unauthorised extension fails during construction.
        /// </summary>
        private void pCheckAuthorisation()
        {
            if (!IsAuthorised)
                throw new CYRIVOExtensionBaseException("Keine Berechtigung, diese Extension zu laden!");
        }
        protected bool IsAuthorised
        {
            get { return true; }
        }
        /// <summary>
        /// Reads the owner flag of the current user identity.
        /// </summary>
        protected bool IsOwner
        {
            get { return UserMinister.CurrentUserIdentity.IsOwner; }
        }
        #endregion
        #region Datenqualität
        [Browsable(false)]
        public virtual bool IsDirty
        {
            get
            {
                // Without a loaded CYRIVOObject nothing counts as changed.
                if (DataSourceAsCYRIVOObject == null)
                    return false;
                return DataSourceAsCYRIVOObject.IsDirty;
            }
        }
        [Browsable(false)]
        public virtual bool IsValid
        {
            get
            {
                // Nothing loaded counts as valid, so an empty extension never blocks closing or
                // deactivation.
                if (DataSourceAsCYRIVOObject == null)
                    return true;
                return DataSourceAsCYRIVOObject.IsValid;
            }
        }
        public virtual ValidationErrorInfoList ErrorInfoList
        {
            get
            {
                // Falls back to the shared empty list rather than null.
                if (DataSourceAsCYRIVOObject != null)
                    return DataSourceAsCYRIVOObject.ErrorInfoList;
                return ValidationErrorInfoList.Empty;
            }
        }

        bool IExtension.Save()
        {
            // Wird nur vom CYRIVOContainer aufgerufen
            return OnSaving();
        }

        public virtual bool OnSaving()
        {
            // Success is judged afterwards by IsDirty: a save that leaves the object dirty returns
            // false, and no data object returns true.
            if (DataSourceAsCYRIVOObject != null)
                DataSourceAsCYRIVOObject.Save();
            return !IsDirty;
        }


        bool IExtension.CancelClose()
        {
            // Wird nur vom CYRIVOContainer aufgerufen
            return OnCancelClose();
        }

        protected virtual bool OnCancelClose()
        {
            // Closing is cancelled while the object is invalid.
            return !IsValid;
        }

        // Siehe auch CancelDeActivate
        [Browsable(false)]
        public virtual bool SaveOnDeActivating
        {
            get { return true; }
        }
        bool IExtension.CancelDeActivate()
        {
            // Wird nur vom CYRIVOContainer aufgerufen
            return OnCancelDeActivate();
        }

        protected virtual bool OnCancelDeActivate()
        {
            // Deactivation is cancelled on the same rule as closing.
            return !IsValid;
        }
        #endregion
        #region Style
        Object IExtension.Control
        {
            // The container receives the control itself.
            get { return this; }
        }

        XOStyleInfo IExtension.PreferredStyle
        {
            get { return PreferredStyle; }
        }
        protected virtual XOStyleInfo PreferredStyle
        {
            // Default style: docked left, auto-hide, zero width and height.
            get { return new XOStyleInfo(); }
        }
        #endregion
        #region VisuelleAttribute
        [Browsable(false)]
        public virtual string Caption
        {
            // Defaults to the runtime class name, sent with ExtensionChanged.
            get { return GetType().Name; }
        }
        [Browsable(false)]
        public virtual string Hint
        {
            get { return ""; }
        }
        [Browsable(false)]
        public virtual Color TabBackColor
        {
            get { return Color.Transparent; }
        }
        [Browsable(false)]
        public virtual string ImageKey
        {
            get { return null; }
        }
        [Browsable(false)]
        public int ImageIndex
        {
            // -1 for a null or empty key; otherwise the key's position in the shared 16x16
            // collection, whose first read triggers an app message.
            get { return ImageKey != null && ImageKey != String.Empty ? ImageCollection16x16.Images.Keys.IndexOf(ImageKey) : -1; }
        }
        #endregion
        #region Events
        public event ExtensionChangedEventHandler ExtensionChanged
        {
            // Backing delegate kept explicitly so OnExtensionChanged can test it for subscribers.
            add { _ExtensionChangedHandler += value; }
            remove { _ExtensionChangedHandler -= value; }
        }
        protected void OnExtensionChanged()
        {
            // The visual attributes are read only when someone is listening, so ImageIndex's
            // lookup is skipped otherwise.
            if (_ExtensionChangedHandler != null)
            {
                ExtensionChangedEventArgs ea = new ExtensionChangedEventArgs();
                ea.Caption = Caption;
                ea.Hint = Hint;
                ea.ImageIndex = ImageIndex;
                ea.TabBackColor = TabBackColor;
                _ExtensionChangedHandler(this, ea);
            }
        }
        #endregion
        #region cyrivo
        #region AppMsgs
        [Browsable(false)]
        public virtual Abonnements MsgSubscription
        {
            // Default subscription is empty; subclasses override it to receive messages after
            // SubscribeThisAppMsg.
            get { return new Abonnements(); }
        }

        protected void DistributeThisAppMsg(IAppMsg msg)
        {
            AppMsgDirektor.App.DistributeThisMsg(msg);
        }
        protected void SubscribeThisAppMsg()
        {
            // Opt-in registration; pDispose always unsubscribes.
            AppMsgDirektor.App.SubscribeThis(this);
        }
        #endregion
        #region Activation

        void IExtension.Activating()
        {
            // The menu manager is taken from the hosting form's ribbon; with no ribbon form
            // nothing is assigned and the next activation tries again.
            IsActiveXO = true;
            pSetMenuManager(this.Controls, MainRibbon);
            if (_ActivationFirstTimeDone)
                OnActivating(false);
            else
            {
                _ActivationFirstTimeDone = true;
                OnActivating(true);
            }
        }

        protected virtual void OnActivating(bool firstTime)
        {
        }

        void IExtension.DeActivating()
        {
            // The guide is stopped and OnDeActivating runs while IsActiveXO is still true; the
            // flag drops afterwards.
            StopHelpGuide();
            OnDeActivating();
            IsActiveXO = false;
        }

        protected virtual void OnDeActivating()
        {
        }

        protected bool IsActiveXO { get; private set; }
        #endregion
        #region RibbonForm, Ribbon
        protected CYRIVORibbonForm OwnerForm
        {
            // Null when the control is not hosted on a CYRIVORibbonForm.
            get { return FindForm() as CYRIVORibbonForm; }
        }

        protected CYRIVORibbon MainRibbon
        {
            get
            {
                CYRIVORibbonForm Frm = OwnerForm;
                if (Frm != null)
                    return Frm.Ribbon as CYRIVORibbon;
                return null;
            }
        }
        #endregion
        #region MenüManager setzen
        /// <summary>
        /// In each collection the walk stops at the first GridControl or BaseEdit. The finally in a
        /// nested call already sets the done flag, so later nested calls return at once, while the
        /// caller's own loop keeps checking its direct children.
        /// </summary>
        private void pSetMenuManager(Control.ControlCollection controlCollection, IDXMenuManager manager)
        {
            if (_MenuManagerSettingDone || manager == null)
                return;
            try
            {
                foreach (Control ctrl in controlCollection)
                {
                    GridControl grid = ctrl as GridControl;
                    if (grid != null)
                    {
                        grid.MenuManager = manager;
                        return;
                    }
                    //
                    BaseEdit BE = ctrl as BaseEdit;
                    if (BE != null)
                    {
                        BE.MenuManager = manager;
                        return;
                    }
                    //
                    pSetMenuManager(ctrl.Controls, manager);
                }
            }
            finally
            {
                _MenuManagerSettingDone = true;
            }
        }
        #endregion
        #region Zoom
        /// <summary>
        /// Zoom defaults: not allowed, no caption, factor 1 with assignments ignored; subclasses
        /// override them together.
        /// </summary>
        protected virtual bool AllowZoomControl
        {
            get { return false; }
        }
        protected virtual void SetZoomCaption()
        {
        }
        public virtual float ZoomFactor
        {
            get { return 1; }
            set
            {
            }
        }
        #endregion
        #region ImageCollection
        protected ImageCollection ImageCollection16x16
        {
            get
            {
                // Cached until dispose; a null result is asked for again on the next read.
                if (_ImageCollection16x16 == null)
                    _ImageCollection16x16 = GetImageCollection16x16();
                return _ImageCollection16x16;
            }
        }
        /// <summary>
        /// Whoever handles the message fills ImageCollection16x16; if no one does, the result is
        /// null.
        /// </summary>
        public static ImageCollection GetImageCollection16x16()
        {
            AppMsgGetMainFormImageCollection16x16 msg = new AppMsgGetMainFormImageCollection16x16();
            AppMsgDirektor.App.DistributeThisMsg(msg);
            return msg.ImageCollection16x16;
        }
        #endregion
        #region ToolTipController
        protected ToolTipController ToolTipController
        {
            get
            {
                // Prefers the main form's shared controller and creates an own one only when the
                // message returns none.
                if (_ToolTipController == null)
                {
                    AppMsgGetMainFormToolTipController msg = new AppMsgGetMainFormToolTipController();
                    DistributeThisAppMsg(msg);
                    if (msg.ToolTipController != null)
                        _ToolTipController = msg.ToolTipController;
                    else
                        _ToolTipController = new ToolTipController();
                }
                return _ToolTipController;
            }
        }

        /// <summary>
        /// Recursive over all descendants; only BaseControl and EditorContainer instances get the
        /// controller.
        /// </summary>
        private void pSetToolTipController(Control control)
        {
            foreach (Control ctrl in control.Controls)
            {
                if (ctrl is BaseControl)
                    ((BaseControl)ctrl).ToolTipController = ToolTipController;
                else if (ctrl is EditorContainer)
                    ((EditorContainer)ctrl).ToolTipController = ToolTipController;
                //
                pSetToolTipController(ctrl);
            }
        }

        private void pTerminateToolTipController(Control control)
        {
            foreach (Control ctrl in control.Controls)
            {
                if (ctrl is BaseControl)
                    ((BaseControl)ctrl).ToolTipController = null;
                else if (ctrl is EditorContainer)
                    ((EditorContainer)ctrl).ToolTipController = null;
                //
                pTerminateToolTipController(ctrl);
            }
            // Dropping the cache means a later read asks the main form again.
            _ToolTipController = null;
        }
        #endregion
        #region HelpGuide

        /// <summary>
        /// The panel is built from the first tutorial only; later calls restart that same panel and
        /// ignore the list passed in.
        /// </summary>
        protected void StartHelpGuide(List<Tuple<Object, string, GuideFlyoutLocation>> tutorial)
        {
            if (_GuideFlyoutPanel == null)
            {
                _GuideFlyoutPanel = new GuideFlyoutPanel(this, tutorial);
            }

            _GuideFlyoutPanel.Start();
        }

        /// <summary>
        /// Target of the F1 key; does nothing unless a subclass supplies a tutorial.
        /// </summary>
        protected virtual void StartHelpGuide()
        {
        }

        public void StopHelpGuide()
        {
            if (_GuideFlyoutPanel != null)
            {
                _GuideFlyoutPanel.Stop();
            }
        }

        protected void NextHelpGuide()
        {
            if (_GuideFlyoutPanel != null)
            {
                _GuideFlyoutPanel.Next();
            }
        }

        protected void PreviousHelpGuide()
        {
            if (_GuideFlyoutPanel != null)
            {
                _GuideFlyoutPanel.Previous();
            }
        }

        /// <summary>
        /// Escape stops the guide and is still passed on; F1 hands StartHelpGuide to a OneTickTimer
        /// and returns true, so the key is not processed further.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                StopHelpGuide();
            }
            else if (keyData == Keys.F1)
            {
                new OneTickTimer(
                delegate ()
                {
                    StartHelpGuide();
                });

                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #region Printing
        /// <summary>
        /// Null means nothing to print or export; subclasses return their printable component.
        /// </summary>
        public virtual IPrintable PrintableComponent
        {
            get { return null; }
        }
        public virtual IPrintable ExportComponent
        {
            get { return null; }
        }
        #endregion

        #endregion

        #region Designer-Code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shared by every ErrorInformant created during binding.
        /// </summary>
        protected DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider _DXErrorProvider;
        internal DevExpress.Utils.VisualEffects.AdornerUIManager AdornerUIManager;
        private DevExpress.Utils.VisualEffects.Guide Guide;

        /// <summary>
        /// Disposes the designer components first, then runs the extension's own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            pDispose(disposing);
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._DXErrorProvider = new DevExpress.XtraEditors.DXErrorProvider.DXErrorProvider(this.components);
            this.AdornerUIManager = new DevExpress.Utils.VisualEffects.AdornerUIManager(this.components);
            this.Guide = new DevExpress.Utils.VisualEffects.Guide();
            ((System.ComponentModel.ISupportInitialize)(this._DXErrorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdornerUIManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _DXErrorProvider
            // 
            this._DXErrorProvider.ContainerControl = this;
            // 
            // AdornerUIManager
            // 
            this.AdornerUIManager.Elements.Add(this.Guide);
            this.AdornerUIManager.Owner = this;
            // 
            // ExtensionBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ExtensionBase";
            this.Size = new System.Drawing.Size(175, 185);
            ((System.ComponentModel.ISupportInitialize)(this._DXErrorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdornerUIManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
    #region ControlBinder
    /// <summary>
    /// Configures an editor and creates its bindings in the subclass constructor; the bindings live
    /// in the control's DataBindings, so the binder itself only lives for the using block in
    /// BindThis.
    /// </summary>
    public abstract class ControlBinder : IDisposable
    {
        protected Control POControl;
        protected PropertyBase POBase;

        /// <summary>
        /// CausesValidation is forced on for validation inside the control; the property's NullText
        /// is copied only when the editor has none, and EditValueChanged firing is buffered.
        /// </summary>
        internal ControlBinder(PropertyBase poBase, Control poControl)
        {
            POBase = poBase;
            POControl = poControl;
            // für POCPValidatries (Validiering im Control) notwendig
            poControl.CausesValidation = true;
            //
            BaseEdit bE = poControl as BaseEdit;
            if (bE != null)
            {
                if (bE.Properties.NullText == String.Empty)
                    bE.Properties.NullText = poBase.NullText;
                bE.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
            }
        }
        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only drops references; bindings already added to the control stay in place.
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            POControl = null;
            POBase = null;
        }
        #endregion
        #region Binding
        /// <summary>
        /// Binds a control property to PropertyBase.Value with formatting, writing back on every
        /// property change; DataSourceNullValue = null makes a cleared editor write null.
        /// </summary>
        protected void MakeBinding(IBindableComponent bindableComponent, string controlProperty)
        {
            Binding bnd = new Binding(
                controlProperty,
                POBase,
                "Value",
                true,
                DataSourceUpdateMode.OnPropertyChanged)
            { DataSourceNullValue = null };
            //
            pRemoveBindings(bindableComponent.DataBindings, bnd);
            bindableComponent.DataBindings.Add(bnd);
        }

        protected void MakeBindingEnabled(IBindableComponent bindableComponent)
        {
            // Same pattern for Enabled, so the editor follows the property's Enabled state.
            Binding bnd = new Binding(
                "Enabled",
                POBase,
                "Enabled",
                true,
                DataSourceUpdateMode.OnPropertyChanged
                );
            pRemoveBindings(bindableComponent.DataBindings, bnd);
            bindableComponent.DataBindings.Add(bnd);
        }
        private void pRemoveBindings(ControlBindingsCollection dataBindings, Binding binding)
        {
            // Looks up an existing binding by the control property name.
            Binding checkBinding = dataBindings[binding.PropertyName];
            if (checkBinding != null)
                dataBindings.Remove(checkBinding);
        }
        #endregion

        public static void BindThis(PropertyBase poBase, Control poControl)
        {
            // IExternListEdit is tested before BaseEdit, so a control that is both takes the
            // extern-list path.
            if (poControl is IExternListEdit)
            {
                using (ControlBinderExternListEdit binder =
                    new ControlBinderExternListEdit(poBase, (IExternListEdit)poControl)) { }
            }
            else if (poControl is BaseEdit)
            {
                using (ControlBinderBaseEdit binder =
                    new ControlBinderBaseEdit(poBase, (BaseEdit)poControl)) { }
            }
            else
                throw new ArgumentException("Nicht unterstützter EditorTyp: " + poControl.Name);
        }
    }

    public class ControlBinderBaseEdit : ControlBinder
    {
        public ControlBinderBaseEdit(PropertyBase poBase, BaseEdit poControl)
            : base(poBase, poControl)
        {
            // Binds EditValue to the value and the control's Enabled to the property's Enabled.
            MakeBinding(poControl, "EditValue");
            MakeBindingEnabled(poControl);
        }
    }
    internal class ControlBinderExternListEdit : ControlBinder
    {
        internal ControlBinderExternListEdit(PropertyBase poBase, IExternListEdit poExternListEdit)
            : base(poBase, poExternListEdit as Control)
        {
            // The list is loaded before binding; without an ExternList afterwards no binding is
            // made.
            pLoadExternList(poExternListEdit);
            if (poExternListEdit.ExternList != null)
            {
                // The value binds to the list's Value, while Enabled binds on the control itself.
                MakeBinding(poExternListEdit.ExternList, "Value");
                MakeBindingEnabled(poExternListEdit as IBindableComponent);
            }
        }

        private void pLoadExternList(IExternListEdit externListEdit)
        {
            // Loads only when no list exists and a DataSourceFile is set.
            if (externListEdit.ExternList == null)
            {
                if (!String.IsNullOrEmpty(externListEdit.DataSourceFile))
                {
                    externListEdit.LoadExternListSource();
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Thrown for refused authorisation and for binding failures while loading an extension.
    /// </summary>
    public class CYRIVOExtensionBaseException : CYRIVOException
    {
        #region Konstruktor
        public CYRIVOExtensionBaseException(string message)
            : base(message)
        { }
        public CYRIVOExtensionBaseException(Exception innerException)
            : base(innerException)
        { }
        public CYRIVOExtensionBaseException(string message, Exception innerException)
            : base(message, innerException)
        { }
        #endregion
    }
    #region XOStyleInfo
    public sealed class XOStyleInfo
    {
        /// <summary>
        /// Default docking is left with auto-hide; Width and Height default to 0.
        /// </summary>
        public DockingStyle DockingStyle = DockingStyle.Left;
        public int Width;
        public int Height;
        public DockVisibility DockVisibility = DockVisibility.AutoHide;
    }
    #endregion
    #region ExtensionChangedEventArgs
    public sealed class ExtensionChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Internal constructor and setters mean only OnExtensionChanged fills these values.
        /// </summary>
        internal ExtensionChangedEventArgs()
        {
        }
        #region Eigenschaften
        private string _Caption;
        public string Caption
        {
            get { return _Caption; }
            internal set { _Caption = value; }
        }
        private string _Hint;
        public string Hint
        {
            get { return _Hint; }
            internal set { _Hint = value; }
        }
        /// <summary>
        /// Starts at -1, the same "no image" value ImageIndex reports.
        /// </summary>
        private int _ImageIndex = -1;
        public int ImageIndex
        {
            get { return _ImageIndex; }
            internal set { _ImageIndex = value; }
        }
        private Color _TabBackColor;
        public Color TabBackColor
        {
            get { return _TabBackColor; }
            internal set { _TabBackColor = value; }
        }
        #endregion
    }
    #endregion
}
