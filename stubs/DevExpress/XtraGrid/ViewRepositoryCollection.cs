// Stand-in for DevExpress WinForms: the views a grid control holds.
using System.Collections;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class ViewRepositoryCollection : CollectionBase
    {
        private readonly GridControl _owner;

        public ViewRepositoryCollection(GridControl owner)
        {
            _owner = owner;
        }

        public BaseView this[int index]
        {
            get { return (BaseView)List[index]; }
        }

        public void Add(BaseView view)
        {
            if (!List.Contains(view))
                List.Add(view);
        }

        public void AddRange(BaseView[] views)
        {
            foreach (var view in views)
                Add(view);
        }

        public void Remove(BaseView view)
        {
            if (List.Contains(view))
                List.Remove(view);
        }

        public bool Contains(BaseView view)
        {
            return List.Contains(view);
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((BaseView)value).GridControl = _owner;
        }
    }
}
