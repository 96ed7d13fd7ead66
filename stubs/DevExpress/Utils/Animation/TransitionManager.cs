// Stand-in for DevExpress WinForms: runs the transitions of controls; the stand-in switches at once, without animation.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils.Animation
{
    public class TransitionManager : Component
    {
        private Transition _current;

        public TransitionManager()
        {
            Transitions = new TransitionCollection();
            ShowWaitingIndicator = true;
        }

        /// <summary>Raised when a transition starts, to take its start and end pictures.</summary>
        public event CustomTransitionEventHandler CustomTransition;

        /// <summary>Raised when a running transition ends.</summary>
        public event TransitionEventHandler AfterTransitionEnds;

        public TransitionCollection Transitions { get; private set; }

        public bool ShowWaitingIndicator { get; set; }

        /// <summary>True between StartTransition and EndTransition.</summary>
        public bool IsTransition { get { return _current != null; } }

        /// <summary>Starts the control's transition (nothing when it has none) and asks for its pictures.</summary>
        public void StartTransition(Control control)
        {
            if (IsTransition) EndTransition();
            var transition = Transitions[control];
            if (transition == null) return;
            _current = transition;
            var handler = CustomTransition;
            if (handler != null) handler(transition.TransitionType, new CustomTransitionEventArgs());
        }

        /// <summary>Ends the running transition; the control already shows its final state.</summary>
        public void EndTransition()
        {
            var transition = _current;
            if (transition == null) return;
            _current = null;
            var handler = AfterTransitionEnds;
            if (handler != null) handler(transition.TransitionType, EventArgs.Empty);
        }
    }
}
