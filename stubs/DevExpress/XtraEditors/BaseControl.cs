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
        private readonly Dictionary<Binding, Action> _letGo = new Dictionary<Binding, Action>();

        protected BaseControl()
        {
            LookAndFeel = new UserLookAndFeel(this);
            LookAndFeel.StyleChanged += (s, e) => OnLookAndFeelChanged();
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            DataBindings.CollectionChanged += DataBindingsChanged;
        }

        /// <summary>
        /// Mono's Binding does not follow PropertyChanged of a plain data source, so a bound editor
        /// follows the objects along the binding path itself: it re-reads its value when one of
        /// them reports the member taken from it, and lets go of them when the binding or an
        /// object on the path changes.
        /// </summary>
        private void DataBindingsChanged(object sender, CollectionChangeEventArgs e)
        {
            var bindings = DataBindings.Cast<Binding>().ToList();
            foreach (var binding in _letGo.Keys.Where(x => !bindings.Contains(x)).ToList())
                LetGo(binding);
            foreach (var binding in bindings.Where(x => x.DataSource is INotifyPropertyChanged && !_letGo.ContainsKey(x)))
                Follow(binding);
        }

        private void Follow(Binding binding)
        {
            var members = binding.BindingMemberInfo.BindingMember.Split('.');
            var objects = new List<object> { binding.DataSource };
            for (var i = 1; i < members.Length && objects[i - 1] != null; i++)
            {
                var property = TypeDescriptor.GetProperties(objects[i - 1])[members[i - 1]];
                objects.Add(property != null ? property.GetValue(objects[i - 1]) : null);
            }
            PropertyChangedEventHandler handler = (o, a) =>
            {
                var i = objects.IndexOf(o);
                // A path let go of during this change is not read; a disposed editor lets go of it on its next change.
                if (!_letGo.ContainsKey(binding)) return;
                if (IsDisposed) LetGo(binding);
                else if (i >= 0 && (string.IsNullOrEmpty(a.PropertyName) || a.PropertyName == members[i]))
                {
                    if (i < members.Length - 1)
                    {
                        LetGo(binding);
                        Follow(binding);
                    }
                    binding.ReadValue();
                }
            };
            foreach (var source in objects.OfType<INotifyPropertyChanged>()) source.PropertyChanged += handler;
            _letGo.Add(binding, () =>
            {
                foreach (var source in objects.OfType<INotifyPropertyChanged>()) source.PropertyChanged -= handler;
            });
        }

        private void LetGo(Binding binding)
        {
            _letGo[binding]();
            _letGo.Remove(binding);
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
