/*
 * Search text box that swaps its icon between search and clear as text appears or disappears. It
 * raises SearchTextChanged only after typing pauses. Each text change restarts a 250 ms timer;
 * when the timer fires, it stops and raises the event only if the text differs from the last text
 * raised. Clicking the icon while text is present empties the box, which goes through the same
 * delayed path and ends in an event with an empty string.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Editors.CustomIconTextEdit;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexSearchControl : CustomIconTextEditControl, IGarvanexBaseControl
    {
        private readonly Timer _timer;
        private bool _isSearch;
        private string _searchString;

        public GarvanexSearchControl()
        {
            this.SetStyle(ControlStyles.FixedHeight, false);

            // The 250 ms interval is the pause after the last keystroke before the search event
            // fires.
            _timer = new Timer {Interval = 250};

            HandleCreated += GarvanexSearchControl_HandleCreated;
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = Helpers.ControlStyleKind.DefaultEditor,
                UiStyleConrtollerStyle = Style.Editor,
            };
            TextChanged += GarvanexSearchControl_TextChanged;
        }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public Image ImageSearch { get; set; }

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public Image ImageClear { get; set; }

        public event EventHandler<SearchTextChangedEventArgs> SearchTextChanged;

        /// <summary>
        /// Icons, alignment and the Tick and IconClick handlers are set up only once the handle
        /// exists. Until then a timer tick has no handler and no event is raised.
        /// </summary>
        private void GarvanexSearchControl_HandleCreated(object sender, EventArgs e)
        {
            Properties.ImageHorizontalAlignment = ImageHorizontalAlignment.Right;
            ImageClear = Images.icon_16_close;
            ImageSearch = Images.icon_16_search_inactive;
            Properties.Image = ImageSearch;

            IconClick += GarvanexSearchControl_IconClick;
            _timer.Tick += _timer_Tick;
        }

        private void GarvanexSearchControl_IconClick(object sender, MouseEventArgs e)
        {
            // With empty text the icon shows search, so a click does nothing.
            if (!_isSearch)
                return;

            // Setting Text raises TextChanged, which resets the icon and restarts the timer. The
            // empty search string is reported after the delay.
            Text = String.Empty;
        }

        private void ProcessChanges()
        {
            // Text that returns to the last reported value within the delay raises nothing. For
            // example, typing "a" and deleting it before 250 ms leaves the search string
            // unchanged.
            if (_searchString == Text)
                return;

            _searchString = Text;
            OnSearchTextChanged(new SearchTextChangedEventArgs {SearchString = _searchString});
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot, so each pause reports at most once.
            _timer.Stop();
            ProcessChanges();
        }

        private void GarvanexSearchControl_TextChanged(object sender, EventArgs e)
        {
            // The icon tracks only whether text is empty, and it changes immediately rather than
            // after the delay.
            _isSearch = !String.IsNullOrEmpty(Text);
            Properties.Image = _isSearch ? ImageClear : ImageSearch;

            // Stop then Start resets the countdown, so continuous typing keeps postponing the
            // event.
            _timer.Stop();
            _timer.Start();
        }

        protected virtual void OnSearchTextChanged(SearchTextChangedEventArgs e)
        {
            var handler = SearchTextChanged;
            if (handler != null) handler(this, e);
        }
    }
}
