// Stand-in for DevExpress WinForms: lets the handler give the start and end pictures of a transition.
using System;
using System.Drawing;

namespace DevExpress.Utils.Animation
{
    public class CustomTransitionEventArgs : EventArgs
    {
        public Image ImageStart { get; set; }
        public Image ImageEnd { get; set; }
    }
}
