// Stand-in for DevExpress WinForms: behaviour options of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsBehavior
    {
        public TreeListOptionsBehavior()
        {
            AutoPopulateColumns = true;
            Editable = true;
        }

        public bool AllowCopyToClipboard { get; set; }
        public bool AllowIndeterminateCheckState { get; set; }
        /// <summary>Checking a node by mouse or keyboard also sets its children and updates its parents.</summary>
        public bool AllowRecursiveNodeChecking { get; set; }
        /// <summary>Creates a column per data field when a data source without columns is bound.</summary>
        public bool AutoPopulateColumns { get; set; }
        public bool CopyToClipboardWithColumnHeaders { get; set; }
        public bool Editable { get; set; }
        /// <summary>Raises FilterNode for every node when the nodes are filtered.</summary>
        public bool EnableFiltering { get; set; }
        public bool PopulateServiceColumns { get; set; }
        public bool ReadOnly { get; set; }
    }
}
