/*
 * Checks helper utilities for reflection and expression paths, WinForms control scopes and
 * lookups, reference counting, comparers, a type converter, text search and enum display names.
 * Node is the model for property path tests. Init records BeginInit and EndInit as letters.
 * PointContext supplies a descriptor context whose property is Button.Location, so the converter
 * has a Point type to build. Forms that are shown are disposed through using.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Xunit;

namespace Garvanex.Tests
{
    public class UtilityTests
    {
        /// <summary>
        /// Inner lets paths span two levels. Secret's setter is private, so the test sets it only
        /// through the GetSetter helper.
        /// </summary>
        public class Node
        {
            public string Name { get; set; }
            public Node Inner { get; set; }
            public int Secret { get; private set; }
        }

        public enum Size2
        {
            /// <summary>
            /// Big carries a Display name and Small has none, so the two members cover the
            /// attribute and the fallback to the member name.
            /// </summary>
            [Display(Name = "Big one")] Big,
            Small,
        }

        private class Init : ISupportInitialize
        {
            public string Log = "";
            public void BeginInit() { Log += "B"; }
            public void EndInit() { Log += "E"; }
        }

        /// <summary>
        /// Only PropertyDescriptor carries information: it points at Button.Location, whose type is
        /// Point. Every other member returns null or a fixed default.
        /// </summary>
        private class PointContext : ITypeDescriptorContext
        {
            public PropertyDescriptor PropertyDescriptor { get { return TypeDescriptor.GetProperties(typeof(Button))["Location"]; } }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            public object GetService(Type serviceType) { return null; }
        }

        [Fact]
        public void J26_ReflectionAndExpressionHelpersFollowPropertyPaths()
        {
            // The second expression is typed to object, so the int access is wrapped in a boxing
            // conversion that GetPropertyPath must see through to return "Secret".
            Expression<Func<Node, string>> path = x => x.Inner.Name;
            Expression<Func<Node, object>> boxed = x => x.Secret;
            Assert.Equal("Inner.Name", path.GetPropertyPath());
            Assert.Equal("Secret", ExpressionOperator.GetPropertyPath(boxed));

            var node = new Node { Inner = new Node { Name = "a" } };
            // Dotted paths are followed one property at a time from the root, both for reading and
            // writing. GetPropertyInfo returns the last property in the path.
            Assert.Equal("a", ReflectionHelpers.GetPropertyValue(node, "Inner.Name"));
            ReflectionHelpers.SetPropertyValue(node, "Inner.Name", "b");
            Assert.Equal("b", node.Inner.Name);
            Assert.Equal(typeof(string), ReflectionHelpers.GetPropertyInfo(typeof(Node), "Inner.Name").PropertyType);

            // Writing 5 through the compiled setter and reading it back through the compiled
            // getter shows both reach the same property.
            ReflectionHelpers.GetSetter<Node, int>(x => x.Secret, true)(node, 5);
            Assert.Equal(5, ReflectionHelpers.GetGetter<Node, int>(x => x.Secret)(node));
            Assert.Equal("LuxRiot", ReflectionHelpers.LookupResource(typeof(Oem), "ProductName"));
        }

        [Fact]
        public void J26_ControlScopesAndLookups()
        {
            // Showing the form gives the controls handles and a real client size before the layout
            // checks.
            using (var form = new Form { ClientSize = new Size(200, 100) })
            {
                var panel = new Panel { Dock = DockStyle.Fill };
                form.Controls.Add(panel);
                form.Show();
                var child = new Button { Dock = DockStyle.Fill };
                // NoLayout suspends layout for its scope, so the newly added Dock-filled child is
                // not sized until the scope is disposed; after that it fills the panel.
                using (panel.NoLayout())
                {
                    panel.Controls.Add(child);
                    Assert.NotEqual(panel.ClientSize, child.Size);
                }
                Assert.Equal(panel.ClientSize, child.Size);

                var init = new Init();
                // Initializer calls BeginInit at once and EndInit on dispose, so the log reads "B"
                // inside the scope and "BE" after it.
                using (init.Initializer())
                    Assert.Equal("B", init.Log);
                Assert.Equal("BE", init.Log);

                var node = new Node { Name = "n" };
                // Binding the button's Text to node.Name lets FindControlBoundToProperty find the
                // button by model and property name. Asking for a property with no binding gives
                // null.
                var bindings = new ControlBindings(form);
                bindings.AddBinding(child, x => x.Text, node, x => x.Name);
                Assert.Same(child, form.Controls.FindControlBoundToProperty(node, "Name"));
                Assert.Null(form.Controls.FindControlBoundToProperty(node, "Inner"));
                // The walk starts at the form's children, leaves out the form itself, and reaches
                // the panel before the button inside it.
                Assert.Equal(new Control[] { panel, child }, form.EnumerateControls().ToArray());
                // FindParent climbs the parent chain to the nearest ancestor of the requested
                // type.
                Assert.Same(panel, child.FindParent<Panel>());
            }
        }

        [Fact]
        public void J26_NoRedrawIsCountedPerControl()
        {
            var control = new Panel();
            // Counts are kept per object: each add returns the new count, each remove returns the
            // lowered count, and a fully released object reads 0.
            var counter = new ReferenceCounter<Control>();
            Assert.Equal(1, counter.AddReferece(control));
            Assert.Equal(2, counter.AddReferece(control));
            Assert.Equal(1, counter.RemoveReference(control));
            Assert.Equal(0, counter.RemoveReference(control));
            Assert.Equal(0, counter.GetCount(control));

            // Without a handle nothing is sent; nested scopes and a second dispose are harmless.
            var outer = control.NoRedraw();
            using (control.NoRedraw()) { }
            outer.Dispose();
            outer.Dispose();
        }

        [Fact]
        public void J26_ComparersConvertersAndSearch()
        {
            // TypeComparer puts null first and then orders Int32 before String, as the expected
            // array shows.
            var types = new[] { typeof(string), null, typeof(int) }.OrderBy(x => x, TypeComparer.Default).ToArray();
            Assert.Equal(new[] { null, typeof(int), typeof(string) }, types);

            var converter = new ValueTypeTypeConverter();
            // CreateInstance builds a Point from a dictionary of property values, converting the
            // string "3" and the long 4 to int coordinates. A null dictionary throws
            // ArgumentNullException.
            var point = converter.CreateInstance(new PointContext(), new Hashtable { { "X", "3" }, { "Y", 4L } });
            Assert.Equal(new Point(3, 4), point);
            Assert.Throws<ArgumentNullException>(() => converter.CreateInstance(new PointContext(), null));

            var fields = new[] { "Front door", null, "Camera 2" };
            // Each term must occur in at least one field, ignoring case and matching as a
            // substring, and the null field is passed over. "gate" occurs nowhere, so the second
            // call fails. An empty term list matches.
            Assert.True(SearchHelpers.GetIsVisibleAll(fields, new[] { "DOOR", "cam" }));
            Assert.False(SearchHelpers.GetIsVisibleAll(fields, new[] { "door", "gate" }));
            Assert.True(SearchHelpers.GetIsVisibleAll(fields, new string[0]));

            Assert.Equal("Big one", Size2.Big.GetEnumDisplayName());
            Assert.Equal("Small", Size2.Small.GetEnumDisplayName());

            // A container sorts before the controls inside it.
            var panel = new Panel();
            var box = new TextBox();
            panel.Controls.Add(box);
            Assert.True(new Garvanex.Controls.Helpers.ControlTabOrderComparer().Compare(panel, box) < 0);
        }
    }
}
