// Stand-in for DevExpress WinForms: the view kinds a grid control can make, by view name.
using System.Collections;

namespace DevExpress.XtraGrid.Registrator
{
    public class InfoCollection : CollectionBase
    {
        public GridInfoRegistrator this[int index]
        {
            get { return (GridInfoRegistrator)List[index]; }
        }

        /// <summary>The last registered kind with that view name, or null.</summary>
        public GridInfoRegistrator this[string viewName]
        {
            get
            {
                for (var i = Count - 1; i >= 0; i--)
                    if (this[i].ViewName == viewName)
                        return this[i];
                return null;
            }
        }

        public void Add(GridInfoRegistrator registrator)
        {
            List.Add(registrator);
        }
    }
}
