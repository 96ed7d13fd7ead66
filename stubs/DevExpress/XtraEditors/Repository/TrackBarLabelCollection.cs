// Stand-in for DevExpress WinForms: the labels of a track bar.
using System.Collections;

namespace DevExpress.XtraEditors.Repository
{
    public class TrackBarLabelCollection : CollectionBase
    {
        internal event System.EventHandler CollectionChanged;

        public TrackBarLabel this[int index] { get { return (TrackBarLabel)List[index]; } }

        public int Add(TrackBarLabel label) { return List.Add(label); }

        public void AddRange(TrackBarLabel[] labels) { foreach (var l in labels) List.Add(l); }

        protected override void OnClearComplete() { Changed(); }
        protected override void OnInsertComplete(int index, object value) { Changed(); }
        protected override void OnRemoveComplete(int index, object value) { Changed(); }

        private void Changed() { var h = CollectionChanged; if (h != null) h(this, System.EventArgs.Empty); }
    }
}
