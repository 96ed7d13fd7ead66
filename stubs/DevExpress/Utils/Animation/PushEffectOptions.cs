// Stand-in for DevExpress WinForms: the direction a push transition moves the old picture.
namespace DevExpress.Utils.Animation
{
    public enum PushEffectOptions { Left, Right, Top, Bottom }
}
