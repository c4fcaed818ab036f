/*
 * Finds persistent business classes, property classes and validation classes by scanning the
 * assemblies in this assembly's folder. It then creates, finds and loads XPO objects by generic
 * type, Type or simple class name. Access goes through the single lazily built instance XPO. Every
 * public method that resolves a class name first calls pScanAndRegisterObjectBases, which fills
 * the name dictionaries once and afterwards returns at once. Single objects from the create, find
 * and key paths get AfterFactoryConstruction before they are returned, and most overloads without
 * a session open a new CYRIVOSession per call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DevExpress.Xpo;
using DevExpress.Xpo.Metadata;
using DevExpress.Data.Filtering;
using cyrivo.fso;
using cyrivo.xpo.validation;
using cyrivo.helper;
using static cyrivo.app.CYRIVOExceptions;

namespace cyrivo.xpo
{
	/// <summary>
	/// Factory-Klasse für XPO (Extented-Persistent-Objects). Siehe DevExpress.Xpo
	/// </summary>
	/// <example>
	/// <code>	
	/// Benutzer o = Factory.XPO.NewEO<Benutzer>();
	/// Benutzer o = Factory.XPO.NewEO<Benutzer>(session);
	/// object o = Factory.XPO.NewEO(typeof(Benutzer));
	/// object o = Factory.XPO.NewEO(session, typeof(Benutzer));
	/// object o = Factory.XPO.FindObject(new BinaryOperator("Name", "Muster"), "Benutzer");
	/// 
	/// Benutzer x = Factory.XPO.FindObject<Benutzer>(new BinaryOperator("Name", "Muster"));
	/// 
	/// string sTemp = "Sed ut perspiciatis unde omnis iste natus error sit voluptatem accusantium doloremque laudantium, totam rem aperiam";
	/// CriteriaOperator CriteriaForLOG = new BinaryOperator("Test",sTemp ,BinaryOperatorType.Equal);
	/// XPCollection Result = Factory.XPO.GetEOCollByOperator("LOG", CriteriaForLOG);
	/// 
	/// var ctorXPOp = new CtorXPO("Benutzer", oid, null);
	/// Benutzer bop = (Benutzer)Factory.XPO.GetEOByCtorXPO(ctorXPOp);
	///	</code>
	///	</example>
	public sealed class Factory
	{
		#region nested class

		/// <summary>
		/// Holder for the singleton: the explicit static constructor keeps the runtime from
		/// building instance before Nested is first touched, so the Factory is created on the first
		/// read of XPO.
		/// </summary>
		private class Nested
		{
			static Nested() { }
			internal static readonly Factory instance = new Factory();
		}

		#endregion nested class

		#region nested types

		/// <summary>
		/// Registry entry for property and validation classes: POType is the registered class
		/// itself, and ValueType is the type of its public instance Value property, or null when it
		/// has none.
		/// </summary>
		private struct POValueTypeDescription
		{
			public Type POType;
			public Type ValueType;

			internal POValueTypeDescription(Type potype, Type valuetype)
			{
				POType = potype;
				ValueType = valuetype;
			}
		}

		private enum CriteriaParseResult
		{
			SingleEOByOID,
			NewEO,
			ManyEOWithOutCriteria,
			ManyEOWithCriteria,
		}

		#endregion nested types

		#region fields

		/// <summary>
		/// Backing field of GlobalSession; null until the first read and again after
		/// TerminateGlobalSession.
		/// </summary>
		private CYRIVOSession _GlobalSession;

		/// <summary>
		/// Simple class name to Type for each scanned CYRIVOObject subclass; null until the first
		/// scan.
		/// </summary>
		private Dictionary<string, Type> _EOBase;
		/// <summary>
		/// PropertyBase and ValidationBase subclasses by simple name; _VOBase also marks that the
		/// scan has already run.
		/// </summary>
		private Dictionary<string, POValueTypeDescription> _POBase;
		private Dictionary<string, POValueTypeDescription> _VOBase;

		/// <summary>
		/// Concrete classes implementing IWWWInterface, by simple name, which FilterCYRIVOInterface
		/// filters.
		/// </summary>
		private Dictionary<string, Type> _IWWWInterfaceBase;

		#endregion fields

		#region ctor

		private Factory()
		{
			pInitializeFields();
		}

		#endregion ctor

		#region public static properties

		public static Factory XPO
		{
			get { return Nested.instance; }
		}

		#endregion public static properties

		#region public properties

		public Session GlobalSession
		{
			get
			{
				if (_GlobalSession == null)
				{
					_GlobalSession = new CYRIVOSession();
				}
				return _GlobalSession;
			}
		}

		#endregion public properties

		#region public methods

		/// <summary>
		/// Drops the identity map and disconnects before clearing the field, so the next
		/// GlobalSession read starts a fresh session; returns at once when none exists.
		/// </summary>
		public void TerminateGlobalSession()
		{
			if (_GlobalSession == null) return;
			_GlobalSession.DropIdentityMap();
			_GlobalSession.Disconnect();
			_GlobalSession = null;
		}

		#region XPOBusinessObject

		/// <summary>
		/// Each call opens its own CYRIVOSession, so objects from two calls never share a session
		/// or identity map.
		/// </summary>
		public T NewEO<T>() where T : CYRIVOObject
		{
			return NewEO<T>(new CYRIVOSession());
		}

		public T NewEO<T>(Session session) where T : CYRIVOObject
		{
			return (T)pCreateEO(session, typeof(T));
		}

		/// <summary>
		/// Shared creation path: scan, fall back to a new session for null, build the object from
		/// the session's class info, then run AfterFactoryConstruction. The cast means eoType must
		/// derive from CYRIVOObject.
		/// </summary>
		private Object pCreateEO(Session session, Type eoType)
		{
			pScanAndRegisterObjectBases();
			if (session == null)
			{
				session = new CYRIVOSession();
			}
			Object o = session.Dictionary.GetClassInfo(eoType).CreateNewObject(session);
			((CYRIVOObject)o).AfterFactoryConstruction();
			return o;
		}

		public Object NewEO(Type eoType)
		{
			return pCreateEO(new CYRIVOSession(), eoType);
		}

		public Object NewEO(string eoTypeName)
		{
			return NewEO(new CYRIVOSession(), eoTypeName);
		}

		public Object NewEO(Session session, Type eoType)
		{
			return pCreateEO(session, eoType);
		}

		public Object NewEO(Session session, string eoTypeName)
		{
			// The scan must come before the name lookup because _EOBase is null until then.
			pScanAndRegisterObjectBases();
			return pCreateEO(session, GetEOTypeByEOTypeName(eoTypeName));
		}

		public T FindObject<T>(CriteriaOperator criteria)
		{
			return FindObject<T>(new CYRIVOSession(), criteria);
		}

		/// <summary>
		/// Returns default(T) when nothing matches; the cast to CYRIVOObject means T must be such a
		/// class although the signature does not constrain it.
		/// </summary>
		public T FindObject<T>(Session session, CriteriaOperator criteria)
		{
			pScanAndRegisterObjectBases();

			object o = session.FindObject<T>(criteria);
			if (o == null)
				return default(T);
			((CYRIVOObject)o).AfterFactoryConstruction();
			return (T)o;


		}

		public Object FindObject(CriteriaOperator criteria, string eoTypeName)
		{
			return FindObject(new CYRIVOSession(), criteria, eoTypeName);
		}

		public Object FindObject(Session session, CriteriaOperator criteria, string eoTypeName)
		{
			pScanAndRegisterObjectBases();

			Type t = GetEOTypeByEOTypeName(eoTypeName);
			object o = session.FindObject(t, criteria);
			if (o == null)
				return null;
			
			((CYRIVOObject)o).AfterFactoryConstruction();
			return o;
		}

		//
		// Neue XPO-Funktionaltät
		//
		public T GetEOByKey<T>(Session session, int oid) where T : CYRIVOObject
		{
			// No scan is needed because T already names the class; a miss becomes default(T), and
			// AfterFactoryConstruction runs only on a hit.
			T o = session.GetObjectByKey<T>(oid);
			if (o == null)
				return default(T);
			o.AfterFactoryConstruction();
			return o;
		}


		public Object GetEOByKey(Session session, string eoTypeName, int oid)
		{
			pScanAndRegisterObjectBases();

			Type eoType = GetEOTypeByEOTypeName(eoTypeName);
			return GetEOByKey(session, eoType, oid);
		}

		public Object GetEOByKey(Session session, Type eoType, int oid)
		{
			pScanAndRegisterObjectBases();
			
			object o = session.GetObjectByKey(eoType, oid);
			if (o == null)
				return null;

			((CYRIVOObject)o).AfterFactoryConstruction();
			return o;
		}
		//
		// Neue XPO-Funktionaltät
		//
		public T LoadEOByKey<T>(int oid) where T : CYRIVOObject
		{
			return LoadEOByKey<T>(new CYRIVOSession(), oid);
		}
		
		public T LoadEOByKey<T>(Session session, int oid) where T : CYRIVOObject
		{
			// The true argument makes XPO reload the object's data from the store even when the
			// session already holds it, which sets LoadEOByKey apart from GetEOByKey.
			T o = session.GetObjectByKey<T>(oid, true);
			if (o == null)
				return default(T);
			o.AfterFactoryConstruction();
			return o;
		}

		public Object LoadEOByKey(string eoTypeName, int oid)
		{
			return LoadEOByKey(new CYRIVOSession(), eoTypeName, oid);
		}

		public Object LoadEOByKey(Session session, string eoTypeName, int oid)
		{
			pScanAndRegisterObjectBases();

			Type eoType = GetEOTypeByEOTypeName(eoTypeName);
			object o = session.GetObjectByKey(eoType, oid, true);
			if (o == null)
				return null;
			((CYRIVOObject)o).AfterFactoryConstruction();
			return o;
		}

		public T GetLoadedEOByKey<T>(Session session, int oid) where T : CYRIVOObject
		{
			// Returns only an object this session has already loaded, without querying the store,
			// and skips AfterFactoryConstruction.
			return session.GetLoadedObjectByKey<T>(oid);
		}

		#endregion XPOBusinessObject


		#region XPOCollections

		public XPCollection GetEOCollByType(Session session, Type eoType)
		{
			XPClassInfo classInfo = session.Dictionary.GetClassInfo(eoType);
			return new XPCollection(session, classInfo);
		}


		public XPCollection GetEOCollByOperator(Type eoType, CriteriaOperator co)
		{
			// Without a session XPO uses its default session here, not a new CYRIVOSession.
			return new XPCollection(eoType, co);
		}


		public XPCollection GetEOCollByOperator(Session session, Type eoType, CriteriaOperator co)
		{
			return new XPCollection(session, eoType, co);
		}

		/// <summary>
		/// Like the untyped overload without a session, this builds the collection on XPO's default
		/// session.
		/// </summary>
		public XPCollection<T> GetEOCollByOperator<T>(CriteriaOperator co)
		{
			return new XPCollection<T>(co);
		}

		public XPCollection<T> GetEOCollByOperator<T>(Session session, CriteriaOperator co)
		{
			return new XPCollection<T>(session, co);
		}

		/// <summary>
		/// The name overloads scan first so the name can be resolved; an unregistered name throws
		/// KeyNotFoundException.
		/// </summary>
		public XPCollection GetEOCollByOperator(string eoTypeName, CriteriaOperator co)
		{
			pScanAndRegisterObjectBases();
			return GetEOCollByOperator(GetEOTypeByEOTypeName(eoTypeName), co);
		}

		public XPCollection GetEOCollByOperator(Session session, string eoTypeName, CriteriaOperator co)
		{
			pScanAndRegisterObjectBases();
			return GetEOCollByOperator(session, GetEOTypeByEOTypeName(eoTypeName), co);
		}

		#endregion XPOCollections

		#region XPOServices

		public Object GetEOByCtorXPO(CtorXPO ctorXPO)
		{
			return GetEOByCtorXPO(new CYRIVOSession(), ctorXPO);
		}

		/// <summary>
		/// Returns null for a missing type name and throws CYRIVOFactoryException for an unknown
		/// one; TryGetValue gives that message instead of KeyNotFoundException. The result is a new
		/// object, a single object or an XPCollection, so callers must check its runtime type.
		/// </summary>
		public Object GetEOByCtorXPO(Session session, CtorXPO ctorXPO)
		{
			if (string.IsNullOrEmpty(ctorXPO.EOTypeName))
				return null;
			pScanAndRegisterObjectBases();
			Type eotype;
			_EOBase.TryGetValue(ctorXPO.EOTypeName, out eotype);
			if (eotype == null)
				throw new CYRIVOFactoryException("Unbekannter EO-TypName!");
			switch (pCheckCriteria(ctorXPO))
			{
				case Factory.CriteriaParseResult.NewEO:
					return NewEO(session, ctorXPO.EOTypeName);
				case Factory.CriteriaParseResult.SingleEOByOID:
					return GetEOByKey(session, eotype, ctorXPO.OID);
				case Factory.CriteriaParseResult.ManyEOWithOutCriteria:
					return new XPCollection(session, eotype);
				case Factory.CriteriaParseResult.ManyEOWithCriteria:
					return GetEOCollByOperator(session, eotype, ctorXPO.Criteria);
				default:
					throw new CYRIVOFactoryException("Nicht implementiertes Kriterien-Muster: " + ctorXPO);
			}
		}

		/// <summary>
		/// The tests run in order, so a positive OID wins: OID 7 together with a criteria yields
		/// SingleEOByOID, and the criteria is ignored. An OID that is neither positive nor
		/// NewCYRIVOOid falls through, and an empty text form of the criteria then means all
		/// objects.
		/// </summary>
		private CriteriaParseResult pCheckCriteria(CtorXPO ctorXPO)
		{
			if (ctorXPO.OID > 0)
				return CriteriaParseResult.SingleEOByOID;
			if (ctorXPO.OID == CYRIVOObject.NewCYRIVOOid)
				return CriteriaParseResult.NewEO;
			if (cyrivo.helper.String.IfNull(ctorXPO.Criteria) == "")
				return CriteriaParseResult.ManyEOWithOutCriteria;
			return CriteriaParseResult.ManyEOWithCriteria;
		}

		#endregion XPOServices
		#endregion public methods

		#region private methods

		private void pInitializeFields()
		{
			//
			// Alle werden beim ersten Aufruf von pScanAndRegisterObjectBases zugewiesen!
			//
			_EOBase = null; // NULL erzwingt in pScanAndRegisterObjectBases-Methode das setzen aller Felder von
			_POBase = null; //  Skan und Registration
			_VOBase = null;
		}

		internal Type GetEOTypeByEOTypeName(string eoTypeName)
		{
			// Plain indexer lookup: callers must have scanned first, and an unregistered name
			// throws KeyNotFoundException.
			return _EOBase[eoTypeName];
		}

		/// <summary>
		/// Builds a registered property object through its parameterless constructor, public or
		/// not. Returns null for an unknown name, and a constructor failure arriving as
		/// TargetInvocationException is wrapped.
		/// </summary>
		internal PropertyBase NewPO(string propertyName)
		{
			PropertyBase po;

			try
			{
				pScanAndRegisterObjectBases();

				if (!_POBase.ContainsKey(propertyName))
					return null;

				po = (PropertyBase)Activator.CreateInstance(_POBase[propertyName].POType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, null, null);
			}
			catch (TargetInvocationException ex)
			{
				throw new CYRIVOFactoryException(ex);
			}

			return po;
		}

		/// <summary>
		/// A null arg selects the parameterless constructor; anything else needs a public
		/// one-argument constructor that accepts arg.
		/// </summary>
		internal ValidationBase NewVO(string validationName, object arg)
		{
			ValidationBase vo;

			try
			{
				pScanAndRegisterObjectBases();

				if (!_VOBase.ContainsKey(validationName))
					return null;

				if (arg == null)
					vo = (ValidationBase)Activator.CreateInstance(_VOBase[validationName].POType);
				else
					vo = (ValidationBase)Activator.CreateInstance(_VOBase[validationName].POType, arg);
			}
			catch (TargetInvocationException ex)
			{
				throw new CYRIVOFactoryException(ex);
			}

			return vo;
		}

		/// <summary>
		/// Runs once: all four dictionaries are created before the loop, so later calls skip the
		/// scan even when some files failed to load.
		/// </summary>
		private void pScanAndRegisterObjectBases()
		{
			if (_VOBase != null)
				return;

			_EOBase = new Dictionary<string, Type>();
			_POBase = new Dictionary<string, POValueTypeDescription>();
			_VOBase = new Dictionary<string, POValueTypeDescription>();
			_IWWWInterfaceBase = new Dictionary<string, Type>();

			// Looks for .dll and .exe files from this assembly's folder and loads only those whose
			// names start with one of the listed prefixes.
			foreach (FileFolderInfo ffi in FileSearchList.FindFiles(new File(Assembly.GetExecutingAssembly().Location).Path, new string[] { "*.dll", "*.exe" }, true))
			{
				if (ffi.Name.StartsWith("cyrivo") || ffi.Name.StartsWith("thp") || ffi.Name.StartsWith("Therapie") || (ffi.Name.StartsWith("T2T")))
				{
					Assembly assembly = pLoadAssembly(ffi.FullPath);
					if (assembly == null)
						continue;

					Type[] types;
					try
					{
						types = assembly.GetTypes();
					}
					catch (ReflectionTypeLoadException ex)
					{
						// ex.Types still holds the loadable types, with null in place of each
						// failure; the error is logged and the partial list is scanned, which is
						// why pScanThisAssemblyTypes skips null.
						pWriteLoadExceptionProtokoll(ex, ffi.FullPath);
						types = ex.Types;
					}
					pScanThisAssemblyTypes(types);
				}
			}
		}

		/// <summary>
		/// Logs and returns null for I/O, bad image and security errors so the scan skips that
		/// file; other exceptions propagate.
		/// </summary>
		private Assembly pLoadAssembly(string fullpath)
		{
			try
			{
				return Assembly.LoadFrom(fullpath);
			}
			catch (System.IO.IOException ex)
			{
				pWriteLoadExceptionProtokoll(ex, fullpath);
				return null;
			}
			catch (BadImageFormatException ex)
			{
				pWriteLoadExceptionProtokoll(ex, fullpath);
				return null;
			}
			catch (System.Security.SecurityException ex)
			{
				pWriteLoadExceptionProtokoll(ex, fullpath);
				return null;
			}
		}

		private void pWriteLoadExceptionProtokoll(Exception ex, string fullpath)
		{
			CYRIVOFactoryException wex = new CYRIVOFactoryException(ex);
			wex.AdditionalInformation.Add("Dll", fullpath);
			Logger.Write(wex);
		}

		/// <summary>
		/// Enums and abstract types, which in reflection include interfaces, are skipped. Interface
		/// registration is checked for each remaining type. The PO, VO and EO checks run in that
		/// order and stop at the first match, so a type lands in at most one of those dictionaries.
		/// </summary>
		private void pScanThisAssemblyTypes(Type[] scanThis)
		{
			foreach (Type t in scanThis)
			{
				if (t == null) continue;
				if (t.IsEnum) continue;
				if (t.IsAbstract) continue;
				
				pScanAndRegisterInterface(t);

				if (pScanAndRegisterPO(t)) 
					continue;

				if (pScanAndRegisterVO(t))
					continue;

				pScanAndRegisterEO(t);
			}
		}

		private void pScanAndRegisterInterface(Type scanThis)
		{
			if (scanThis.GetInterface("IWWWInterface") != null)
				_IWWWInterfaceBase.Add(scanThis.Name, scanThis);
		}

		/// <summary>
		/// Keyed by simple name, so two scanned EO classes with the same name make Add throw
		/// ArgumentException out of the scan.
		/// </summary>
		private bool pScanAndRegisterEO(Type scanThis)
		{
			if (scanThis.IsSubclassOf(typeof(CYRIVOObject)))
			{
				_EOBase.Add(scanThis.Name, scanThis);
				return true;
			}
			return false;
		}

		private bool pScanAndRegisterPO(Type scanThis)
		{
			if (scanThis.IsSubclassOf(typeof(PropertyBase)))
			{
				pAddBase(scanThis, _POBase);
				return true;
			}
			return false;
		}

		private bool pScanAndRegisterVO(Type scanThis)
		{
			if (scanThis.IsSubclassOf(typeof(ValidationBase)))
			{
				pAddBase(scanThis, _VOBase);
				return true;
			}
			return false;
		}

		/// <summary>
		/// The catch turns a duplicate simple name, on which Dictionary.Add throws
		/// ArgumentException, into a CYRIVOFactoryException.
		/// </summary>
		private void pAddBase(Type baseType, Dictionary<string, POValueTypeDescription> addToThis)
		{
			try
			{
				PropertyInfo pi = baseType.GetProperty("Value", BindingFlags.Public | BindingFlags.Instance);
				Type pt = null;
				if (pi != null)
					pt = pi.PropertyType;

				POValueTypeDescription vtd = new POValueTypeDescription(baseType, pt);
				addToThis.Add(baseType.Name, vtd);
			}
			catch (ArgumentException ex)
			{
				throw new CYRIVOFactoryException("Inkonsistenter Dll-Bestand!", ex);
			}
		}

		/// <summary>
		/// Returns the registered IWWWInterface classes that also implement the named interface, or
		/// an empty list.
		/// </summary>
		public List<Type> FilterCYRIVOInterface(string cyrivoInterface)
		{
			pScanAndRegisterObjectBases();

			List<Type> result = new List<Type>();
			foreach (KeyValuePair<string, Type> kv in _IWWWInterfaceBase)
				if (kv.Value.GetInterface(cyrivoInterface) != null)
					result.Add(kv.Value);
			return result;
		}

		#endregion private methods
	}
}
