// Stand-in for DevExpress WinForms: the new picture pushes the old one out.
namespace DevExpress.Utils.Animation
{
    public class PushTransition : ITransition
    {
        public PushTransition()
        {
            Parameters = new PushTransitionParameters();
        }

        public PushTransitionParameters Parameters { get; private set; }
    }
}
