/*
 * Creates extension objects, books, librarians and sidebars by short type name, using types found
 * by scanning program assemblies on disk. Most lookups first call pScanAndRegisterExtensions. On
 * its first run it loads prefixed assemblies, starting from the entry assembly's location, and
 * sorts their public concrete types into dictionaries by the interface they implement. The
 * creation methods look a name up in the matching dictionary, build the instance with Activator,
 * subscribe it to AppMsgDirektor if it is a message listener, and rewrap any failure as
 * AppFactoryException. A separate dictionary of IAppInterface types backs the interface filters,
 * and XOInfo values read by reflection are cached per type.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using cyrivo.security;
using cyrivo.winform;

namespace cyrivo.app
{
    public sealed class Factory
    {
        //******  STATICS ******

        public static Factory App
        {
            // Nested's static field is created by the runtime's type initialization, which runs
            // once and is thread-safe, so every caller shares one Factory.
            get { return Nested.instance; }
        }

        /// <summary>
        /// Private, so App is the only way to get an instance.
        /// </summary>
        private Factory() { }


        //******  IMPLEMENTATIONS ******


        // ***** XO
        public T NewXO<T>() where T : cyrivo.xo.ExtensionBase
        {
            // Only typeof(T).Name is looked up, so any registered type with that short name is
            // built. If that type is not a T, the cast throws InvalidCastException outside NewXO's
            // try, so it reaches the caller unwrapped.
            return (T)NewXO(typeof(T).Name);
        }
        public cyrivo.xo.IExtension NewXO(Type xoType)
        {
            // Only the short Name is used; the namespace of xoType plays no part in the lookup.
            return NewXO(xoType.Name);
        }
        public cyrivo.xo.IExtension NewXO(string xoTypeName)
        {
            return NewXO(xoTypeName, null);
        }
        public cyrivo.xo.IExtension NewXO(string xoTypeName, cyrivo.xpo.CtorXPO ctorXPO)
        {
            return NewXO(xoTypeName, ctorXPO, null);
        }
        /// <summary>
        /// The shorter overloads pass null for ctorXPO and owner, which selects the parameterless
        /// constructor below.
        /// </summary>
        public cyrivo.xo.IExtension NewXO(string xoTypeName, cyrivo.xpo.CtorXPO ctorXPO, cyrivo.app.core.CtorBook owner)
        {
            pScanAndRegisterExtensions();
            Type myType = XOType(xoTypeName);
            if (myType == null)
            {
                // This throw sits before the try, so its message is not rewrapped.
                throw new AppFactoryException("Keine Extension mit Namen " + xoTypeName);
            }

            try
            {
                object myFound;
                // The nulls choose the constructor. Both null calls the parameterless one, only
                // ctorXPO calls (CtorXPO), and any non-null owner calls (CtorXPO, CtorBook), even
                // when ctorXPO is null.
                if (ctorXPO == null && owner == null)
                {
                    myFound = Activator.CreateInstance(myType);
                }
                else if (owner == null)
                {
                    myFound = Activator.CreateInstance(myType, ctorXPO);
                }
                else
                {
                    myFound = Activator.CreateInstance(myType, ctorXPO, owner);
                }
                if (myFound == null)
                {
                    throw new AppFactoryException("Erfolglos: " + xoTypeName);
                }
                // Subscription happens before the object is returned, and a failure here is
                // rewrapped like any construction error.
                pSubscribeThisAppMsgListener(myFound);
                return (cyrivo.xo.IExtension)myFound;
            }
            catch (Exception e)
            {

                // Only the message survives; the original exception type, stack trace and inner
                // exception are dropped, including those of the AppFactoryException thrown inside
                // this try.
                throw new AppFactoryException(e.Message);
            }
        }
        public Type XOType(string xoTypeName)
        {
            // A null or empty name returns null without triggering the scan.
            if (string.IsNullOrEmpty(xoTypeName)) { return null; }
            pScanAndRegisterExtensions();
            Type myReturn;
            // The match is exact and case-sensitive on the short name; an unknown name leaves
            // myReturn null.
            _XOBase.TryGetValue(xoTypeName, out myReturn);
            return myReturn;
        }
        public System.Collections.Generic.List<Type> FilterXO(Type isSubTypeOf)
        {
            pScanAndRegisterExtensions();
            System.Collections.Generic.List<Type> myReturn = new System.Collections.Generic.List<Type>();
            foreach (var myPair in _XOBase)
            {
                // IsSubclassOf is strict: the given type itself is never returned, and an
                // interface passed here matches nothing.
                if (myPair.Value.IsSubclassOf(isSubTypeOf)) { myReturn.Add(myPair.Value); }
            }
            return myReturn;
        }


        // ***** WINFORMBOOK
        public cyrivo.winform.IWinFormBook NewBook(cyrivo.app.core.CtorBook ctorBook)
        {
            pScanAndRegisterExtensions();
            Type myWinForm;
            _WinFormBookBase.TryGetValue(ctorBook.BookName, out myWinForm);
            if (myWinForm == null)
            {
                throw new AppFactoryException("Kein Buch mit Namen " + ctorBook.BookName);
            }
            // This check runs after the name lookup, so an unknown book name is reported first; an
            // OID of 0 or below is rejected.
            if (ctorBook.OID < 1) { throw new AppFactoryException("Keine leeren Bücher!"); }

            try
            {
                // A registered book type needs a constructor that takes a CtorBook.
                object myFound = Activator.CreateInstance(myWinForm, ctorBook);
                if (myFound == null)
                {
                    throw new AppFactoryException("Erfolglos: " + ctorBook.BookName);
                }
                pSubscribeThisAppMsgListener(myFound);
                return (cyrivo.winform.IWinFormBook)myFound;
            }
            catch (Exception e)
            {
                throw new AppFactoryException(e.Message);
            }
        }
        

        // ***** LIBRARIAN
        public cyrivo.app.core.ILibrarian NewLibrarian(string librarian)
        {
            pScanAndRegisterExtensions();
            Type myLibrarian;
            _LibrarianBase.TryGetValue(librarian, out myLibrarian);
            if (myLibrarian == null)
            {
                throw new AppFactoryException("Kein Bibliothekar mit Namen " + librarian);
            }

            try
            {
                // The true overload allows a non-public parameterless constructor.
                object myFound = Activator.CreateInstance(myLibrarian, true);
                if (myFound == null)
                {
                    throw new AppFactoryException("Erfolglos: " + librarian);
                }
                pSubscribeThisAppMsgListener(myFound);
                return (cyrivo.app.core.ILibrarian)myFound;
            }
            catch (Exception e)
            {
                throw new AppFactoryException(e.Message);
            }
        }


        // ***** SIDEBAR
        public cyrivo.winform.ISideBar NewSideBar(string sidebar)
        {
            pScanAndRegisterExtensions();
            Type mySideBar;
            _SideBarBase.TryGetValue(sidebar, out mySideBar);
            if (mySideBar == null)
            {
                throw new AppFactoryException("Keine SideBar mit Namen " + sidebar);
            }

            try
            {
                // As for librarians, a non-public parameterless constructor is accepted here.
                object myFound = Activator.CreateInstance(mySideBar, true);
                if (myFound == null)
                {
                    throw new AppFactoryException("Erfolglos: " + sidebar);
                }
                pSubscribeThisAppMsgListener(myFound);
                return (cyrivo.winform.ISideBar)myFound;
            }
            catch (Exception e)
            {
                throw new AppFactoryException(e.Message);
            }
        }


        // ***** NOT PUBLIC
        private void pSubscribeThisAppMsgListener(object msgListener)
        {
            // Objects that do not implement the listener interface are returned without being
            // subscribed.
            if (msgListener is cyrivo.app.core.IAppMsgListener)
            {
                cyrivo.app.core.AppMsgDirektor.App.SubscribeThis((cyrivo.app.core.IAppMsgListener)msgListener);
            }
        }

        private void pScanAndRegisterExtensions()
        {
            // _XOBase doubles as the "already scanned" flag. It is assigned before the scan runs
            // and reset if registering the scanned types fails, so the next call scans again.
            if (_XOBase != null) { return; }
            // All five dictionaries are replaced, so a rescan after a failed registration starts
            // from empty lookups.
            _XOBase = new System.Collections.Generic.Dictionary<string, Type>();
            _WinFormBookBase = new System.Collections.Generic.Dictionary<string, Type>();
            _LibrarianBase = new System.Collections.Generic.Dictionary<string, Type>();
            _SideBarBase = new System.Collections.Generic.Dictionary<string, Type>();
            _IAppInterfaceBase = new System.Collections.Generic.Dictionary<string, Type>();
            
            // A host without an entry assembly (a test runner) has this library's folder.
            var myDirectoryFile = new cyrivo.fso.File((Assembly.GetEntryAssembly() ?? typeof(Factory).Assembly).Location);
            // Collects *.dll and *.exe files from that file's Path through FileSearchList; the
            // name filter below decides which ones are loaded.
            foreach (cyrivo.fso.FileFolderInfo myFileToScan in cyrivo.fso.FileSearchList.FindFiles(myDirectoryFile.Path, new string[] { "*.dll", "*.exe" }, true))
            {
                // Only files whose names start with these prefixes are loaded. StartsWith is
                // case-sensitive here, e.g. "Cyrivo.dll" is skipped.
                if (myFileToScan.Name.StartsWith("cyrivo")
                    || myFileToScan.Name.StartsWith("thp")
                    || myFileToScan.Name.StartsWith("Therapie")
                    || myFileToScan.Name.StartsWith("T2T")
                    )
                {
                    Assembly assemblyToScan = pLoadAssembly(myFileToScan.FullPath);
                    // Files that LoadFrom rejects are skipped and do not stop the scan.
                    if (assemblyToScan == null) { continue; }
                    // Only exported (publicly visible) types are considered for registration.
                    Type[] myTypesToScan = assemblyToScan.GetExportedTypes();
                    try { pScanThisAssemblyTypes(myTypesToScan); }
                    catch { _XOBase = null; throw; }
                }
            }
        }

        private Assembly pLoadAssembly(string fullpath)
        {
            try
            {
                // Failures such as BadImageFormatException for a native DLL are swallowed and
                // turned into null.
                return Assembly.LoadFrom(fullpath);
            }
            catch (Exception)
            {
            }    // nicht jede dll/exe hat er aufgenommen
            return null;
        }

        private void pScanThisAssemblyTypes(Type[] scanThis)
        {
            foreach (Type myType in scanThis)
            {
                if (myType == null) { continue; }
                // Interfaces and static classes also report IsAbstract, so they are skipped here
                // as well.
                if (myType.IsEnum || myType.IsAbstract) { continue; }
                // This runs for every remaining type before the checks below, so a type can sit in
                // the IAppInterface dictionary and in one other dictionary.
                pScanAndRegisterAppInterface(myType);
                // cyrivo.repository.ExtensionBase oder cyrivo.checks.Check - (dieselben IExtension-Interface
                if (pScanAndRegisterInterface(myType, "IExtension", _XOBase)) { continue; }
                // BookWaitingRoom oder BookPatientRegister
                if (pScanAndRegisterInterface(myType, "IWinFormBook", _WinFormBookBase)) { continue; }
                // Control = derselbe Type
                if (pScanAndRegisterInterface(myType, "ILibrarian", _LibrarianBase)) { continue; }
                // The checks run in order and stop at the first match, so a type that implements
                // several of these interfaces lands only in the first one. For example, IExtension
                // beats IWinFormBook.
                if (pScanAndRegisterInterface(myType, "ISideBar", _SideBarBase)) { continue; }
            }
        }


        // WENN myType ein iInterface ist, DANN wird das in dictionary registriert (und true ausgegeben)..
        private bool pScanAndRegisterInterface(Type scanThis, string iInterface, System.Collections.Generic.Dictionary<string, Type> dictionary)
        {
            // GetInterface(string) matches by simple name and includes inherited interfaces, so an
            // interface of that name in any namespace qualifies.
            Type myInterface = scanThis.GetInterface(iInterface);
            if (myInterface != null)
            {
                // The key is Type.Name without namespace. A second registered type with the same
                // short name is not added; the first one found keeps the key.
                if (!dictionary.ContainsKey(scanThis.Name)) { dictionary.Add(scanThis.Name, scanThis); }
                // This returns true even when a duplicate name was not added, so the type still
                // skips the remaining checks.
                return true;
            }
            return false;
        }

        // IPatientPayer, Fachabteilung
        // registriert, wenn einer IAppInterface implementiert
        private void pScanAndRegisterAppInterface(Type scanThis)
        {
            // Only the simple name of IAppInterface is matched, as in pScanAndRegisterInterface.
            Type myInterface = scanThis.GetInterface(typeof(IAppInterface).Name);
            if (myInterface != null)
            {
                if (!_IAppInterfaceBase.ContainsKey(scanThis.Name)) { _IAppInterfaceBase.Add(scanThis.Name, scanThis); }
            }
        }

        // IPatientPayer, IFachabteilung
        // alle IAppInterface (IPatientPayer, IFachabteilung,...) als Typen aus Dictionary
        public System.Collections.Generic.List<Type> FilterAppInterface(Type appInterface)
        {
            // Only the simple Name is passed on, so the namespace of appInterface is ignored.
            return FilterAppInterface(appInterface.Name);
        }

        // alle IAppInterface (IPatientPayer, IFachabteilung,...) als Typen aus Dictionary
        public System.Collections.Generic.List<Type> FilterAppInterface(string appInterfaceName)
        {
            pScanAndRegisterExtensions();
            var myReturn = new System.Collections.Generic.List<Type>();
            foreach (var myPair in _IAppInterfaceBase)
            {
                // Only types already in the IAppInterface set are tested, and any interface with
                // this simple name counts.
                if (myPair.Value.GetInterface(appInterfaceName) != null)
                {
                    myReturn.Add(myPair.Value);
                }
            }
            return myReturn;
        }

        public System.Collections.Generic.List<IXOInfo> FilterXOInfo(Type appInterface)
        {
            return FilterXOInfo(appInterface.Name);
        }
        public System.Collections.Generic.List<IXOInfo> FilterXOInfo(string interfaceName)
        {
            var myFound = FilterAppInterface(interfaceName);
            var myReturn = new cyrivo.helper.list.JoinList<IXOInfo>();
            // GetXOInfo throws for a type without a usable XOInfo, so one such type makes the
            // whole call fail.
            myFound.ForEach(myXOTyp => myReturn.Add(GetXOInfo(myXOTyp)));
            return myReturn;
        }        

        public IXOInfo GetXOInfo(Type xoType)
        {
            // Cache hit; the reflection below runs only once per type.
            if (_XOInfoBase.ContainsKey(xoType)) { return _XOInfoBase[xoType]; }
            // Expects a public static property named XOInfo on the type itself.
            PropertyInfo myProperty = xoType.GetProperty("XOInfo", BindingFlags.Static | BindingFlags.Public);
            if (myProperty == null) { throw new AppFactoryException("XOInfo nicht verfügbar: " + xoType.Name); }
            // The null target reads the static value; a value that is not an IXOInfo becomes null
            // through as.
            var myReturn = myProperty.GetValue(null, null) as IXOInfo;
            if (myReturn == null) { throw new AppFactoryException("XOInfo nicht definiert: " + xoType.Name); }
            // Only successful reads are cached, so a failing type is reflected again on every
            // call.
            _XOInfoBase.Add(xoType, myReturn);
            return myReturn;
        }
        public IXOInfo GetXOInfo(string xoTypeName)
        {
            // The name is resolved through XOType, which also triggers the scan.
            return GetXOInfo(XOType(xoTypeName));
        }

        /// <summary>
        /// This cache is never cleared, and a rescan does not reset it.
        /// </summary>
        private System.Collections.Generic.Dictionary<Type, IXOInfo> _XOInfoBase = new System.Collections.Generic.Dictionary<Type, IXOInfo>();

        /// <summary>
        /// One PopUpMenuFactory is shared through the single Factory instance.
        /// </summary>
        private PopUpMenuFactory _PopUpMenuFactory = new PopUpMenuFactory();
        public PopUpMenuFactory PopUpMenuFactory
        {
            get { return _PopUpMenuFactory; }
        }


        /// <summary>
        /// Stays null until the first scan; pScanAndRegisterExtensions uses it as the scanned flag.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, Type> _XOBase;
        private System.Collections.Generic.Dictionary<string, Type> _WinFormBookBase;
        private System.Collections.Generic.Dictionary<string, Type> _LibrarianBase;
        private System.Collections.Generic.Dictionary<string, Type> _SideBarBase;
        private System.Collections.Generic.Dictionary<string, Type> _IAppInterfaceBase;

        private class Nested
        {
            internal static readonly Factory instance = new Factory();
        }

    }
}
