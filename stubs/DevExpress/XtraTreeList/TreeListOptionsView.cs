// Stand-in for DevExpress WinForms: display options of a tree list.
using System;
using DevExpress.Utils;

namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsView
    {
        private bool _autoWidth = true;
        private bool _showButtons = true;
        private bool _showCheckBoxes;
        private bool _showColumns = true;
        private bool _showHorzLines = true;
        private bool _showIndicator = true;
        private bool _showRoot = true;
        private bool _showVertLines = true;

        internal event EventHandler Changed;

        /// <summary>
        /// These five auto-properties raise no Changed, unlike the DevExpress options, whose
        /// setters report each change.
        /// </summary>
        public bool AllowGlyphSkinning { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public DefaultBoolean ShowBandsMode { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        /// <summary>Stretches the columns over the tree's width.</summary>
        public bool AutoWidth { get { return _autoWidth; } set { Set(ref _autoWidth, value); } }
        public bool ShowButtons { get { return _showButtons; } set { Set(ref _showButtons, value); } }
        public bool ShowCheckBoxes { get { return _showCheckBoxes; } set { Set(ref _showCheckBoxes, value); } }
        public bool ShowColumns { get { return _showColumns; } set { Set(ref _showColumns, value); } }
        public bool ShowHorzLines { get { return _showHorzLines; } set { Set(ref _showHorzLines, value); } }
        public bool ShowIndicator { get { return _showIndicator; } set { Set(ref _showIndicator, value); } }
        public bool ShowRoot { get { return _showRoot; } set { Set(ref _showRoot, value); } }
        public bool ShowVertLines { get { return _showVertLines; } set { Set(ref _showVertLines, value); } }

        private void Set(ref bool field, bool value)
        {
            if (field == value) return;
            field = value;
            var handler = Changed;
            // Handlers get EventArgs.Empty, where DevExpress options pass a
            // BaseOptionChangedEventArgs with the option's name and its old and new values.
            if (handler != null) handler(this, EventArgs.Empty);
        }
    }
}
