// Stand-in for DevExpress WinForms: value type of a column that is not bound to a data field.
namespace DevExpress.Data
{
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
}
