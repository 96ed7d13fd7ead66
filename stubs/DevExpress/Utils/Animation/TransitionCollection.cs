// Stand-in for DevExpress WinForms: the transitions of a transition manager.
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.Utils.Animation
{
    public class TransitionCollection : CollectionBase
    {
        /// <summary>The transition of the control, or null.</summary>
        public Transition this[Control control]
        {
            get
            {
                foreach (Transition transition in List)
                    if (transition.Control == control) return transition;
                return null;
            }
        }

        public int Add(Transition transition)
        {
            return List.Add(transition);
        }
    }
}
