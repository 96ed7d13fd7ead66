// Stand-in for DevExpress WinForms: the appearances of a tree list's elements.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// Only six appearances exist here, while the DevExpress tree list collection also holds others
    /// such as FooterPanel, EvenRow and OddRow.
    /// </summary>
    public class TreeListAppearanceCollection
    {
        private bool _raising;

        public TreeListAppearanceCollection()
        {
            Empty = Create();
            Row = Create();
            FocusedRow = Create();
            SelectedRow = Create();
            HideSelectionRow = Create();
            HeaderPanel = Create();
        }

        /// <summary>Raised when one of the appearances changes (not again while its handlers run).</summary>
        public event EventHandler PaintChanged;

        public AppearanceObject Empty { get; private set; }
        public AppearanceObject Row { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
        public AppearanceObject HeaderPanel { get; private set; }

        private AppearanceObject Create()
        {
            var appearance = new AppearanceObject();
            appearance.Changed += OnAppearanceChanged;
            appearance.PaintChanged += OnAppearanceChanged;
            return appearance;
        }

        private void OnAppearanceChanged(object sender, EventArgs e)
        {
            if (_raising) return;
            _raising = true;
            try
            {
                var handler = PaintChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
            finally
            {
                _raising = false;
            }
        }
    }
}
