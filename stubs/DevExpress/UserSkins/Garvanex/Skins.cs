// Stand-in for DevExpress WinForms: marker class of the project's skin assembly.
namespace DevExpress.UserSkins.Garvanex
{
    public class Skins
    {
        public static void Register() { }
    }
}
