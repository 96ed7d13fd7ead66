/*
 * Component that registers the skin assembly with DevExpress's default skin manager whenever it is
 * constructed.
 */
using System.ComponentModel;

namespace Garvanex.Controls.Controls
{
    public class SkinManager : Component
    {
        public SkinManager()
        {
            DevExpress.Skins.SkinManager.Default.RegisterAssembly(typeof(DevExpress.UserSkins.Garvanex.Skins).Assembly);
        }
    }
}
