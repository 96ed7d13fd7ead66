// Stand-in for DevExpress WinForms: toolbox image slot of an editor.
namespace DevExpress.XtraEditors
{
    public sealed class EditImageIndexes
    {
        private EditImageIndexes(int index) { Index = index; }

        public int Index { get; private set; }

        public static readonly EditImageIndexes Default = new EditImageIndexes(0);
        public static readonly EditImageIndexes TextEdit = new EditImageIndexes(1);
        public static readonly EditImageIndexes ButtonEdit = new EditImageIndexes(2);
        public static readonly EditImageIndexes CheckEdit = new EditImageIndexes(3);
        public static readonly EditImageIndexes ComboBoxEdit = new EditImageIndexes(4);
        public static readonly EditImageIndexes DateEdit = new EditImageIndexes(5);
        public static readonly EditImageIndexes MemoEdit = new EditImageIndexes(6);
        public static readonly EditImageIndexes SpinEdit = new EditImageIndexes(7);
        public static readonly EditImageIndexes LookUpEdit = new EditImageIndexes(8);
        public static readonly EditImageIndexes ImageComboBoxEdit = new EditImageIndexes(9);
        public static readonly EditImageIndexes ColorPickEdit = new EditImageIndexes(10);
        public static readonly EditImageIndexes TimeSpanEdit = new EditImageIndexes(11);
        public static readonly EditImageIndexes TrackBarControl = new EditImageIndexes(12);
    }
}
