using System;
using System.ComponentModel;

using System.Collections;
using System.Collections.Generic;

using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;

using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB.Exceptions;
using cyrivo.security;
using System.Drawing;
using cyrivo.app.core;
using cyrivo.xpo.validation;
using System.Data;
using cyrivo.helper.list;
using cyrivo.helper;

namespace cyrivo.xpo
{
	/// <summary>
	/// CYRIVOObject implementiert das IXPobject, ISaveable
	/// </summary>
	[NonPersistent]
	public class CYRIVOObject : XPObject, ISaveable, INotifyParentChanged, IValidationErrorInfo, IWWWRepositoryProvider, IWWWMsgListener, IMsgListener, ISupportsChangedOn, IEnumerable, IDisposable
	{
		public static int NewCYRIVOOid = -1;

		private readonly Dictionary<string, PropertyBase> _POTable = new Dictionary<string,PropertyBase>();
        private readonly CYRIVOChildren _CYRIVOChildren;
        private readonly CYRIVOParents _CYRIVOParents;
		private PlainProperties _PlainProperties = new PlainProperties();

		private bool _Disposed;
        private bool _Persistable = true;
		private long _OptimisticLockCounter;
		private bool _MemoFieldChanged;
		private UnDoStack _UnDoStack;

		private int _CreatedBy = -1;
		private int _ChangedBy = -1;
		private DateTime _CreatedOn = System.DateTime.Now;
		private DateTime _ChangedOn = System.DateTime.Now;
		internal ParentChangedEventHandler _ParentChangedHandlers;
		private PropertyChangedEventHandler _PropertyChangedEventHandler;

		private bool _IsDirtyDetecting;
		private string _MetaDaten;

		//---------------------------------------------------------------------------

		protected CYRIVOObject(Session session) : base(session)
		{
			_CYRIVOChildren = new CYRIVOChildren(this);
			_CYRIVOParents = new CYRIVOParents(this);
			pCreatePOAndListParents();
		}

		private void pCreatePOAndListParents()
		{
			XPClassInfo xpClassInfo = ClassInfo;

			foreach (XPMemberInfo member in xpClassInfo.PersistentProperties)
			{
				// Key and XPO service fields get neither a PO nor a parent entry, so they cannot
				// be edited through this class.
				if (!member.IsKey && !(member is DevExpress.Xpo.Metadata.Helpers.ServiceField))
				{
					// Association members become parent links, whose values the undo stack tracks
					// as objects.
					if (member.IsAssociation)
					{
						_CYRIVOParents.Add(member.Name);
					}
					else
					{
						PropertyBase po = Factory.XPO.NewPO(member.Name);
						// Members without a registered PO type are listed as plain properties and
						// are not covered by undo, dirty checks or validation.
						if (po == null)
						{
							_PlainProperties.Add(member.Name);
						}
						else
						{
							po.Parent = this;
							_POTable.Add(member.Name, po);

							//--- Verhindern aller Stringfelder grösser als in der Persistenzschicht definiert
							if (member.MemberType.Equals(typeof(string)) && member.MappingFieldSize > 0)
							{
								po.AddValidation("ValidationStringMax", member.MappingFieldSize);
							}
						}
					}
				}
			}

			//--- Children kontrollieren
			foreach (XPMemberInfo coll in xpClassInfo.AssociationListProperties)
			{
				_CYRIVOChildren.Add(coll.Name);
			}
		}

		//---------------------------------------------------------------------------

		#region IDisposable Members
		/// The object will be disposed
		/// <summary>
		/// The object will be disposed
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
            try
            {
                // The non-short-circuit & evaluates both flags; the try/finally marks the record
                // disposed even if a PO's Dispose throws.
                if (!_Disposed & disposing)
                {
                    pResetUnDoStack();
                    CYRIVOMsgDirektor.XPO.UnSubscribeThis(this);
                    foreach (KeyValuePair<string, PropertyBase> pair in _POTable)
                    {
                        pair.Value.Dispose();
                    }
                    _POTable.Clear();
                }
            }
            finally
            {
                _Disposed = true;
            }
		}

		/// The object was disposed
		/// <summary>
		/// The object was disposed
		/// </summary>
		public bool Disposed
		{
			get
			{
				// A record XPO has invalidated is reported as disposed as well, so the getters
				// then return defaults.
				if (_Disposed)
					return true;
				else
					return this.IsInvalidated;
			}
		}
		#endregion

		#region XPO.XPObject Members
		public bool IsNew
		{
			// Unsaved records carry a negative Oid, so a negative value marks the record as new.
			get { return this.Oid < 0; }
		}

		/// <summary>
		/// Only valid for IsNewObject = false
		/// </summary>
		protected override void OnLoaded()
		{
			base.OnLoaded();
			// Only a record whose undo stack already existed (a reload) re-raises PropertyChanged
			// for every PO, so bound controls pick up the freshly loaded values; a first load
			// skips it.
			bool undoStackExists = _UnDoStack != null;
			// The stack is dropped and rebuilt before the flags are reset, so the original values
			// pushed are those just read from the database.
			pResetUnDoStack();
			AfterFactoryConstruction();
			pResetChangendFlags();
			if (undoStackExists)
			{
				pUpdatePOBindings();
			}
		}

		//---------------------------------------------------------------------------

		/// <summary>
		/// Only valid for IsNewObject = false
		/// </summary>
		[NonPersistent]
		internal long OptimisticLockCounter
		{
			get { return _OptimisticLockCounter; }
		}

		private void pResetChangendFlags()
		{
			_MemoFieldChanged = false;
			// A missing OptimisticLockField value is read as "0", so a new row starts with counter
			// 0.
			_OptimisticLockCounter = Int64.Parse(cyrivo.helper.String.IfNull(GetMemberValue("OptimisticLockField"),"0"));
		}

		internal void AfterFactoryConstruction()
		{
			pInitializeUnDoStack();
            SubscribeThisCYRIVOMsg();
		}

		#region UnDoStack
		private void pInitializeUnDoStack()
		{
			if (_UnDoStack != null)
				return;
			// The stack holds at most 50 steps; the original values are pushed before
			// OnUnDoStackCreated so subclasses find them in place.
			_UnDoStack = new UnDoStack(50);
			_UnDoStack.UnDoEvent += pSetPropertyValueAndRaisePropertyChanged;
			pPushOriginalValueToUndoStack();
			OnUnDoStackCreated();
		}

		/// <summary>
		/// evt. benötigte Event subscriptions zum Zeitpunkt erzeugen
		/// </summary>
		protected virtual void OnUnDoStackCreated()
		{}

		private void pResetUnDoStack()
		{
			if (_UnDoStack == null)
				return;

			_UnDoStack.UnDoEvent -= pSetPropertyValueAndRaisePropertyChanged;
			_UnDoStack.Dispose();
			_UnDoStack = null;
		}

		private void pPushOriginalValueToUndoStack() // Objekt ist im Ladevorgang
		{
			foreach (KeyValuePair<string, PropertyBase> pair in _POTable)
			{	
				Type valueType = pair.Value.ValueType;
				if (valueType.Equals(typeof(string)))
				{
					// A new record pushes null originals, so any value assigned later counts as a
					// change against "nothing".
					_UnDoStack.PushOriginalString(pair.Value.PropertyName,(IsNew) ? null : GetPropertyValue<string>(pair.Value.PropertyName));
				}
				else if (valueType.Equals(typeof(long)))
				{
					_UnDoStack.PushOriginalNumeric(pair.Value.PropertyName, (IsNew) ? (long ?) null : GetPropertyValue<long ?>(pair.Value.PropertyName));
				}
				else if (valueType.Equals(typeof(int)))
				{
					_UnDoStack.PushOriginalNumeric(pair.Value.PropertyName,(IsNew) ? (int ?) null : GetPropertyValue<int ?>(pair.Value.PropertyName));
				}
				else if (valueType.Equals(typeof(double)))
				{
					_UnDoStack.PushOriginalNumeric(pair.Value.PropertyName,(IsNew) ? (double ?) null : GetPropertyValue<double ?>(pair.Value.PropertyName));
				}
				else if (valueType.Equals(typeof(bool)))
				{
					// Bools are stored as 1 or 0, and a new record starts at 0 (false) rather than
					// null.
					_UnDoStack.PushOriginalNumeric(pair.Value.PropertyName,(IsNew) ? 0 : (GetPropertyValue<bool>(pair.Value.PropertyName))?1:0 );
				}
				else if (valueType.Equals(typeof(char)))
				{
					_UnDoStack.PushOriginalNumeric(pair.Value.PropertyName,(IsNew) ? (char ?) null : GetPropertyValue<char ?>(pair.Value.PropertyName));
				}
				else if (valueType.Equals(typeof(DateTime)))
				{
					// DateTimes are kept as Ticks, and unlike the other types their current value
					// is pushed even for a new record.
					DateTime ? value = GetPropertyValue<DateTime ?>(pair.Value.PropertyName);
					_UnDoStack.PushOriginalNumeric(pair.Value.PropertyName,(value == null) ? (long ?) null : value.Value.Ticks);
				}
				else if (valueType.Equals(typeof(decimal)))
				{
					_UnDoStack.PushOriginalDecimal(pair.Value.PropertyName,(IsNew) ? (decimal ?) null : GetPropertyValue<decimal ?>(pair.Value.PropertyName));
				}
			}
			foreach (string parentName in _CYRIVOParents)
			{
				_UnDoStack.PushOriginalObject(parentName,(IsNew) ? null : GetPropertyValue(parentName));
			}
		}

		private void pUpdatePOBindings() 
		{ 
			foreach (KeyValuePair<string, PropertyBase> pair in _POTable)
			{
				OnPropertyChanged(pair.Value.PropertyName);
			}
		}
		#endregion
		#endregion
		#region public properties
		public PlainProperties PlainProperties
		{
			get { return _PlainProperties; }
		}

		public void SetMemberValue(string propertyName, object newValue)
		{ SetValue(propertyName, newValue); }

		//  Alle POs um den geänderten String erweitern
		/// <summary>
		/// alle Propertys -  um den geänderten String erweitern
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">Stringwert</param>
		public void SetValue<T>(string newValue) where T : PropertyBase
		{
			// While XPO is loading, the value goes straight to the persistent field, because POs
			// and the undo stack are not yet in step with the record.
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseString)this[typeof(T).Name]).Value = newValue;
		}

		// Alle POs von long
		/// <summary>
		/// Alle POs von long
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">long Wert</param>
		public void SetValue<T>(long? newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseLong)this[typeof(T).Name]).Value = newValue;
		}

		// Alle POs mit long
		/// <summary>
		/// Alle POs mit long
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">long Wert</param>
		public void SetValue<T>(long newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseLong)this[typeof(T).Name]).Value = newValue;
		}


		// Alle POs von int
		/// <summary>
		/// Alle POs von int
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">int Wert</param>
		public void SetValue<T>(int? newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseInt)this[typeof(T).Name]).Value = newValue;
		}

		// Alle POs mit int
		/// <summary>
		/// Alle POs mit int
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">int Wert</param>
		public void SetValue<T>(int newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseInt)this[typeof(T).Name]).Value = newValue;
		}


		// Alle POs von double
		/// <summary>
		/// Alle POs von double
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">double Wert</param>
		public void SetValue<T>(double? newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseDouble)this[typeof(T).Name]).Value = newValue;
		}

		// Alle POs von double
		/// <summary>
		/// Alle POs von double
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">double Wert</param>
		public void SetValue<T>(double newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseDouble)this[typeof(T).Name]).Value = newValue;
		}


		// Alle POs von decimal
		/// <summary>
		/// Alle POs von decimal
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">decimal Wert</param>
		public void SetValue<T>(decimal? newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseDecimal)this[typeof(T).Name]).Value = newValue;
		}

		// Alle POs von decimal
		/// <summary>
		/// Alle POs von decimal
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">decimal Wert</param>
		public void SetValue<T>(decimal newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseDecimal)this[typeof(T).Name]).Value = newValue;
		}


		// Alle POs von bool
		/// <summary>
		/// Alle POs von bool
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">bool Wert</param>
		public void SetValue<T>(bool newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseBool)this[typeof(T).Name]).Value = newValue;
		}


		// Alle POs von datetime
		/// <summary>
		/// Alle POs von datetime
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">datetime Wert</param>
		public void SetValue<T>(DateTime? newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseDateTime)this[typeof(T).Name]).Value = newValue;
		}

		// Alle POs von DateTime
		/// <summary>
		/// Alle POs von DateTime
		/// </summary>
		/// <typeparam name="T">Property</typeparam>
		/// <param name="newValue">DateTime Wert</param>
		public void SetValue<T>(DateTime newValue) where T : PropertyBase
		{
			if (IsLoading)
				SetPropertyValue(typeof(T).Name, newValue);
			else
				((PropertyBaseDateTime)this[typeof(T).Name]).Value = newValue;
		}

		/// <summary>
		/// Setzen des Propertyswertes
		/// </summary>
		public void SetValue(string propertyName, Object newValue)
		{
			if (IsLoading)
			{
				SetPropertyValue(propertyName, newValue);
				return;
			}

			PropertyBase p = this[propertyName];
			Type dataTyp = p.ValueType;
			if (dataTyp.Equals(typeof(string)))
			{
				((PropertyBaseString)p).Value = (string)newValue;
				return;
			}
			if (dataTyp.Equals(typeof(long)))
			{
				((PropertyBaseLong)p).Value = (long ?)newValue;
				return;
			}
			if (dataTyp.Equals(typeof(int)))
			{
				((PropertyBaseInt)p).Value = (int ?)newValue;
				return;
			}
			if (dataTyp.Equals(typeof(DateTime)))
			{
				((PropertyBaseDateTime)p).Value = (DateTime ?)newValue;
				return;
			}
			if (dataTyp.Equals(typeof(double)))
			{
				((PropertyBaseDouble)p).Value = (double ?)newValue;
				return;
			}
			if (dataTyp.Equals(typeof(decimal)))
			{
				((PropertyBaseDecimal)p).Value = (decimal ?)newValue;
				return;
			}
			if (dataTyp.Equals(typeof(bool)))
			{
				((PropertyBaseBool)p).Value = (newValue != null && (bool) newValue);
				return;
			}
			throw new CYRIVOObjectException("Nicht unterstützter Datentyp: " + dataTyp.Name);
		}

		//	 POs mit Sichtungsnachweis


		// Mit Sichtungsnachweis
		/// <summary>
		/// Mit Sichtungsnachweis
		/// </summary>
		/// <typeparam name="V">Werttyp</typeparam>
		/// <typeparam name="P">Property</typeparam>
		/// <returns>T</returns>
		public V GetValue<V, P>() where P : PropertyBase
		{
			return this.GetValue<V>(typeof(P).Name);
		}

		/// <summary>
		/// Mit Sichtungsnachweis
		/// </summary>
		/// <typeparam name="V">Werttyp</typeparam>
		/// <param name="property">&lt;P&gt;</param>
		/// <returns>T</returns>
		public T GetValue<T>(Type property)
		{
			return this.GetValue<T>(property.Name);
		}

		/// <summary>
		/// Mit Sichtungsnachweis
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="propertyName"></param>
		/// <returns>T</returns>
		public T GetValue<T>(string propertyName)
		{
			if (Disposed)
				return default(T);
			if (IsLoading)
				return GetPropertyValue<T>(propertyName);
			else
				return (T)GetValue(propertyName);
		}

		/// <summary>
		/// holt den WertAls btjek aus dem Property
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns>der Wert als System.Object aus dem PO</returns>
		public object GetValue(string propertyName)
		{
			if (Disposed)
				return null;
			if (IsLoading)
				return GetPropertyValue(propertyName);

			PropertyBase p = this[propertyName];
			Type dataTyp = p.ValueType;
			if (dataTyp.Equals(typeof(string)))
			{
				return ((PropertyBaseString)p).Value;
			}
			if (dataTyp.Equals(typeof(long)))
			{
				return ((PropertyBaseLong)p).Value;
			}
			if (dataTyp.Equals(typeof(int)))
			{
				return ((PropertyBaseInt)p).Value;
			}
			if (dataTyp.Equals(typeof(DateTime)))
			{
				return ((PropertyBaseDateTime)p).Value;
			}
			if (dataTyp.Equals(typeof(decimal)))
			{
				return ((PropertyBaseDecimal)p).Value;
			}
			if (dataTyp.Equals(typeof(double)))
			{
				return ((PropertyBaseDouble)p).Value;
			}
			if (dataTyp.Equals(typeof(bool)))
			{
				return ((PropertyBaseBool)p).Value;
			}
			throw new CYRIVOObjectException("Nicht unterstützter Datentyp: " + dataTyp.Name);
		}

		public PropertyBase this[string propertyName]
		{ get { return _POTable[propertyName]; } }

		public PropertyBase Property(string propertyName)
		{ return this[propertyName]; }

		/// <summary>
		/// Property mit angegebenem Namen enthalten?
		/// </summary>
		/// <param name="propertyName">Name des Properties</param>
		/// <returns>bool</returns>
		public bool ContainsThisProperty(string propertyName)
		{
			return _POTable.ContainsKey(propertyName);
		}

		/// <summary>
		/// alle Properties
		/// </summary>
		/// <returns></returns>
		public IEnumerator GetEnumerator() 
		{
			return _POTable.Values.GetEnumerator();	
		}

		protected virtual void OnSetParent(CYRIVOObject newParent)
		{}

		protected virtual void OnSetChild(CYRIVOObject newChild)
		{}

		private void pOnSetParentChild(CYRIVOObject newParent)
		{
			if (newParent != null)
			{
                // A child takes the parent's Persistable setting, and the parent is told of its
                // new child before OnSetParent and ParentChanged fire.
                Persistable = newParent.Persistable;
                newParent.OnSetChild(this);
			}
			OnSetParent(newParent);
			if (_ParentChangedHandlers != null)
			{
				_ParentChangedHandlers(this, new ParentChangedEventArgs(newParent));
			}
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Parent mit angegebenen Typnamen enthalten?
		/// </summary>
		/// <param name="parentTypeName">TypeName des Eo.TypeName</param>
		/// <returns>bool</returns>
		public bool ContainsThisParent(string parentTypeName)
		{
			return (Session.Dictionary.GetClassInfo(this).FindMember(parentTypeName) != null);
		}

		/// <summary>
		/// Parent verfügbar.
		/// </summary>
		/// <param name="parent">neuer Wert</param>
		/// <returns>CYRIVOObject</returns>
		public object GetParent(Type parent)
		{
			return GetPropertyValue(parent.Name);
		}

		/// <summary>
		/// Parent verfügbar.
		/// </summary>
		/// <param name="parentTypeName"></param>
		/// <returns>CYRIVOObject</returns>
		public object GetParent(string parentTypeName)
		{
			if (IsLoading)
				return GetPropertyValue(parentTypeName);
			else
				return PeekPropertyValueCYRIVOObject(parentTypeName);
		}

		/// <summary>
		/// das Parent typisisert zurückgeben
		/// </summary>
		/// <typeparam name="T">gewünschter Typ</typeparam>
		/// <returns>das gewünschte typisierte Object</returns>
		public T GetParent<T>() where T : CYRIVOObject
		{
			if (IsLoading)
				return GetPropertyValue<T>(typeof(T).Name);
			else
				return (T)PeekPropertyValueCYRIVOObject(typeof(T).Name);
		}

		/// <summary>
		/// das neue Parent setzen
		/// </summary>
		/// <param name="newValue">T</param>
		public void SetParent<T>(T newValue) where T : CYRIVOObject
		{
			if (IsLoading)
			{
				SetPropertyValue<T>(typeof(T).Name, newValue);
                // During loading the parent link is set without an undo entry, but the parent and
                // child hooks still run.
                pOnSetParentChild(newValue);
				return;
			}
			// A disposed or deleted record silently ignores parent changes.
			if (!IsEditable)
				return;

			if (PushPropertyValue(typeof(T).Name, newValue))
                pOnSetParentChild(newValue);
		}

		public void SetParent(string parentTypeName, object newValue)
		{
			if (IsLoading)
			{
				SetPropertyValue(parentTypeName, newValue);
				pOnSetParentChild(newValue as CYRIVOObject);
				return;
			}
			if (!IsEditable)
				return;

			if (PushPropertyValue(parentTypeName, newValue as CYRIVOObject))
				pOnSetParentChild(newValue as CYRIVOObject);
		}

		event ParentChangedEventHandler INotifyParentChanged.ParentChanged
		{
			add { _ParentChangedHandlers += value; }
			remove { _ParentChangedHandlers -= value; }
		}
		//---------------------------------------------------------------------------

		protected override XPCollection CreateCollection(XPMemberInfo property)
		{
			return new CYRIVOCollection(Session,this,property);
		}

		/// <summary>
		/// Spezialisierte Collection mit angegebenen Typen enthalten?
		/// </summary>
		/// <param name="myEOTypeName">EOTypeName des Members</param>
		/// <returns>bool</returns>
		public bool ContainsThisChild(string myEOTypeName)
		{
			// Child collections are found by the naming convention "Coll_" plus the child type
			// name.
			return (Session.Dictionary.GetClassInfo(this).FindMember("Coll_" + myEOTypeName) != null);
		}

		/// <summary>
		/// Spezialisierte Children Collection liefern
		/// </summary>
		/// <param name="child">Type der Children</param>
		/// <returns>CYRIVOCollection</returns>
		public CYRIVOCollection GetChildren(Type child)
		{
			return (CYRIVOCollection)GetCollection("Coll_" + child.Name);
		}

		/// <summary>
		/// Spezialisierte Children Collection liefern
		/// </summary>
		/// <param name="eoTypeName">TypeName der Eo's</param>
		/// <returns>CYRIVOCollection</returns>
		public CYRIVOCollection GetChildren(string eoTypeName)
		{
			return (CYRIVOCollection)GetCollection("Coll_" + eoTypeName);
		}


		internal object PeekPropertyValueNumeric(string propertyName)
		{
			if (_UnDoStack == null)
				return null;
			else
				return _UnDoStack.PeekNumericValue(propertyName);
		}

		#region Push Property Value to Check Dirty
		internal string PeekPropertyValueString(string propertyName, bool isMemo)
		{
			if (_UnDoStack == null)
				return null;
			else
			{
				if (isMemo)
					return GetPropertyValue<string>(propertyName);
				else
					return _UnDoStack.PeekStringValue(propertyName);
			}
		}

		internal decimal ? PeekPropertyValueDecimal(string propertyName)
		{
			if (_UnDoStack == null)
				return null;
			else
				return _UnDoStack.PeekDecimalValue(propertyName);
		}

		internal CYRIVOObject PeekPropertyValueCYRIVOObject(string propertyName)
		{
			if (_UnDoStack == null)
				return null;
			else
				return (CYRIVOObject) _UnDoStack.PeekObjectValue(propertyName);
		}

		internal bool PushPropertyValue(string propertyName, long ? newValue)
		{
			if (_UnDoStack == null || CancelPropertyChanging(propertyName, newValue))
				return false;

			if (_UnDoStack.PushNumericValue(propertyName, newValue))
			{
				pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);
				return true;
			}
			else
				return false;
		}

		internal bool PushPropertyValue(string propertyName, int? newValue)
		{
			if (_UnDoStack == null || CancelPropertyChanging(propertyName, newValue))
				return false;

			if (_UnDoStack.PushNumericValue(propertyName, newValue))
			{
				pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);
				return true;
			}
			else
				return false;
		}

		internal bool PushPropertyValue(string propertyName, double? newValue)
		{
			if (_UnDoStack == null || CancelPropertyChanging(propertyName, newValue))
				return false;

			if (_UnDoStack.PushNumericValue(propertyName, newValue))
			{
				pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);
				return true;
			}
			else
				return false;
		}

		internal bool PushPropertyValue(string propertyName, DateTime? newValue)
		{
			if (_UnDoStack == null || CancelPropertyChanging(propertyName, newValue))
				return false;

			long ? longValue = null;
			if (newValue != null)
				longValue = newValue.Value.Ticks;

			if (_UnDoStack.PushNumericValue(propertyName, longValue))
			{
				pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);
				return true;
			}
			else
				return false;
		}

		internal bool PushPropertyValue(string propertyName, decimal? newValue)
		{
			if (_UnDoStack == null || CancelPropertyChanging(propertyName, newValue))
				return false;

			if (_UnDoStack.PushDecimalValue(propertyName, newValue))
			{
				pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);
				return true;
			}
			else
				return false;
		}

		//--- Stringverarbeitung Beginn
		internal bool PushPropertyValue(string propertyName, string newValue, bool isMemo)
		{
			if (_UnDoStack == null || CancelPropertyChanging(propertyName, newValue))
				return false;

			if (!isMemo)
			{
				if (_UnDoStack.PushStringValue(propertyName, newValue))
				{
					pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);	
					return true;
				}
			}
			else
			{
				// Memo fields bypass the undo stack: the stored value is compared directly and a
				// change only sets _MemoFieldChanged, so memo edits cannot be undone step by step
				// but still make the record dirty.
				if (GetPropertyValue<string>(propertyName) != newValue)
				{
					_MemoFieldChanged = true;
					pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);
					return true;
				}
			}
			return false;
		}
		//--- Stringverarbeitung Ende

		internal bool PushPropertyValue(string propertyName, CYRIVOObject newValue)
		{
			if (_UnDoStack == null)
				return false;
			
			CYRIVOObject oldObjectValue = PeekPropertyValueCYRIVOObject(propertyName);
			if (oldObjectValue == null && newValue == null)
				return false;

			// Two stored parents with the same Oid count as unchanged even if they are different
			// instances, so no undo entry or ParentChanged event is produced. New parents all have
			// the Oid -1 and are different objects.
			if (oldObjectValue != null && newValue != null && oldObjectValue.Oid == newValue.Oid && !newValue.IsNew)
				return false;

			if (CancelPropertyChanging(propertyName, newValue))
				return false;

			if (_UnDoStack.PushObjectValue(propertyName, newValue))
			{
				pSetPropertyValueAndRaisePropertyChanged(propertyName, newValue);
				return true;
			}
			else
				return false;
		}
		#endregion Push Property Value to Check Dirty

		protected virtual bool CancelPropertyChanging(string propertyName, Object newValue)
		{
			return false;
		}

		private void pSetPropertyValueAndRaisePropertyChanged(string propertyName, Object newValue)
		{
			// A non-persistable record keeps its values only in the undo stack; PropertyChanged is
			// still raised, and reads go through the POs rather than the persistent field.
			if (Persistable)
				SetPropertyValue(propertyName, newValue);
			OnPropertyChanged(propertyName);
		}
		private void pSetPropertyValueAndRaisePropertyChanged(UnDoEventArgs e)
		{
			pSetPropertyValueAndRaisePropertyChanged(e.PropertyName, e.NewValue);
		}

		public event PropertyChangedEventHandler PropertyChanged
		{
			add { _PropertyChangedEventHandler += value; }
			remove { _PropertyChangedEventHandler -= value; }
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (ContainsThisProperty(propertyName))
			{
				Property(propertyName).OnPropertyChanged();
				if (_PropertyChangedEventHandler != null)
				{
					_PropertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Das Objekt wurde verändert.
		/// </summary>
		public virtual bool IsDirty
		{
			get
			{
				// _IsDirtyDetecting guards against re-entry: a child that asks its parent for
				// IsDirty while this check runs gets false instead of recursing endlessly. The
				// re-entrant call returns before the try, so it leaves the outer check's flag set.
				if (_IsDirtyDetecting || IsLoading || IsDeleted || IsEmpty)
					return false;
				try
				{
					_IsDirtyDetecting = true;

					if (IsDirtyProperties)
						return true;
					return IsDirtyChildren;
				}
				finally
				{
					// The flag is cleared in finally, so an exception from a child does not leave
					// this record reporting clean forever.
					_IsDirtyDetecting = false;
				}
			}
		}



		//---------------------------------------------------------------------------
		/// <summary>
		/// Die Aggregations sind verändert.
		/// </summary>
		public bool IsDirtyProperties
		{
			get
			{
				if (Disposed)
					return false;
				// A new record that has been deleted still counts as dirty, so the deletion
				// reaches the session.
				if (IsDeleted && IsNew)
					return true;
				if (Repository != null && Repository.IsDirty)
					return true;
				if (_MemoFieldChanged)
					return true;
				// Asking for dirtiness creates the undo stack on demand, which also snapshots the
				// current values as originals if none exist yet.
				pInitializeUnDoStack();
				return _UnDoStack.IsDirty;
			}
		}

		public bool IsDirtyChildren 
		{
			get { return _CYRIVOChildren.IsDirty; }
		}

		///---------------------------------------------------------------------------
		/// <summary>
		/// Anzahl der Undos
		/// </summary>
		[NonPersistent]
		public byte UndoLevel
		{
			get
			{
				// With no undo stack yet, zero is reported and no stack is created.
				return _UnDoStack?.UndoLevel ?? 0;
			}
			set
			{
				pInitializeUnDoStack();
				_UnDoStack.UndoLevel = value;
			}
		}

		/// <summary>
		/// Alle Änderung seit dem letzten Tranzaktionsnachweis
		/// wiederrufen.
		/// </summary>
		public virtual bool UnDo() 
		{ 
			// This throws if the undo stack does not yet exist; the record must have been loaded
			// or initialised first.
			return _UnDoStack.UnDo(1); 
		}

		/// <summary>
		/// Alle Änderung seit n-Schritte wiederrufen
		/// </summary>
		/// <param name="steps">Anzahl Schritte</param>
		/// <returns>funktioniert</returns>
		public virtual bool UnDo(int steps) 
		{ 
			// Undoing at least as many steps as the current edit level takes the record back to
			// its loaded state, so the memo flag and lock counter are reset too; a partial undo
			// keeps them.
			bool wasEditing = (steps >= _UnDoStack.EditLevel);
			bool funkt = _UnDoStack.UnDo(steps); 
			if (wasEditing)
				pResetChangendFlags();
            InvalidateAllPO();
            return funkt;
		}

		/// <summary>
		/// Das Undo setzen
		/// </summary>
		public virtual void UnDoAll() 
		{ 
			// This calls the virtual UnDo(int), so the flags are reset and the POs invalidated
			// both there and again here.
			UnDo(UndoLevel); 
			pResetChangendFlags();
			InvalidateAllPO();
		}

		/// <summary>
		/// Alle Änderung seit dem letzten Undo-Schritt wiederrufen.
		/// </summary>
		public virtual bool ReDo() 
		{ 
			return _UnDoStack.ReDo(1); 
		}

		/// <summary>
		/// Alle Änderung bis zum n-Undo-Schritt wiederrufen.
		/// </summary>
		public virtual bool ReDo(int steps) 
		{ 
			return _UnDoStack.ReDo(steps); 
		}

		//---------------------------------------------------------------------------
		internal object PeekOriginalPropertyValueNumeric(string propertyName)
		{
			pInitializeUnDoStack();
			return _UnDoStack.PeekOriginalNumeric(propertyName);
		}

		internal string PeekOriginalPropertyValueString(string propertyName)
		{
			pInitializeUnDoStack();
			return _UnDoStack.PeekOriginalString(propertyName);
		}

		internal decimal ? PeekOriginalPropertyValueDecimal(string propertyName)
		{
			pInitializeUnDoStack();
			return _UnDoStack.PeekOriginalDecimal(propertyName);
		}

		internal CYRIVOObject PeekOriginalPropertyValueCYRIVOObject(string propertyName)
		{
			pInitializeUnDoStack();
			return (CYRIVOObject)_UnDoStack.PeekOriginalObject(propertyName);
		}

		//  Zeigt den Originalwert des PO mit dem angegebenen Namen als T an
		/// <summary>
		/// Zeigt den Originalwert des PO mit dem angegebenen Namen als T an
		/// </summary>
		/// <typeparam name="T">PO</typeparam>
		/// <param name="propertyName">Name des Properties</param>
		/// <returns>originaler Wert als T</returns>
		public T GetOriginalValue<T>(string propertyName)
		{	
			// During loading original values are not yet known, so the default is returned.
			if (Disposed || IsLoading)
				return default(T);
			
			return (T)GetOriginalValue(propertyName);
		}

		//  Zeigt den Wert im, aktuellen Transaktionsabschnitt angelegten, Datenobjektes
		//  als ein btjek
		/// <summary>
		/// Zeigt den Wert im, aktuellen Transaktionsabschnitt angelegten, Datenobjektes
		/// als ein System.Object
		/// </summary>
		/// <param name="propertyName">Name des Properties</param>
		/// <returns>Wert als System.Object aus dem angegebenen aktuellen PO</returns>
		public object GetOriginalValue(string propertyName)
		{
			
			if (Disposed || IsLoading)
				return null;

			PropertyBase p = this[propertyName];
			Type dataTyp = p.ValueType;
			if (dataTyp.Equals(typeof(string)))
			{
				return ((PropertyBaseString)p).OriginalValue;
			}
			if (dataTyp.Equals(typeof(long)))
			{
				return ((PropertyBaseLong)p).OriginalValue;
			}
			if (dataTyp.Equals(typeof(int)))
			{
				return ((PropertyBaseInt)p).OriginalValue;
			}
			if (dataTyp.Equals(typeof(DateTime)))
			{
				return ((PropertyBaseDateTime)p).OriginalValue;
			}
			if (dataTyp.Equals(typeof(decimal)))
			{
				return ((PropertyBaseDecimal)p).OriginalValue;
			}
			if (dataTyp.Equals(typeof(double)))
			{
				return ((PropertyBaseDouble)p).OriginalValue;
			}
			if (dataTyp.Equals(typeof(bool)))
			{
				return ((PropertyBaseBool)p).OriginalValue;
			}
			throw new CYRIVOObjectException("Es werden nur nullfähige Datentypen unterstützt: " + dataTyp.Name);
		}
		//---------------------------------------------------------------------------
		/// <summary>
		/// Validiert alle POs des Objektes
		/// </summary>
		public bool IsValid
		{
			get
			{
				if (IsLoading)
					return false;
				if (IsDeleted)
					return true;
				// DB-Felder müssen validiert werden.
				// Bei den anderen Feldern wird Sinnvollerweise als "dirty" invalidiert.
				if (!IsNew && !IsDirty)
					return true;

				if (!IsValidProperties)
					return false;
					
				using (CYRIVOValidationList validation = new CYRIVOValidationList())
				{
					if (!OnValidating(validation))
						return false;
				}
				return IsValidChildren;
			}
		}

		public bool IsValidChildren
		{
			get { return _CYRIVOChildren.IsValid; }
		}

		/// <summary>
		/// Overwrite
		/// </summary>
		/// <param name="validationList">CyrivoValidationList</param>
		/// <returns>result</returns>
		protected virtual bool OnValidating(CYRIVOValidationList validationList)
		{
			if (Disposed)
				return false;

			if (validationList != null && !validationList.IsEmpty)
				if (!validationList.IsValid)
					return false;

			return true;
		}

		/// <summary>
		/// Validiert einen Wert aus einer PO gegen eine Validation
		/// </summary>
		public ValidationBase AddValidation(string propertyName, string validationName)
		{
			return _POTable[propertyName].AddValidation(validationName);
		}
		public ValidationBase AddValidation(string propertyName, string validationName, Object arg)
		{
			return _POTable[propertyName].AddValidation(validationName, arg);
		}
		//---------------------------------------------------------------------------
		public void RemoveValidation(string propertyName, string validationName)
		{
			_POTable[propertyName].RemoveValidation(validationName);
		}
		//---------------------------------------------------------------------------

		/// <summary>
		/// Validiert alle POs des Objektes
		/// </summary>
		internal bool IsValidProperties
		{
			get
			{
				bool result = true;
				foreach (KeyValuePair<string, PropertyBase> pair in _POTable)
				{
					// The &= keeps iterating after the first failure, so every PO evaluates and
					// records its own validation state.
					result &= pair.Value.IsValid;
				}
				return result;
			}
		}
		//---------------------------------------------------------------------------
		public void InvalidateAllPO()
		{
			foreach (KeyValuePair<string, PropertyBase> pair in _POTable)
			{
				pair.Value.InValidate();
			}
		}
		//---------------------------------------------------------------------------
		ValidationErrorInfoList IValidationErrorInfo.GetError() { return ((IValidationErrorInfo)this).GetError(null); }
		ValidationErrorInfoList IValidationErrorInfo.GetError(string objectname)
		{
			using (CYRIVOValidationList validationList = new CYRIVOValidationList())
			{
				// GetError returns an empty list whenever OnValidating passes, so errors come only
				// from a list that failed.
				if (OnValidating(validationList))
					return ValidationErrorInfoList.Empty;
				if (validationList == null || validationList.IsEmpty)
					return ValidationErrorInfoList.Empty;
				return validationList.ErrorInfoList(objectname);
			}
		}


		/// <summary>
		/// liefert die Validierungsnachweise des Objektes
		/// </summary>
		public ValidationErrorInfoList ErrorInfoList
		{
			get
			{
				ValidationErrorInfoList ret = ((IValidationErrorInfo)this).GetError(null);
				foreach(PropertyBase po in this)
				{
					ret.Merge(((IValidationErrorInfo)po).GetError());
				}
				return ret;
			}
		}

		/// <summary>
		/// Das Objekt kann/soll gelöscht werden wenn es keine Attribute hat
		/// </summary>
		public virtual bool IsEmpty
		{
			get { return false; }
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Das Objekt kann/soll gelöscht werden wenn es keine Attribute hat
		/// </summary>
		public virtual bool DeleteIfEmpty
		{
			get { return true; }
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Ist dieses Objekt löschbar ?
		/// </summary>
		public virtual bool IsDeletable
		{
			get { return (!IsNew && !Disposed);  }
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Ist dieses Objekt editierbar ?
		/// </summary>
		public virtual bool IsEditable
		{
			get { return (!Disposed && IsDeleted == false);  }
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Ist dieses Objekt speicherbar ?
		/// </summary>
		public bool IsStorable 
		{ 
			get 
			{ 
				// Only a live, persistable record that has changed and passes validation may be
				// saved.
				if (Disposed || IsLoading || !Persistable || !IsDirty)
					return false;
				return IsValid;
			} 
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Ist dieses Objekt Persistierbar ?
		/// </summary>
		[NonPersistent]
		public bool Persistable
		{
			get { return _Persistable; }
			set
			{
				if (_Persistable != value)
				{
					_Persistable = value;
					OnPersistenceChanged();
				}
                // Children are updated on every assignment, even when this record's own value is
                // unchanged.
                _CYRIVOChildren.SetPersistable(value);
            }
		}

		protected virtual void OnPersistenceChanged()
		{
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Validiert das Objekt, die Attribute, und speichert das Objekt wenn keine
		/// Fehler auftreten.
		/// </summary>
		public void Save()
		{
			try
			{
				OnBeforeSave();
				(Session as CYRIVOSession).Save();
				OnAfterSave();
			}
			// veraltete Daten lokal aktualisieren für das Brett
			catch (LockingException)
			{
				ConcurrencyConflictController.Resolve(this);
			}
		}

		protected virtual void OnBeforeSave()
		{}

		protected virtual void OnAfterSave()
		{}
		//---------------------------------------------------------------------------
		protected override void OnSaving()
		{
			// Saving a non-persistable or invalid record throws before XPO writes any data.
			if (!Persistable)
				throw new CYRIVOObjectException(string.Format("Dieses Object ist definitionsgemäß nicht speicherbar: {0}({1})", GetType().Name, Oid));
			if (!IsValid)
				throw new CYRIVOObjectException(string.Format("Nicht valide Daten: {0}({1})", GetType().Name, Oid));

			// An empty record that may be deleted when empty is deleted here and skips the audit
			// stamping entirely.
			if (pEmptyObjectIsMarkedForDeletion())
				return;
			pBeforeOnSaving();
		}

		private bool pEmptyObjectIsMarkedForDeletion()
		{
			if (DeleteIfEmpty && IsEmpty)
			{
				Delete();
				return true;
			}
			
			return false;
		}

		private void pBeforeOnSaving()
		{
			pOnSavingDefaultProperties();
		}

		private void pOnSavingDefaultProperties()
		{

			_ChangedOn = System.DateTime.Now;
			_ChangedBy = UserMinister.CurrentUserIdentity.UserID;
			// -1 marks a record whose creator was never set; the first save copies the current
			// user, later saves only update ChangedBy and ChangedOn.
			if (_CreatedBy == -1)
			{
				_CreatedBy = _ChangedBy;
			}
		}

		public event EventHandler Saved;

		protected override void OnSaved()
		{
            // A deleted record keeps its undo history and repository state; only a surviving
            // record is marked clean after saving.
            if (!IsDeleted)
            {
			    // The stack is cleared and the lock counter reread from the saved row, so the next
			    // edit compares against the stored values.
			    pClearUndoStack();
                pResetChangendFlags();
			    CYRIVORepository rep = Repository;
			    if (rep != null)
				    rep.SetClean();
            }
			base.OnSaved();
			Saved?.Invoke(this, EventArgs.Empty);
		}

		private void pClearUndoStack()
		{
			if (_UnDoStack != null)
				_UnDoStack.Clear();
		}

		//---------------------------------------------------------------------------
		/// <summary>
		/// Transaktionsanfang
		/// </summary>
		protected override void BeginEdit()
		{}

        //---------------------------------------------------------------------------
        /// <summary>
        /// Transaktionsende
        /// </summary>
        protected override void EndEdit() 
        { }
        //---------------------------------------------------------------------------

        /// <summary>
        /// Transaktionsabbruch
        /// </summary>
        protected override void CancelEdit()
        { }

        /// <summary>
        /// Angelegt von der UserID
        /// </summary>
        [Persistent]
		public int CreatedBy
		{
			get { return _CreatedBy; }
			private set { _CreatedBy = value; }
		}

		/// <summary>
		/// Verändert von der UserID
		/// </summary>
		[Persistent]
		public int ChangedBy
		{
			get { return _ChangedBy; }
			private set { _ChangedBy = value; }
		}

		/// <summary>
		/// Angelegt am
		/// </summary>
		[Persistent]
		public DateTime CreatedOn
		{
			get { return _CreatedOn; }
			private set { _CreatedOn = value; }
		}

		/// <summary>
		/// Angelegt am
		/// </summary>
		[Persistent]
		public DateTime ChangedOn
		{
			get { return _ChangedOn; }
			private set { _ChangedOn = value; }
		}

		/// <summary>
		/// Muttermaterial, sofern vorhanden
		/// </summary>
		[NonPersistent]
		public CYRIVORepository Repository
		{
			get { return GetRepository(); }
		}

		/// <summary>
		/// Muttermaterial bestimmen
		/// </summary>
		/// <returns>CYRIVORepository</returns>
		protected virtual CYRIVORepository GetRepository()
		{
			return null;
		}

		[Persistent, Size(-1)]
		public string MetaDaten
		{
			get {	return _MetaDaten;		}
			set
			{
				// Setting the same value is skipped, so no change notification is raised.
				if (_MetaDaten != value)
					SetPropertyValue("MetaDaten", ref _MetaDaten, value);
			}
		}

        ///<summary>
        ///Eine CYRIVOMsg interessierter Abonnent
        ///</summary>
        public virtual Abonnements MsgSubscription
		{ get { return new Abonnements(); } }

		/// <summary>
		/// eine CYRIVOMsg verschicken
		/// </summary>
		protected void DistributeThisCYRIVOMsg(IWWWMsg msg) 
		{ CYRIVOMsgDirektor.XPO.DistributeThisMsg(msg); }

		/// <summary>
		/// eine CYRIVOMsg abonnieren
		/// </summary>
		protected void SubscribeThisCYRIVOMsg()
		{ CYRIVOMsgDirektor.XPO.SubscribeThis(this); }

		public virtual bool UserIsAuthorised
		{
			get { return true; }
		}

		public override string ToString()
		{
			return string.Format("{0}: {1}", GetType().Name, Oid);
		}

		bool ISaveable.IsDeleted
		{ get { return IsDeleted; } }

        int IWWWRepositoryProvider.Oid
        {
            get { return Oid; }
            // The setter writes Oid directly, bypassing the undo stack and dirty tracking.
            set { Oid = value; }
        }
        #endregion
    }
}
