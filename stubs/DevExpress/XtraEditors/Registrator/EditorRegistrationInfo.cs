// Stand-in for DevExpress (not served by any registry): registry of editors by name; an editor's settings object
// is created as the type registered under the editor's EditorTypeName.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Registrator
{
    public class EditorRegistrationInfo
    {
        public static EditorRegistrationInfo Default { get; } = new EditorRegistrationInfo();

        public EditorClassInfoCollection Editors { get; } = new EditorClassInfoCollection();

        /// <summary> The registered settings type of that editor name, else the editor's own default type. </summary>
        internal RepositoryItem CreateRepositoryItem(string editorTypeName, Type defaultType)
        {
            Type type = Editors.Contains(editorTypeName) ? Editors[editorTypeName].PropertiesType : defaultType;
            return (RepositoryItem)Activator.CreateInstance(type);
        }
    }

    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseEditPainter painter, bool designTimeVisible, Image image)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
            Image = image;
        }

        public string Name { get; }
        public Type EditorType { get; }
        public Type PropertiesType { get; }
        public Type ViewInfoType { get; }
        public BaseEditPainter Painter { get; }
        public bool DesignTimeVisible { get; }
        public Image Image { get; }
    }

    /// <summary> A name registered again replaces the earlier registration. </summary>
    public class EditorClassInfoCollection : KeyedCollection<string, EditorClassInfo>
    {
        protected override string GetKeyForItem(EditorClassInfo item)
        {
            return item.Name;
        }

        protected override void InsertItem(int index, EditorClassInfo item)
        {
            if (Contains(item.Name))
            {
                int old = IndexOf(this[item.Name]);
                RemoveAt(old);
                if (old < index) index--;
            }
            base.InsertItem(index, item);
        }
    }
}
