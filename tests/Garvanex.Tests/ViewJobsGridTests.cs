/*
 * Each test binds a view model to a TableView inside a shown WinForms form and then checks both
 * directions of the binding with synchronous assertions after each step. Show builds the columns,
 * shows the form and only then assigns ViewModel. Pump runs the message loop so that work the view
 * delays, such as search filtering, gets a chance to run. The first test covers list changes,
 * focus, selection, search and deletion on a People model. The second covers validating Line
 * items: per-property errors, error mode under a search, restoring Current and focusing the first
 * failing cell.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using Garvanex.Views.Grids;
using Xunit;

namespace Garvanex.Tests
{
    public class ViewJobsGridTests
    {
        /// <summary>
        /// Plain row type; when Show is given no column names, its Name and City become the grid's
        /// two columns.
        /// </summary>
        public class Person
        {
            public string Name { get; set; }
            public string City { get; set; }
        }

        /// <summary>
        /// IDeleteItems lets the model announce a deletion, and J13 expects the bound view to react
        /// by dropping both the row and the item.
        /// </summary>
        private class People : BaseGridViewModel<Person>, IDeleteItems
        {
            public event EventHandler<DeleteEventArgs> Deleted;

            /// <summary>
            /// Deleted is invoked with no null check, so Delete needs a handler to be attached, as
            /// the bound view is in J13.
            /// </summary>
            public void Delete(params Person[] items)
            {
                Deleted(this, new DeleteEventArgs(items));
            }
        }

        /// <summary>
        /// Spins for at least ms milliseconds, calling DoEvents and then sleeping 10 ms on each
        /// pass, so timers and posted messages run on this thread; Pump(400) gives about 40 passes.
        /// </summary>
        internal static void Pump(int ms)
        {
            var watch = Stopwatch.StartNew();
            while (watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Columns are added before the view is placed, and ViewModel is assigned after form.Show,
        /// so binding happens on a grid whose window already exists.
        /// </summary>
        internal static TableView Show(Form form, object vm, params string[] columns)
        {
            var view = new TableView { Dock = DockStyle.Fill };
            // An empty columns array falls back to Name and City; every name becomes a text
            // column.
            foreach (var column in columns.Length == 0 ? new[] { "Name", "City" } : columns)
                view.GridViewBinder.AddColumn(b => b.NewTextColumn(column, 100, column));
            form.Controls.Add(view);
            form.Show();
            view.ViewModel = vm;
            return view;
        }

        [Fact]
        public void J13_TableViewListsFollowsSearchesAndDeletes()
        {
            var ann = new Person { Name = "Ann", City = "Oslo" };
            var bob = new Person { Name = "Bob", City = "Rome" };
            var vm = new People();
            vm.Items.Add(ann);
            vm.Items.Add(bob);
            using (var form = new Form())
            {
                var view = Show(form, vm);
                var grid = view.GridView;
                // Two items in Items give exactly two rows right after binding.
                Assert.Equal(2, grid.RowCount);

                // Adds and removals of the model's list reach the grid.
                var cid = new Person { Name = "Cid", City = "Oslo" };
                vm.Items.Add(cid);
                Assert.Equal(3, grid.RowCount);
                vm.Items.Remove(bob);
                Assert.Equal(2, grid.RowCount);

                // Current and selection follow the grid's focus, and the grid follows Current.
                grid.FocusedRowHandle = grid.GetRowHandle(1);
                Assert.Same(cid, vm.Current);
                Assert.Equal(new[] { cid }, vm.GetSelectedItems());
                vm.Current = ann;
                Assert.Same(ann, grid.GetFocusedRow());
                vm.SetSelectedItems(new[] { cid });
                Assert.Same(cid, grid.GetFocusedRow());
                Assert.Same(cid, vm.Current);

                // With multi-select the model's selection becomes the grid's, and back.
                grid.MultiSelect();
                vm.SetSelectedItems(new[] { ann, cid });
                Assert.Equal(2, grid.GetSelectedRows().Length);
                grid.ClearSelection();
                grid.SelectRow(grid.GetRowHandle(0));
                Assert.Equal(new[] { ann }, vm.GetSelectedItems());
                grid.SingleSelect();

                // The header's search box filters after typing pauses: every word in some column.
                var search = DialogDriver.All(view).OfType<GarvanexSearchControl>().Single();
                search.Text = "o";
                search.Text = "oslo c";
                Assert.Equal(2, grid.RowCount);
                Pump(400);
                Assert.Equal(1, grid.RowCount);
                Assert.Same(cid, grid.GetRow(grid.GetVisibleRowHandle(0)));
                // Search on the view clears the filter without waiting for a pump.
                view.Search("");
                Assert.Equal(2, grid.RowCount);

                // A deletion reported by the model removes the row and the item.
                vm.Delete(ann);
                Assert.Equal(1, grid.RowCount);
                Assert.Equal(new[] { cid }, vm.Items);
            }
        }
    
        /// <summary>
        /// Validation is delegated to the IValidator handed to the base class, so every Line built
        /// from LineRules shares the same rules.
        /// </summary>
        public class Line : ValidatableGridItem
        {
            public Line(IValidator validator) : base(validator) { }
            public string Name { get; set; }
            public int Count { get; set; }
        }

        private class Lines : GridViewModel<Line> { }

        /// <summary>
        /// Count must be above zero (Critical, text "count") and Name must not be empty (Warning,
        /// text "name"); good passes both rules and bad fails both.
        /// </summary>
        private static Validator LineRules()
        {
            var rules = new Validator();
            rules.AddRule(new ValidationRule { PropertyName = "Count", ValidationFunction = x => ((Line)x).Count > 0, MessageFunction = x => "count", Severity = ValidationSeverity.Critical });
            rules.AddRule(new ValidationRule { PropertyName = "Name", ValidationFunction = x => ((Line)x).Name != "", MessageFunction = x => "name", Severity = ValidationSeverity.Warning });
            return rules;
        }

        [Fact]
        public void J14_ValidatingGridReportsErrorsAndFocusesTheFirst()
        {
            var rules = LineRules();
            var good = new Line(rules) { Name = "a", Count = 1 };
            var bad = new Line(rules) { Name = "", Count = 0 };
            var vm = new Lines();
            vm.Items.Add(good);
            vm.Items.Add(bad);
            using (var form = new Form())
            {
                var view = Show(form, vm, "Name", "Count");
                var grid = view.GridView;

                // Each row reports its own errors through IDXDataErrorInfo.
                var info = new ErrorInfo();
                bad.GetPropertyError("Count", info);
                Assert.Equal("count", info.ErrorText);
                Assert.Equal(ErrorType.Critical, info.ErrorType);
                good.GetError(info);
                Assert.Equal(ErrorType.None, info.ErrorType);
                Assert.False(vm.Validate());
                Assert.False(vm.IsValid);

                // In error mode the failing rows stay visible whatever the search, and GridError is raised.
                var errors = 0;
                vm.GridError += (s, e) => errors++;
                // "a" matches only good (Name "a"); bad has an empty Name and Count 0, so one row
                // stays until ActivateError brings bad back.
                vm.Search("a");
                Assert.Equal(1, grid.RowCount);
                vm.ActivateError();
                Assert.Equal(2, grid.RowCount);
                Assert.Equal(1, errors);

                // PreserveSelection puts Current back; FocusOnFirstError goes to the first failing cell.
                vm.Current = good;
                // Current set inside the using block is put back to good when the block's
                // disposable ends.
                using (vm.PreserveSelection())
                    vm.Current = bad;
                Assert.Same(good, vm.Current);
                // With columns Name then Count, the Warning call lands on bad's Name cell and the
                // Critical call on bad's Count cell.
                grid.FocusOnFirstError(ErrorType.Warning);
                Assert.Same(bad, grid.GetFocusedRow());
                Assert.Equal("Name", grid.FocusedColumn.FieldName);
                grid.FocusOnFirstError(ErrorType.Critical);
                Assert.Equal("Count", grid.FocusedColumn.FieldName);
            }
        }
    }
}
