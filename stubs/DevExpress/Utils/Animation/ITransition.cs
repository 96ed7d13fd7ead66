// Stand-in for DevExpress WinForms: a kind of animated change between two pictures of a control.
namespace DevExpress.Utils.Animation
{
    public interface ITransition
    {
    }
}
