// Stand-in for DevExpress WinForms: an entry of a list editor's inner combo box: value and shown text.
namespace DevExpress.XtraEditors
{
    internal sealed class ListEditEntry
    {
        public ListEditEntry(object value, string text)
        {
            Value = value;
            Text = text ?? string.Empty;
        }

        public object Value { get; private set; }
        public string Text { get; private set; }

        public override string ToString() { return Text; }
    }
}
