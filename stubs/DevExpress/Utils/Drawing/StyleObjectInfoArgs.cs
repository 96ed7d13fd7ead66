// Stand-in for DevExpress WinForms: painter values with an appearance.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public class StyleObjectInfoArgs : ObjectInfoArgs
    {
        private AppearanceObject _appearance;

        public StyleObjectInfoArgs() { }

        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, ObjectState state)
            : base(cache, bounds, state)
        {
            _appearance = appearance;
        }

        public AppearanceObject Appearance { get { return _appearance ?? (_appearance = new AppearanceObject()); } set { _appearance = value; } }

        internal void SetAppearance(AppearanceObject appearance) { _appearance = appearance; }
    }
}
