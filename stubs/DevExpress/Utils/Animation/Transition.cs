// Stand-in for DevExpress WinForms: binds a transition kind to the control it animates.
using System.Windows.Forms;

namespace DevExpress.Utils.Animation
{
    public class Transition
    {
        public Control Control { get; set; }
        public ITransition TransitionType { get; set; }
    }
}
