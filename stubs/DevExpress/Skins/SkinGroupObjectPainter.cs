// Stand-in for DevExpress WinForms: group (panel) painter of the skinned style.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Skins
{
    public class SkinGroupObjectPainter : GroupObjectPainter
    {
        public SkinGroupObjectPainter(IPanelControlOwner owner, ISkinProvider provider) : this(owner, provider, CommonSkins.SkinGroupPanel) { }

        public SkinGroupObjectPainter(IPanelControlOwner owner, ISkinProvider provider, string groupPanelSkinElementName) : base(owner)
        {
            Provider = provider;
            ElementName = groupPanelSkinElementName;
        }

        /// <summary>
        /// Provider and ElementName are only stored here and the skin element is never drawn, so
        /// this painter paints as a plain GroupObjectPainter, unlike the real skinned painter.
        /// </summary>
        internal ISkinProvider Provider { get; private set; }
        internal string ElementName { get; private set; }

        public override Rectangle CalcContentImageRectangle(GroupObjectInfoArgs info)
        {
            return base.CalcContentImageRectangle(info);
        }
    }
}
