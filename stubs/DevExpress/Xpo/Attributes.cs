// Part of the stand-in for DevExpress XPO (not served by any registry): the mapping attributes.
using System;

namespace DevExpress.Xpo
{
    /// <summary>Stores the member (under the given column name), even when it is not public.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class PersistentAttribute : Attribute
    {
        public PersistentAttribute() { }
        public PersistentAttribute(string mapTo) { MapTo = mapTo; }
        public string MapTo { get; }
    }

    /// <summary>On a member: not stored. On a class: no table of its own; its members go to the subclasses' tables.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class, Inherited = false)]
    public sealed class NonPersistentAttribute : Attribute { }

    /// <summary>A read-only property standing for a stored one; not stored itself.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PersistentAliasAttribute : Attribute
    {
        public PersistentAliasAttribute(string aliasExpression) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class SizeAttribute : Attribute
    {
        public const int Unlimited = -1;
        public SizeAttribute(int size) { Size = size; }
        public int Size { get; }
    }

    /// <summary>
    /// Links a reference and a collection (one-to-many) or two collections (many-to-many) by name, or,
    /// without a name, by the element type given on the collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class AssociationAttribute : Attribute
    {
        public AssociationAttribute() { }
        public AssociationAttribute(string name) { Name = name; }
        public AssociationAttribute(Type elementType) { ElementType = elementType; }
        public string Name { get; }
        public Type ElementType { get; }
        public bool UseAssociationNameAsIntermediateTableName { get; set; }
    }

    /// <summary>The referenced objects are deleted with their owner.</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class AggregatedAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class KeyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IndicesAttribute : Attribute
    {
        public IndicesAttribute(params string[] indices) { }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public sealed class IndexedAttribute : Attribute
    {
        public bool Unique { get; set; }
    }

    public enum MapInheritanceType { OwnTable, ParentTable }

    /// <summary>The class shares the table of its persistent base class (an ObjectType column tells the classes apart).</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class MapInheritanceAttribute : Attribute
    {
        public MapInheritanceAttribute(MapInheritanceType mapType) { }
    }

    /// <summary>false: Delete removes the row instead of marking it in GCRecord.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class DeferredDeletionAttribute : Attribute
    {
        public DeferredDeletionAttribute(bool enabled) { Enabled = enabled; }
        public bool Enabled { get; }
    }
}
