// Stand-in for DevExpress WinForms: the buttons of a button editor.
using System.Collections;

namespace DevExpress.XtraEditors.Controls
{
    public class EditorButtonCollection : CollectionBase
    {
        public EditorButton this[int index] { get { return (EditorButton)List[index]; } }

        public int Add(EditorButton button) { return List.Add(button); }

        public void AddRange(EditorButton[] buttons)
        {
            foreach (var button in buttons) List.Add(button);
        }

        public void Remove(EditorButton button) { List.Remove(button); }

        internal int VisibleCount
        {
            get
            {
                var n = 0;
                foreach (EditorButton b in List) if (b.Visible) n++;
                return n;
            }
        }
    }
}
