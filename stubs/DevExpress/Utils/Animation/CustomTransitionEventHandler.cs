// Stand-in for DevExpress WinForms: handler of TransitionManager.CustomTransition.
namespace DevExpress.Utils.Animation
{
    public delegate void CustomTransitionEventHandler(ITransition transition, CustomTransitionEventArgs e);
}
