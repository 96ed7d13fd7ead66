// Stand-in for DevExpress WinForms: handler of TransitionManager's start and end events.
using System;

namespace DevExpress.Utils.Animation
{
    public delegate void TransitionEventHandler(ITransition transition, EventArgs e);
}
