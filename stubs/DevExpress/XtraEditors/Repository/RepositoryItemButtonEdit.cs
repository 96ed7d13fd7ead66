// Stand-in for DevExpress WinForms: settings of a text editor with buttons.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private TextEditStyles _textEditStyle;

        public RepositoryItemButtonEdit()
        {
            Buttons = new EditorButtonCollection();
        }

        internal event ButtonPressedEventHandler ButtonClick;

        public override string EditorTypeName { get { return "ButtonEdit"; } }

        public EditorButtonCollection Buttons { get; private set; }

        public TextEditStyles TextEditStyle { get { return _textEditStyle; } set { _textEditStyle = value; OnPropertiesChanged(); } }

        internal void RaiseButtonClick(object sender, EditorButton button)
        {
            var handler = ButtonClick;
            if (handler != null) handler(sender, new ButtonPressedEventArgs(button));
        }

        internal override void AssignCore(RepositoryItem item)
        {
            base.AssignCore(item);
            var source = item as RepositoryItemButtonEdit;
            if (source == null) return;
            _textEditStyle = source._textEditStyle;
            ButtonClick += source.ButtonClick;
        }
    }
}
