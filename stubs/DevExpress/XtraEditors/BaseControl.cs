// Stand-in for DevExpress WinForms: base of the self-painted controls: look-and-feel, style controller, view info and painter.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class BaseControl : Control, ISupportInitialize
    {
        private IStyleController _styleController;
        private BaseControlViewInfo _viewInfo;
        private BaseControlPainter _painter;
        private int _initCount;
        private readonly Dictionary<Binding, PropertyChangedEventHandler> _sourceHandlers = new Dictionary<Binding, PropertyChangedEventHandler>();

        protected BaseControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            LookAndFeel.StyleChanged += (s, e) => OnLookAndFeelChanged();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            DataBindings.CollectionChanged += DataBindingsChanged;
        }

        /// <summary>
        /// Mono's Binding does not follow PropertyChanged of a plain data source, so a bound editor
        /// re-reads its value itself when the source reports the bound member.
        /// </summary>
        private void DataBindingsChanged(object sender, CollectionChangeEventArgs e)
        {
            var bindings = DataBindings.Cast<Binding>().ToList();
            foreach (var pair in _sourceHandlers.Where(x => !bindings.Contains(x.Key)).ToList())
            {
                ((INotifyPropertyChanged)pair.Key.DataSource).PropertyChanged -= pair.Value;
                _sourceHandlers.Remove(pair.Key);
            }
            foreach (var binding in bindings)
            {
                var source = binding.DataSource as INotifyPropertyChanged;
                if (source == null || _sourceHandlers.ContainsKey(binding)) continue;
                var member = binding.BindingMemberInfo.BindingMember.Split('.')[0];
                var b = binding;
                PropertyChangedEventHandler handler = null;
                handler = (o, a) =>
                {
                    // A disposed editor lets go of the source on its next change.
                    if (IsDisposed) source.PropertyChanged -= handler;
                    else if (string.IsNullOrEmpty(a.PropertyName) || a.PropertyName == member) b.ReadValue();
                };
                source.PropertyChanged += handler;
                _sourceHandlers.Add(binding, handler);
            }
        }

        public UserLookAndFeel LookAndFeel { get; private set; }

        public bool IsLoading { get { return _initCount > 0; } }

        public virtual IStyleController StyleController
        {
            get { return _styleController; }
            set
            {
                if (_styleController == value) return;
                if (_styleController != null)
                {
                    _styleController.PropertiesChanged -= StyleControllerChanged;
                    _styleController.Disposed -= StyleControllerDisposed;
                }
                _styleController = value;
                if (_styleController != null)
                {
                    _styleController.PropertiesChanged += StyleControllerChanged;
                    _styleController.Disposed += StyleControllerDisposed;
                }
                OnStyleControllerChanged();
            }
        }

        private void StyleControllerChanged(object sender, EventArgs e) { OnStyleControllerChanged(); }

        private void StyleControllerDisposed(object sender, EventArgs e) { StyleController = null; }

        internal virtual void OnStyleControllerChanged()
        {
            if (_styleController != null) LookAndFeel.Assign(_styleController.LookAndFeel);
            OnPropertiesChanged();
        }

        private void OnLookAndFeelChanged()
        {
            if (_viewInfo != null) _viewInfo.ResetPainters();
            _painter = null;
            LayoutChanged();
        }

        /// <summary>The layout values; subclasses expose it under their own view-info type.</summary>
        public BaseControlViewInfo ViewInfo
        {
            get
            {
                if (_viewInfo == null)
                {
                    _viewInfo = CreateViewInfoCore();
                    if (_viewInfo != null && _viewInfo.OwnerControlCore == null) _viewInfo.OwnerControlCore = this;
                }
                return _viewInfo;
            }
        }

        internal BaseControlPainter Painter { get { return _painter ?? (_painter = CreatePainter()); } }

        internal virtual BaseControlViewInfo CreateViewInfoCore() { return null; }

        internal void ResetViewInfo() { _viewInfo = null; _painter = null; }

        protected virtual BaseControlPainter CreatePainter() { return null; }

        protected virtual void LayoutChanged()
        {
            if (IsLoading || IsDisposed) return;
            UpdateViewInfo();
            Invalidate();
        }

        internal void UpdateViewInfo()
        {
            var vi = ViewInfo;
            if (vi == null) return;
            if (IsHandleCreated)
            {
                using (var g = CreateGraphics()) vi.CalcViewInfo(g);
            }
            else
            {
                using (var g = Graphics.FromHwnd(IntPtr.Zero)) vi.CalcViewInfo(g);
            }
        }

        protected virtual void OnPropertiesChanged()
        {
            LayoutChanged();
        }

        /// <summary>The size the content needs.</summary>
        public virtual Size CalcBestSize()
        {
            return Size;
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            return CalcBestSize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var vi = ViewInfo;
            var painter = Painter;
            if (vi == null || painter == null) return;
            if (!vi.IsReady) vi.CalcViewInfo(e.Graphics);
            using (var cache = new GraphicsCache(e))
            {
                painter.Draw(new ControlGraphicsInfoArgs(vi, cache, ClientRectangle));
            }
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            LayoutChanged();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            LayoutChanged();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            LayoutChanged();
        }

        public virtual void BeginInit() { _initCount++; }

        public virtual void EndInit()
        {
            if (_initCount > 0) _initCount--;
            if (_initCount == 0) OnPropertiesChanged();
        }
    }
}
