/*
 * A GarvanexPropertyGridControl is shown for a Settings object whose attributes pick row captions,
 * row order, editors and access. The test drives the grid through Enter and Down keys only, via
 * the Grid subclass. The rows come in this order: Notes (Order 1), Name (Order 2), Colour (Order
 * 3), Back (Order 4) and Stars (no order). Secret is left out because its restriction denies
 * access. Each step checks which in-place editor opened and when its value reaches the Settings
 * instance.
 */
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using Garvanex.Controls.Controls;
using Garvanex.Controls.CustomRepositoryItem;
using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Xunit;

namespace Garvanex.Tests
{
    public class ViewJobsPropertyGridTests
    {
        /// <summary>
        /// CheckAccess always returns false, so any property marked AdminOnly is denied.
        /// </summary>
        private class Never : IRestriction
        {
            public bool CheckAccess() { return false; }
        }

        private class AdminOnlyAttribute : RestrictionAttribute
        {
            public AdminOnlyAttribute() { Restriction = new Never(); }
        }

        /// <summary>
        /// Pick stores the value and raises EditValueChanged, which is how the hosting item learns
        /// of the edit; the event is raised with no null check, so it needs a subscriber.
        /// </summary>
        public class StarsControl : UserControl, IEditValue
        {
            private object _value;
            public object EditValue { get { return _value; } set { _value = value; } }
            public event System.EventHandler EditValueChanged;
            public void Pick(int stars) { _value = stars; EditValueChanged(this, System.EventArgs.Empty); }
        }

        public class Settings
        {
            [Display(Name = "Full name", Order = 2)]
            public string Name { get; set; }

            [Display(Order = 1)]
            [EditorControl(typeof(RepositoryItemMemoEdit))]
            public string Notes { get; set; }

            /// <summary>
            /// In this test Stars and Back, declared with only true, write each change at once,
            /// while Colour's extra false leaves its editor read-only.
            /// </summary>
            [EditorControl(typeof(CustomRepositoryItem<StarsControl>), true)]
            public int Stars { get; set; }

            [AdminOnly]
            public string Secret { get; set; }

            [Display(Order = 3)]
            [EditorControl(typeof(GarvanexRepositoryItemColorEdit), true, false)]
            public Color Colour { get; set; }

            [Display(Order = 4)]
            [EditorControl(typeof(GarvanexRepositoryItemColorEdit), true)]
            public Color Back { get; set; }
        }

        /// <summary>
        /// Key exposes the protected OnKeyDown; Editor is the single in-place BaseEdit child, or
        /// null when no editor is open.
        /// </summary>
        private class Grid : GarvanexPropertyGridControl
        {
            public void Key(Keys key) { OnKeyDown(new KeyEventArgs(key)); }

            public BaseEdit Editor { get { return Controls.OfType<BaseEdit>().SingleOrDefault(); } }
        }

        [Fact]
        public void J17_PropertyGridUsesTheAttributesAndWritesEditsBack()
        {
            var settings = new Settings { Name = "Ann", Notes = "n", Secret = "s3cret", Colour = Color.Red, Stars = 2 };
            using (var form = new Form())
            {
                var grid = new Grid { Dock = DockStyle.Fill };
                grid.DefaultUi();
                form.Controls.Add(grid);
                form.Show();
                grid.SelectedObject = settings;

                // Rows follow Display.Order; each opens the editor its attribute names.
                grid.Key(Keys.Enter);
                Assert.IsType<MemoEdit>(grid.Editor);
                grid.Editor.EditValue = "memo";
                grid.Key(Keys.Down);
                Assert.Equal("memo", settings.Notes);
                Assert.Null(grid.Editor);

                grid.Key(Keys.Enter);
                Assert.Equal("Ann", grid.Editor.EditValue);
                grid.Editor.EditValue = "Bob";
                // PostEditor writes the edited value to Name without moving to another row.
                Assert.True(grid.PostEditor(true));
                Assert.Equal("Bob", settings.Name);

                // An editor that is not editable stays read-only; the restricted row is not there.
                grid.Key(Keys.Down);
                grid.Key(Keys.Enter);
                Assert.IsAssignableFrom<ColorEdit>(grid.Editor);
                Assert.True(grid.Editor.Properties.ReadOnly);

                // An instant-update editor writes every change at once.
                grid.Key(Keys.Down);
                grid.Key(Keys.Enter);
                grid.Editor.EditValue = Color.Blue;
                Assert.Equal(Color.Blue, settings.Back);

                // A user control hosted through CustomRepositoryItem<T> shows and edits the value.
                grid.Key(Keys.Down);
                grid.Key(Keys.Enter);
                var stars = grid.Editor.Controls.OfType<StarsControl>().Single();
                Assert.Equal(2, stars.EditValue);
                stars.Pick(5);
                Assert.Equal(5, settings.Stars);

                // The restricted Secret would come last: there is no row after Stars.
                grid.Key(Keys.Down);
                grid.Key(Keys.Enter);
                Assert.Equal(5, grid.Editor.Controls.OfType<StarsControl>().Single().EditValue);
            }
        }
    }
}
