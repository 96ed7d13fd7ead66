// Stand-in for DevExpress WinForms: layout values of a control with an appearance.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.ViewInfo
{
    public class BaseStyleControlViewInfo : BaseControlViewInfo
    {
        protected BaseStyleControlViewInfo() { }

        public BaseStyleControlViewInfo(BaseStyleControl owner) : base(owner) { }

        internal BaseStyleControl OwnerStyleControl { get { return OwnerControlCore as BaseStyleControl; } }

        protected override AppearanceObject GetSourceAppearance()
        {
            var owner = OwnerStyleControl;
            return owner == null ? null : owner.Appearance;
        }
    }
}
