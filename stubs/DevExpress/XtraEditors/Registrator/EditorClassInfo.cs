// Stand-in for DevExpress WinForms: registration of an editor: its control, repository item, view info and painter types.
using System;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Registrator
{
    public class EditorClassInfo
    {
        public EditorClassInfo(string name, Type editorType, Type propertiesType, Type viewInfoType, BaseControlPainter painter, bool designTimeVisible, EditImageIndexes imageIndex, Type accessibleType)
        {
            Name = name;
            EditorType = editorType;
            PropertiesType = propertiesType;
            ViewInfoType = viewInfoType;
            Painter = painter;
            DesignTimeVisible = designTimeVisible;
            ImageIndex = imageIndex;
            AccessibleType = accessibleType;
        }

        public string Name { get; private set; }
        public Type EditorType { get; private set; }
        internal Type PropertiesType { get; private set; }
        internal Type ViewInfoType { get; private set; }
        public BaseControlPainter Painter { get; private set; }
        internal bool DesignTimeVisible { get; private set; }
        public EditImageIndexes ImageIndex { get; private set; }
        internal Type AccessibleType { get; private set; }

        internal RepositoryItem CreateRepositoryItem()
        {
            return (RepositoryItem)Activator.CreateInstance(PropertiesType);
        }

        internal BaseEdit CreateEditor()
        {
            return (BaseEdit)Activator.CreateInstance(EditorType);
        }

        /// <summary>A view info of the registered type, or null when that type is no editor view info.</summary>
        public BaseEditViewInfo CreateViewInfo(RepositoryItem item)
        {
            if (ViewInfoType == null || !typeof(BaseEditViewInfo).IsAssignableFrom(ViewInfoType)) return null;
            return (BaseEditViewInfo)Activator.CreateInstance(ViewInfoType, item);
        }
    }
}
