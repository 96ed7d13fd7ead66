/*
 * Builds a borderless, transparent panel that hosts one auto-scrolling inner panel filling it, and
 * can attach a ScrollBarWrapper to that inner panel. InitializeComponent0 creates and configures
 * the inner panel first; the constructor then hands it to the wrapper, so the wrapper is attached
 * by default. ShowNativeScrollbar switches between the wrapper and the inner panel's own
 * scrolling, while AutoScroll, Panel and SetOffset all act on the inner panel. The nested
 * InnerPanel hides its layout properties from the designer so that only its contents are
 * persisted.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Components;
using Garvanex.Designers;
using Garvanex.Infrastructure.Ui;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    [Designer(typeof(PanelHolderDesigner))]
    public sealed class GarvanexScrollableControl : Panel, IPanelHolder
    {
        private readonly ScrollBarWrapper _scrollBarWrapper;
        /// <summary>
        /// Created in InitializeComponent0; every forwarding member dereferences it.
        /// </summary>
        private InnerPanel _panel;
        private bool _showNativeScrollbar;

        public GarvanexScrollableControl()
        {
            // Must run first: the wrapper below receives _panel, which stays null until this call.
            InitializeComponent0();
            _scrollBarWrapper = new ScrollBarWrapper
            {
                Control = _panel
            };
        }

        #region Properties

        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowNativeScrollbar
        {
            get { return _showNativeScrollbar; }
            set
            {
                _showNativeScrollbar = value;
                // True detaches the wrapper by giving it a null Control, which leaves scrolling to
                // the inner panel itself; false attaches the wrapper to the inner panel again.
                _scrollBarWrapper.Control = value ? null : _panel;
            }
        }

        /// <summary>
        /// Forwards to the inner panel; DefaultValue(true) matches the value InitializeComponent0
        /// sets, so the designer writes the property only when it is turned off.
        /// </summary>
        [DefaultValue(true)]
        public new bool AutoScroll
        {
            get { return _panel.AutoScroll; }
            set { _panel.AutoScroll = value; }
        }

        [DefaultValue(null)]
        public new Control Control
        {
            get { return null; }
            set { }
        }

        [DefaultValue(DockStyle.None)]
        public DockStyle ControlDockStyle { get; set; }

        /// <summary>
        /// Content serialization makes the designer persist the inner panel's settings and child
        /// controls as part of this control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel Panel
        {
            get { return _panel; }
        }

        #endregion

        #region Methods

        public void SetOffset(int deltaX, int deltaY)
        {
            _panel.SetOffset(deltaX, deltaY);
        }

        #endregion


        /// <summary>
        /// Conditional(DEBUG) removes calls to this method from non-DEBUG builds; when it does run,
        /// the wrapper is used in the designer and native scrolling is used elsewhere.
        /// </summary>
        [Conditional("DEBUG")]
        private void DesignerSetup()
        {
            ShowNativeScrollbar = !GetIsDesignMode();
        }

        private bool GetIsDesignMode()
        {
            // A control that is not sited is treated as running outside any designer.
            if (Site == null)
                return false;

            var host = Site.GetService(typeof(System.ComponentModel.Design.IDesignerHost)) as System.ComponentModel.Design.IDesignerHost;
            // Checks the designer's root component rather than this control, so the result
            // reflects whether the hosting form is being designed.
            return host != null && host.RootComponent.Site.DesignMode;
        }

        #region Initialization

        private void InitializeComponent0()
        {
            _panel = new InnerPanel();
            // Layout is suspended while the panel is configured and added, then resumed without an
            // immediate layout pass.
            SuspendLayout();
            // 
            // this
            // 
            this.Margin = Padding.Empty;
            this.Padding = Padding.Empty;
            // 
            // _panel
            // 
            this._panel.AutoScroll = true;
            this._panel.AutoSize = true;
            this._panel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._panel.BackColor = System.Drawing.Color.Transparent;
            this._panel.Dock = DockStyle.Fill;
            this._panel.Location = new System.Drawing.Point(0, 0);
            this._panel.Margin = new Padding(0);
            this._panel.Name = "_panel";
            this._panel.TabIndex = 0;
            this.Controls.Add(this._panel);
            this.BorderStyle = BorderStyle.None;
            this.BackColor = System.Drawing.Color.Transparent;

            ResumeLayout(false);
        }

        #endregion


        #region Nested class: InnerPanel

        /// <summary>
        /// Redeclares its layout properties as Hidden and mostly non-browsable so the designer
        /// neither shows nor persists them; the constructor fixes them to fill the parent, size
        /// itself automatically and use no padding.
        /// </summary>
        public sealed class InnerPanel : Panel
        {
            public InnerPanel()
            {
                Dock = DockStyle.Fill;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                AutoSize = true;
                Padding = Padding.Empty;
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [DefaultValue(DockStyle.Fill)]
            [Browsable(false)]
            public override DockStyle Dock
            {
                get { return base.Dock; }
                set { base.Dock = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            public new Point Location
            {
                get { return base.Location; }
                set { base.Location = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            public new Size Size
            {
                get { return base.Size; }
                set { base.Size = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [DefaultValue(true)]
            public override bool AutoSize
            {
                get { return base.AutoSize; }
                set { base.AutoSize = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [DefaultValue(true)]
            public override bool AutoScroll
            {
                get { return base.AutoScroll; }
                set { base.AutoScroll = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [DefaultValue(AutoSizeMode.GrowAndShrink)]
            public override AutoSizeMode AutoSizeMode
            {
                get { return base.AutoSizeMode; }
                set { base.AutoSizeMode = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [DefaultValue(0)]
            public new int TabIndex
            {
                get { return base.TabIndex; }
                set { base.TabIndex = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [DefaultValue("Panel")]
            public new string Name
            {
                get { return base.Name; }
                set { base.Name = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [DefaultValue("0")]
            public new Padding Margin
            {
                get { return base.Margin; }
                set { base.Margin = value; }
            }

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            [Browsable(false)]
            [DefaultValue("0")]
            public new Padding Padding
            {
                get { return base.Padding; }
                set { base.Padding = value; }
            }


            public void SetOffset(int deltaX, int deltaY)
            {
                // Turns an offset into a synthetic wheel event. The vertical delta is used when a
                // vertical scrollbar is shown, otherwise the horizontal one, and nothing happens
                // when neither is shown. For example, SetOffset(0, -120) with vertical scrolling
                // acts like one wheel notch down, and deltaX is ignored.
                if (VScroll)
                    OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, deltaY));
                else if (HScroll)
                    OnMouseWheel(new MouseEventArgs(MouseButtons.None, 0, 0, 0, deltaX));
            }
        }

        #endregion
    }
}
