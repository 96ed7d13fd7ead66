// Stand-in for DevExpress WinForms: how filtering treats the parents of matching nodes.
namespace DevExpress.XtraTreeList
{
    public enum FilterMode
    {
        Default,
        /// <summary>A hidden node hides its children.</summary>
        Standard,
        /// <summary>A hidden node stays shown when one of its descendants is shown.</summary>
        Extended
    }
}
