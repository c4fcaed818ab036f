// Part of the stand-in for DevExpress XPO (not served by any registry): class and member metadata read by reflection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.Metadata.Helpers;

namespace DevExpress.Xpo.Metadata
{
    public abstract class XPDictionary
    {
        readonly Dictionary<Type, XPClassInfo> _Classes = new Dictionary<Type, XPClassInfo>();

        public XPClassInfo GetClassInfo(Type classType)
        {
            lock (_Classes)
            {
                XPClassInfo info;
                if (!_Classes.TryGetValue(classType, out info))
                {
                    info = new XPClassInfo(this, classType);
                    _Classes.Add(classType, info);
                    info.Initialize();
                }
                return info;
            }
        }

        public XPClassInfo GetClassInfo(object theObject)
        {
            return theObject is XPBaseObject obj ? obj.ClassInfo : GetClassInfo(theObject.GetType());
        }
    }

    public class ReflectionDictionary : XPDictionary
    {
        internal static readonly ReflectionDictionary Default = new ReflectionDictionary();
    }

    /// <summary>
    /// A persistent class: its table (the topmost persistent class of the hierarchy; subclasses share
    /// it and are told apart by the ObjectType column), key, stored members and association lists.
    /// </summary>
    public class XPClassInfo
    {
        readonly List<XPMemberInfo> _Members = new List<XPMemberInfo>();

        internal XPClassInfo(XPDictionary dictionary, Type classType)
        {
            Dictionary = dictionary;
            ClassType = classType;
        }

        public XPDictionary Dictionary { get; }
        public Type ClassType { get; }
        public string FullName { get { return ClassType.FullName; } }
        public string TableName { get; private set; }
        public XPMemberInfo KeyProperty { get; private set; }
        public IEnumerable<XPMemberInfo> Members { get { return _Members; } }
        public ICollection<XPMemberInfo> PersistentProperties { get { return _Members.Where(m => m.IsPersistent).ToList(); } }
        public ICollection<XPMemberInfo> AssociationListProperties { get { return _Members.Where(m => m.IsAssociationList).ToList(); } }
        internal bool DeferredDeletion { get; private set; }
        internal bool OptimisticLocking { get; private set; }

        internal static bool IsXpoBase(Type type)
        {
            return type == typeof(XPBaseObject) || type == typeof(XPLiteObject) || type == typeof(XPObject) || type == typeof(object);
        }

        internal void Initialize()
        {
            List<Type> chain = new List<Type>();
            for (Type t = ClassType; t != null && !IsXpoBase(t); t = t.BaseType) chain.Insert(0, t);
            // Every subclass here shares the table of the topmost persistent class, with or
            // without MapInheritance. In DevExpress the default is OwnTable, where each persistent
            // subclass gets its own table joined to its base by key, and only
            // MapInheritance(ParentTable) shares the parent's table.
            if (!ClassType.IsDefined(typeof(NonPersistentAttribute), false))
                TableName = chain.First(t => !t.IsDefined(typeof(NonPersistentAttribute), false)).Name;

            if (typeof(XPObject).IsAssignableFrom(ClassType))
                KeyProperty = pAdd(new XPMemberInfo(this, typeof(XPObject).GetProperty("Oid"), "OID") { IsKey = true, IsAutoGenerate = true });
            foreach (Type t in chain) pAddDeclaredMembers(t);

            bool custom = typeof(XPObject).IsAssignableFrom(ClassType);
            DeferredDeletionAttribute deferred = ClassType.GetCustomAttribute<DeferredDeletionAttribute>(true);
            OptimisticLocking = custom;
            DeferredDeletion = custom && (deferred == null || deferred.Enabled);
            if (OptimisticLocking) pAdd(new ServiceField(this, "OptimisticLockField", typeof(int)));
            if (DeferredDeletion) pAdd(new ServiceField(this, "GCRecord", typeof(int)));
            // ObjectType is added here as a text column. In DevExpress it holds an integer key
            // into the XPObjectType table.
            pAdd(new ServiceField(this, "ObjectType", typeof(string)));
        }

        void pAddDeclaredMembers(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (MemberInfo member in type.GetFields(flags).Cast<MemberInfo>().Concat(type.GetProperties(flags)))
            {
                if (member.Name.Contains("<") || member.IsDefined(typeof(NonPersistentAttribute), true) || member.IsDefined(typeof(PersistentAliasAttribute), true))
                    continue;
                FieldInfo field = member as FieldInfo;
                PropertyInfo property = member as PropertyInfo;
                if (property != null && property.GetIndexParameters().Length > 0) continue;
                bool marked = member.IsDefined(typeof(PersistentAttribute), true) || member.IsDefined(typeof(KeyAttribute), true)
                    || member.IsDefined(typeof(AssociationAttribute), true);
                bool open = field != null ? field.IsPublic && !field.IsInitOnly
                    : property.GetGetMethod() != null && property.GetSetMethod() != null;
                if (!marked && !open) continue;

                XPMemberInfo info = new XPMemberInfo(this, member, member.GetCustomAttribute<PersistentAttribute>(true)?.MapTo);
                if (!info.IsAssociationList && !XPMemberInfo.IsStorable(info.MemberType)) continue;
                _Members.RemoveAll(m => m.Name == info.Name);
                pAdd(info);
                if (member.IsDefined(typeof(KeyAttribute), true)) { info.IsKey = true; KeyProperty = info; }
            }
        }

        XPMemberInfo pAdd(XPMemberInfo member)
        {
            _Members.Add(member);
            return member;
        }

        public XPMemberInfo FindMember(string memberName)
        {
            return _Members.FirstOrDefault(m => m.Name == memberName);
        }

        public XPMemberInfo GetMember(string memberName)
        {
            XPMemberInfo member = FindMember(memberName);
            if (member == null) throw new InvalidOperationException("The '" + FullName + "' class has no '" + memberName + "' member.");
            return member;
        }

        /// <summary>The stored member whose column has this name (criteria may name columns such as FK_Anwender).</summary>
        internal XPMemberInfo FindMemberByColumn(string column)
        {
            return _Members.FirstOrDefault(m => m.IsPersistent && string.Equals(m.MappingField, column, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>A member added at run time; its value is kept in the object's value store.</summary>
        public XPMemberInfo CreateMember(string propertyName, Type propertyType, params Attribute[] attributes)
        {
            // The attributes are ignored, so the member is always stored under its own name as a
            // TEXT column when it is a string. DevExpress applies them, so NonPersistent or Size
            // given here take effect there.
            return pAdd(new XPMemberInfo(this, propertyName, propertyType, true));
        }

        public object CreateNewObject(Session session)
        {
            return CreateObject(session);
        }

        /// <summary>Runs the constructor taking (session, class info), else the one taking the session.</summary>
        internal XPBaseObject CreateObject(Session session)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (ConstructorInfo ctor in ClassType.GetConstructors(flags))
            {
                ParameterInfo[] ps = ctor.GetParameters();
                if (ps.Length == 2 && ps[0].ParameterType.IsInstanceOfType(session) && ps[1].ParameterType == typeof(XPClassInfo))
                    return (XPBaseObject)pInvoke(ctor, session, this);
            }
            ConstructorInfo single = ClassType.GetConstructors(flags)
                .FirstOrDefault(c => c.GetParameters().Length == 1 && c.GetParameters()[0].ParameterType.IsInstanceOfType(session));
            if (single == null) throw new InvalidOperationException("The '" + FullName + "' class has no constructor taking a " + session.GetType().Name + ".");
            return (XPBaseObject)pInvoke(single, session);
        }

        static object pInvoke(ConstructorInfo ctor, params object[] args)
        {
            try { return ctor.Invoke(args); }
            catch (TargetInvocationException e) when (e.InnerException != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public override string ToString() { return FullName; }
    }

    /// <summary>
    /// A member of a persistent class: a stored value (field, property or value-store entry), a
    /// reference to another persistent object (stored as its key), or an association list.
    /// </summary>
    public class XPMemberInfo
    {
        readonly FieldInfo _Field;
        readonly PropertyInfo _Property;
        readonly bool _InValueStore;
        AssociationAttribute _Association;
        XPMemberInfo _Associated;
        bool _AssociatedResolved;

        internal XPMemberInfo(XPClassInfo owner, string name, Type memberType, bool inValueStore)
        {
            Owner = owner;
            Name = name;
            MappingField = name;
            MemberType = memberType;
            _InValueStore = inValueStore;
            IsPersistent = true;
        }

        internal XPMemberInfo(XPClassInfo owner, MemberInfo member, string mapTo)
            : this(owner, member.Name, member is FieldInfo f ? f.FieldType : ((PropertyInfo)member).PropertyType, false)
        {
            _Field = member as FieldInfo;
            _Property = member as PropertyInfo;
            MappingField = mapTo ?? Name;
            _Association = member.GetCustomAttribute<AssociationAttribute>(true);
            IsAggregated = member.IsDefined(typeof(AggregatedAttribute), true);
            IsAssociationList = _Association != null && typeof(XPBaseCollection).IsAssignableFrom(MemberType);
            IsPersistent = !IsAssociationList;
            SizeAttribute size = member.GetCustomAttribute<SizeAttribute>(true);
            MappingFieldSize = size != null ? size.Size : MemberType == typeof(string) ? 100 : 0;
        }

        public XPClassInfo Owner { get; }
        public string Name { get; }
        public string MappingField { get; }
        public Type MemberType { get; }
        public int MappingFieldSize { get; }
        public bool IsKey { get; internal set; }
        internal bool IsAutoGenerate { get; set; }
        public bool IsPersistent { get; }
        public bool IsAggregated { get; }
        public bool IsAssociationList { get; }

        /// <summary>A reference that is one end of an association.</summary>
        public bool IsAssociation { get { return _Association != null && !IsAssociationList; } }

        /// <summary>The class info of the referenced class, for references to persistent objects.</summary>
        public XPClassInfo ReferenceType
        {
            get { return typeof(XPBaseObject).IsAssignableFrom(MemberType) ? Owner.Dictionary.GetClassInfo(MemberType) : null; }
        }

        /// <summary>The element class of an association list.</summary>
        public XPClassInfo CollectionElementType
        {
            get
            {
                if (!IsAssociationList) return null;
                Type element = _Association.ElementType;
                for (Type t = MemberType; element == null && t != null; t = t.BaseType)
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(XPCollection<>)) element = t.GetGenericArguments()[0];
                return element == null ? null : Owner.Dictionary.GetClassInfo(element);
            }
        }

        /// <summary>Both ends are lists: the pairs live in a table named after the association.</summary>
        public bool IsManyToMany { get { return IsAssociationList && GetAssociatedMember() is XPMemberInfo other && other.IsAssociationList; } }

        internal string AssociationName { get { return _Association?.Name; } }
        internal bool IsRuntime { get { return _Field == null && _Property == null && !(this is ServiceField); } }

        /// <summary>The other end of the association: by its name, or, unnamed, by the classes of both ends.</summary>
        public XPMemberInfo GetAssociatedMember()
        {
            if (_AssociatedResolved) return _Associated;
            _AssociatedResolved = true;
            if (_Association == null) return null;
            XPClassInfo other = IsAssociationList ? CollectionElementType : ReferenceType;
            if (other == null) return null;
            foreach (XPMemberInfo m in other.Members)
            {
                if (m == this || m._Association == null) continue;
                bool sameName = _Association.Name != null && m._Association.Name == _Association.Name;
                bool byType = _Association.Name == null && m._Association.Name == null
                    && (m.IsAssociationList ? m.CollectionElementType?.ClassType.IsAssignableFrom(Owner.ClassType) == true
                                            : m.MemberType.IsAssignableFrom(Owner.ClassType));
                if (sameName || byType) { _Associated = m; break; }
            }
            return _Associated;
        }

        internal static bool IsStorable(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(Guid) || type == typeof(byte[]) || type == typeof(TimeSpan) || typeof(XPBaseObject).IsAssignableFrom(type);
        }

        public virtual object GetValue(object theObject)
        {
            if (_Field != null) return _Field.GetValue(theObject);
            if (_Property != null) return _Property.GetGetMethod(true) == null ? null : _Property.GetValue(theObject, null);
            return ((XPBaseObject)theObject).GetStoredValue(Name);
        }

        public virtual void SetValue(object theObject, object theValue)
        {
            if (_Field != null) _Field.SetValue(theObject, theValue);
            else if (_Property != null) { if (_Property.GetSetMethod(true) != null) _Property.SetValue(theObject, theValue, null); }
            else ((XPBaseObject)theObject).SetStoredMember(Name, theValue);
        }

        public override string ToString() { return Name; }
    }

    /// <summary>Turns a member value into the value stored in the database and back.</summary>
    public abstract class ValueConverter
    {
        public abstract Type StorageType { get; }
        public abstract object ConvertToStorageType(object value);
        public abstract object ConvertFromStorageType(object value);
    }
}

namespace DevExpress.Xpo.Metadata.Helpers
{
    /// <summary>A column the store keeps for itself (OptimisticLockField, GCRecord, ObjectType).</summary>
    public class ServiceField : XPMemberInfo
    {
        internal ServiceField(XPClassInfo owner, string name, Type memberType) : base(owner, name, memberType, true) { }
    }
}
