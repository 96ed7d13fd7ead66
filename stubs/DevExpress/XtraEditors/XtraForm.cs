// Stand-in for DevExpress WinForms: a form with look-and-feel, close-box switch and client size limits.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public partial class XtraForm : Form
    {
        private const int CsNoClose = 0x200;
        private bool _closeBox = true;
        private Size _minimumClientSize;
        private Size _maximumClientSize;

        public XtraForm()
        {
            LookAndFeel = new UserLookAndFeel(this);
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        /// <summary>
        /// The value is only stored here, and no shadow or glow is drawn around the form.
        /// DevExpress draws the chosen border effect.
        /// </summary>
        public FormBorderEffect FormBorderEffect { get; set; }

        /// <summary>False greys out the window's close button.</summary>
        public bool CloseBox
        {
            get { return _closeBox; }
            set
            {
                if (_closeBox == value) return;
                _closeBox = value;
                if (IsHandleCreated) UpdateStyles();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                if (!_closeBox) cp.ClassStyle |= CsNoClose;
                return cp;
            }
        }

        public Size MinimumClientSize
        {
            get { return _minimumClientSize; }
            set
            {
                _minimumClientSize = value;
                MinimumSize = value.IsEmpty ? Size.Empty : SizeFromClientSize(value);
            }
        }

        public Size MaximumClientSize
        {
            get { return _maximumClientSize; }
            set
            {
                _maximumClientSize = value;
                MaximumSize = value.IsEmpty ? Size.Empty : SizeFromClientSize(value);
            }
        }

    }
}
