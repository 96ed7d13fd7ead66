// Stand-in for DevExpress WinForms: a self-painted control with its own appearance.
using DevExpress.Utils;
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors
{
    public partial class BaseStyleControl : BaseControl
    {
        protected BaseStyleControl()
        {
            Appearance = new AppearanceObject();
            Appearance.Changed += (s, e) => OnPropertiesChanged();
            Appearance.PaintChanged += (s, e) => Invalidate();
        }

        public AppearanceObject Appearance { get; private set; }

        internal override void OnStyleControllerChanged()
        {
            Appearance.ParentAppearance = StyleController == null ? null : StyleController.Appearance;
            base.OnStyleControllerChanged();
        }

        internal override BaseControlViewInfo CreateViewInfoCore() { return CreateViewInfo(); }

        protected virtual BaseStyleControlViewInfo CreateViewInfo() { return new BaseStyleControlViewInfo(this); }
    }
}
