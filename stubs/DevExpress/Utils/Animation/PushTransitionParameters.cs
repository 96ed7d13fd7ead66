// Stand-in for DevExpress WinForms: settings of a push transition.
namespace DevExpress.Utils.Animation
{
    public class PushTransitionParameters
    {
        public PushEffectOptions EffectOptions { get; set; }
    }
}
