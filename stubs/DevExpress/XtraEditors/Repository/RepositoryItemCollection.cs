// Stand-in for DevExpress WinForms: the repository items of a control.
using System.Collections;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : CollectionBase
    {
        public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }

        /// <summary>The item of that name, or null.</summary>
        public RepositoryItem this[string name]
        {
            get
            {
                foreach (RepositoryItem item in List)
                    if (item.Name == name) return item;
                return null;
            }
        }

        public RepositoryItem this[object key] { get { return key is int ? this[(int)key] : this[key as string]; } }

        public int Add(RepositoryItem item)
        {
            var i = List.IndexOf(item);
            return i >= 0 ? i : List.Add(item);
        }

    }
}
