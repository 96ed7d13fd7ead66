// Stand-in for DevExpress WinForms: the registered editors, by name.
using System.Collections;

namespace DevExpress.XtraEditors.Registrator
{
    public class EditorClassInfoCollection : CollectionBase
    {
        public EditorClassInfo this[int index] { get { return (EditorClassInfo)List[index]; } }

        /// <summary>The registration of that name, or null.</summary>
        public EditorClassInfo this[string name]
        {
            get
            {
                foreach (EditorClassInfo info in List)
                    if (info.Name == name) return info;
                return null;
            }
        }

        /// <summary>Adds the registration, replacing one of the same name.</summary>
        public int Add(EditorClassInfo info)
        {
            var old = this[info.Name];
            if (old != null) List.Remove(old);
            return List.Add(info);
        }

        public bool Contains(string name) { return this[name] != null; }

        public bool Contains(EditorClassInfo info) { return List.Contains(info); }
    }
}
