// Stand-in for DevExpress WinForms: look-up of the common skin elements; no art is held.
using DevExpress.LookAndFeel;

namespace DevExpress.Skins
{
    public class CommonSkins
    {
        public const string SkinDropDownButton2 = "DropDownButton2";
        internal const string SkinGroupPanel = "GroupPanel";

        public static Skin GetSkin(ISkinProvider provider)
        {
            return SkinManager.Default.GetSkin(provider == null ? null : provider.SkinName);
        }

        public static Skin GetSkin(UserLookAndFeel lookAndFeel)
        {
            return GetSkin((ISkinProvider)lookAndFeel);
        }
    }
}
