// Stand-in for DevExpress WinForms: the items of a combo box editor.
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : CollectionBase
    {
        internal event System.EventHandler CollectionChanged;

        public object this[int index] { get { return List[index]; } set { List[index] = value; } }

        public int Add(object item) { return List.Add(item); }

        public void AddRange(object[] items) { foreach (var item in items) List.Add(item); }

        public void Insert(int index, object item) { List.Insert(index, item); }

        public void Remove(object item) { List.Remove(item); }

        public int IndexOf(object item) { return List.IndexOf(item); }

        protected override void OnClearComplete() { OnCollectionChanged(); }
        protected override void OnInsertComplete(int index, object value) { OnCollectionChanged(); }
        protected override void OnRemoveComplete(int index, object value) { OnCollectionChanged(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { OnCollectionChanged(); }

        private void OnCollectionChanged()
        {
            var handler = CollectionChanged;
            if (handler != null) handler(this, System.EventArgs.Empty);
        }
    }
}
