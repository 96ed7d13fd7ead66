// Stand-in for DevExpress WinForms: something that names a skin.
namespace DevExpress.Skins
{
    public interface ISkinProvider
    {
        string SkinName { get; }
    }
}
