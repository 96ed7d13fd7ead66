// Stand-in for DevExpress WinForms: the columns of a lookup's drop-down list.
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
    public class LookUpColumnInfoCollection : CollectionBase
    {
        public LookUpColumnInfo this[int index] { get { return (LookUpColumnInfo)List[index]; } }

        public int Add(LookUpColumnInfo column) { return List.Add(column); }
    }
}
