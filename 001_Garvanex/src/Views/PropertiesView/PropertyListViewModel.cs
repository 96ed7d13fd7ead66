/*
 * Serves as a base for view models that expose a list of Property objects. Subclasses add
 * properties through AddProperty, which registers each one as a named submodel and in change
 * tracking before it enters the list; every list change rebuilds the name lookup. The
 * LoadPropertyOptions overloads switch a property on with a numeric range or a lookup list, or off
 * when none is given. ResetOptions and ResetValues apply to every listed property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.PropertiesView
{
    public class PropertyListViewModel : ChangeableViewModel
    {
        #region Constructors

        public PropertyListViewModel()
        {
            Properties = new BindingList<Property>();
            PropertyMap = new Dictionary<string, Property>();
            Properties.ListChanged += Properties_ListChanged;
        }

        #endregion

        #region Public properties

        public BindingList<Property> Properties { get; private set; }
        /// <summary>
        /// Rebuilt from Properties on every list change, so edits made directly to it are lost.
        /// </summary>
        public Dictionary<string, Property> PropertyMap { get; private set; }

        #endregion

        #region Public members

        public void ResetOptions()
        {
            foreach (var property in Properties)
            {
                property.ResetOptions();
            }
        }

		public void ResetValues()
		{
			foreach (var property in Properties)
			{
				property.Reset(null);
			}
		}

        #endregion

        #region Protected members

        protected void AddProperty(Property property)
        {
            RegisterSubModel(property.Name, property);
			// The closure captures this property, so the view model's change state includes its
			// IsChanged.
			RegisterGetIsChangedDelegate(() => property.IsChanged);
			// Adding it last raises ListChanged, which puts the property into PropertyMap.
			Properties.Add(property);
        }

        protected void LoadPropertyOptions(RangeProperty<float> property, Range<float> range)
        {
            // A null range means the option is unavailable, so the property is hidden, disabled
            // and marked uninitialized.
            if (range != null)
            {
                property.IsInitialized = true;
                property.IsApplicable = true;
                property.IsEditable = true;
                property.IsVisible = true;

                property.Min = range.Min;
                property.Max = range.Max;
            }
            else
            {
                property.IsInitialized = false;
                property.IsApplicable = false;
                property.IsEditable = false;
                property.IsVisible = false;
            }

            // Both branches end here, so Update runs after the flags and bounds have been set.
            property.Update();
        }

        protected void LoadPropertyOptions<T>(LookupProperty<T> property, IList<T> values)
        {
            if (values != null)
            {
                property.IsInitialized = true;
                property.IsApplicable = true;
                property.IsEditable = true;
                property.IsVisible = true;

                Helpers.Reset(property.LookupSource, values);
            }
            else
            {
                property.IsInitialized = false;
                property.IsApplicable = false;
                property.IsEditable = false;
                property.IsVisible = false;

                // Without values the lookup list is emptied, so no stale choices remain.
                property.LookupSource.Clear();
            }

            property.Update();
        }

        #endregion

        #region Event handlers

        private void Properties_ListChanged(object sender, ListChangedEventArgs e)
        {
            PropertyMap.Clear();

            // When two properties share a name, the later one in the list wins.
            foreach (var p in Properties)
            {
                PropertyMap[p.Name] = p;
            }
        }

        #endregion
    }
}
