/*
 * Tracks whether a view model has unsaved edits by combining a ChangeDetector baseline of
 * registered value accessors with custom "is changed" check delegates. By default the constructor
 * scans the runtime type for members marked with TrackChanges and registers them, grouped into
 * categories by their Page names. Each Updating event from the base class then runs DetectChanges.
 * DetectChanges and ResetChanges recurse into child view models that are also ChangeableViewModel,
 * then recompute IsChanged, which raises IsChangedChanged only when the flag flips. The attribute
 * classes at the end supply the per-member metadata that the scan reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Infrastructure.Bindings
{
    public class ChangeableViewModel : ValidatableViewModel, IChangeable
    {
        /// <summary>
        /// Holds the original values for every accessor registered through TrackChanges;
        /// ResetChanges re-initializes it so the current values become the new baseline.
        /// </summary>
        private readonly ChangeDetector _changeDetector = new ChangeDetector();
        /// <summary>
        /// Each entry is (priority, check, category), kept in priority order by
        /// RegisterGetIsChangedDelegate; GetHasChanges walks the list in that order and stops at
        /// the first check that returns true.
        /// </summary>
        private readonly IList<Tuple<int, Func<bool>, string>> _isChangedDelegates = new List<Tuple<int, Func<bool>, string>>();
        /// <summary>
        /// Run in registration order by ResetChanges, after the detector has taken its new
        /// baseline.
        /// </summary>
        private readonly IList<Action> _resetChangesDelegates = new List<Action>();

        private bool _isChanged;


        public ChangeableViewModel() : this(true)
        {
            
        }

        /// <summary>
        /// Passing false skips the attribute scan, so only accessors and delegates registered
        /// explicitly, or by a later InitializeTrackChanges call, are tracked.
        /// </summary>
        public ChangeableViewModel(bool initializeTrackChanges)
        {
            if (initializeTrackChanges)
            {
                InitializeTrackChanges();
            }
            // Every Updating notification from the base class triggers a full detection pass over
            // this instance and its children.
            Updating += (o, e) => 
            {
                DetectChanges();
            };
        }

        public bool IsChanged
        {
            get { return _isChanged; }
            private set
            {
                // IsChangedChanged is raised only when SetProperty reports that the value really
                // changed, so repeated passes with the same result raise no event.
                if (!SetProperty(ref _isChanged, value, "IsChanged"))
                {
                    return;
                }
                OnIsChangedChanged();
            }
        }

        /// <summary>
        /// Resets depth-first: children first, then this instance's detector baseline, then the
        /// registered reset delegates, and finally the IsChanged flag and the ChangesReset event.
        /// </summary>
        public void ResetChanges()
        {
            foreach (ChangeableViewModel viewModel in Children.Values.OfType<ChangeableViewModel>())
            {
                viewModel.ResetChanges();
            }

            _changeDetector.Initialize(this);

            foreach (Action resetChangesDelegate in _resetChangesDelegates)
            {
                resetChangesDelegate();
            }

            // Recomputed rather than forced to false, because a check delegate whose source was
            // not reset can still report a change.
            IsChanged = GetHasChanges();

            OnChangesReset();
        }

        public void RevertChanges()
        {
        }

        public event EventHandler DetectingChanges;

        protected virtual void OnDetectingChanges()
        {
            var handler = DetectingChanges;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public event EventHandler ChangesReset;

        protected virtual void OnChangesReset()
        {
            var handler = ChangesReset;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Handlers of DetectingChanges run before any flag is computed, then each child updates
        /// its own IsChanged before this instance evaluates its own detector and delegates.
        /// </summary>
        public void DetectChanges()
        {
            OnDetectingChanges();
            foreach (ChangeableViewModel viewModel in Children.Values.OfType<ChangeableViewModel>())
            {
                viewModel.DetectChanges();
            }
            IsChanged = GetHasChanges();
        }

        /// <summary>
        /// The detector is asked first, and the delegate list is consulted only if it reports no
        /// change.
        /// </summary>
        public bool GetHasChanges(string category = null)
        {
            if (_changeDetector.GetHasChanges(this, category))
            {
                return true;
            }

            foreach (var tuple in _isChangedDelegates)
            {
                // A null category checks every delegate. With a category such as "A", entries
                // registered under the null category are skipped as well, because null differs
                // from "A".
                if (category != null && tuple.Item3 != category)
                {
                    continue;
                }

                if (tuple.Item2())
                {
                    return true;
                }
            }

            return false;
        }

        public event EventHandler IsChangedChanged;

        protected virtual void OnIsChangedChanged()
        {
            var handler = IsChangedChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public bool IsPropertyChanged(string propertyName)
        {
            return _changeDetector.IsChanged(this, propertyName);
        }
        
        public bool TryGetOriginalValue(string propertyName, out object value)
        {
            return _changeDetector.TryGetOriginalValue(this, propertyName, out value);
        }

        protected bool GetHasChangesByKey(object key)
        {
            return _changeDetector.GetHasChangesByKey(this, key);
        }

        public void ResetOriginalValue(string propertyName)
        {
            _changeDetector.ResetOriginalValue(this, propertyName);
        }

        public void SetOriginalValue(string propertyName, object value)
        {
            _changeDetector.SetOriginalValue(this, propertyName, value);
        }

        /// <summary>
        /// Registers one detector accessor per TrackChanges attribute and page for Compare, and one
        /// check delegate per page plus a single reset delegate for DetectChangable. Because the
        /// Type constructor of the attribute keeps the default, a member marked only with
        /// [TrackChanges] is compared by value.
        /// </summary>
        protected void InitializeTrackChanges()
        {
            Type type = GetType();
            
            // GetType returns the runtime type, so members declared on derived classes are found;
            // private members declared on base classes are not returned by this call.
            var fields = type.GetFields(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var field in fields)
            {
                var trackChangesAttributes = field.GetCustomAttributes(typeof(TrackChangesAttribute), false).OfType<TrackChangesAttribute>().ToList();
                if (trackChangesAttributes.Count == 0)
                {
                    continue;
                }
                
                var pageAttributes = field.GetCustomAttributes(typeof(PageAttribute), false).OfType<PageAttribute>().ToList();
                // Duplicate page names collapse. A member with no Page attribute gets a single
                // null entry, so it is still registered once, uncategorised.
                var pageNames = pageAttributes.Select(x => x.Name).Distinct().ToList();
                if (pageNames.Count == 0)
                {
                    pageNames.Add(null);
                }

                foreach (var trackChangesAttribute in trackChangesAttributes)
                {
                    if (trackChangesAttribute.DetectionOptions.HasFlag(TrackChangesDetectionOptions.Compare))
                    {
                        // The comparer type needs a public parameterless constructor and must
                        // implement IEqualityComparer, or the cast throws. One instance is shared
                        // by all page registrations of this attribute.
                        var comparer = trackChangesAttribute.ComparerType != null
                                           ? (IEqualityComparer) Activator.CreateInstance(trackChangesAttribute.ComparerType)
                                           : null;

                        foreach (string pageName in pageNames)
                        {
                            // Each foreach iteration captures its own field, so each accessor
                            // reads the member it was built for. The attribute's Name, when set,
                            // replaces the field name as the tracking name.
                            TrackChanges(() => field.GetValue(this), comparer, category: pageName, name: trackChangesAttribute.Name ?? field.Name);
                        }
                    }

                    if (trackChangesAttribute.DetectionOptions.HasFlag(TrackChangesDetectionOptions.DetectChangable))
                    {
                        foreach (string pageName in pageNames)
                        {
                            // A null value, or a value that is not IChangeable, counts as
                            // unchanged because the null result falls back to false.
                            RegisterGetIsChangedDelegate(() => ((field.GetValue(this) as IChangeable)?.IsChanged).GetValueOrDefault(), category: pageName);
                        }
                        // Registered once per attribute rather than once per page, so a member
                        // listed under two pages is reset only once.
                        RegisterResetChangesDelegate(() => (field.GetValue(this) as IChangeable)?.ResetChanges());
                    }
                }
            }

            // Properties get the same treatment as the fields above; each GetValue call runs the
            // property's getter.
            var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            foreach (var property in properties)
            {
                var trackChangesAttributes = property.GetCustomAttributes(typeof (TrackChangesAttribute), false).OfType<TrackChangesAttribute>().ToList();
                if (trackChangesAttributes.Count == 0)
                {
                    continue;
                }

                var pageAttributes = property.GetCustomAttributes(typeof (PageAttribute), false).OfType<PageAttribute>().ToList();
                var pageNames = pageAttributes.Select(x => x.Name).Distinct().ToList();
                if (pageNames.Count == 0)
                {
                    pageNames.Add(null);
                }

                foreach (var trackChangesAttribute in trackChangesAttributes)
                {
                    if (trackChangesAttribute.DetectionOptions.HasFlag(TrackChangesDetectionOptions.Compare))
                    {
                        var comparer = trackChangesAttribute.ComparerType != null
                                           ? (IEqualityComparer) Activator.CreateInstance(trackChangesAttribute.ComparerType)
                                           : null;

                        foreach (string pageName in pageNames)
                        {
                            TrackChanges(() => property.GetValue(this), comparer, category: pageName, name: trackChangesAttribute.Name ?? property.Name);
                        }
                    }

                    if (trackChangesAttribute.DetectionOptions.HasFlag(TrackChangesDetectionOptions.DetectChangable))
                    {
                        foreach (string pageName in pageNames)
                        {
                            RegisterGetIsChangedDelegate(() => ((property.GetValue(this) as IChangeable)?.IsChanged).GetValueOrDefault(), category: pageName);
                        }
                        RegisterResetChangesDelegate(() => (property.GetValue(this) as IChangeable)?.ResetChanges());
                    }
                }
            }
        }

        /// <summary>
        /// A new entry goes in at the returned index plus one, so a result of -1 places it at the
        /// front of the list.
        /// </summary>
        protected void RegisterGetIsChangedDelegate(Func<bool> isChangedDelegate, string category = null, int priority = 0)
        {
            // priority에 따라 insert index 결정            
            var insertIndex = _isChangedDelegates.IndexOfLast(x => priority < x.Item1);

            _isChangedDelegates.Insert(insertIndex + 1, new Tuple<int, Func<bool>, string>(priority, isChangedDelegate, category));
        }

        protected void RegisterResetChangesDelegate(Action resetChangesDelegate)
        {
            _resetChangesDelegates.Add(resetChangesDelegate);
        }

        /// <summary>
        /// Registers the accessor with no comparer and no name, leaving the comparison to the
        /// detector.
        /// </summary>
        protected object TrackChanges<TA>(Func<TA> accessor, string category = null)
        {
            return _changeDetector.RegisterDelegate(accessor, null, category, null);
        }

        protected object TrackChanges<TA>(Func<TA> accessor, IEqualityComparer comparer, string category = null, string name = null)
        {
            return _changeDetector.RegisterDelegate(accessor, comparer, category, name);
        }
    }

    
    /// <summary>
    /// AllowMultiple lets one member carry several TrackChanges entries, and each entry is
    /// processed separately by InitializeTrackChanges.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class TrackChangesAttribute : Attribute
    {
        private readonly Type _comparerType;

        public TrackChangesAttribute()
        {
            
        }

        public TrackChangesAttribute(Type comparerType)
        {
            _comparerType = comparerType;
        }

        public TrackChangesAttribute(TrackChangesDetectionOptions detectionOptions)
        {
            _detectionOptions = detectionOptions;
            _comparerType = null;
        }

        /// <summary>
        /// Compare is the default whenever the options constructor is not used. DetectionOptions is
        /// tested with HasFlag, so Compare and DetectChangable can be combined on one attribute.
        /// </summary>
        private TrackChangesDetectionOptions _detectionOptions = TrackChangesDetectionOptions.Compare;

        public string Name { get; set; }

        public Type ComparerType
        {
            get { return _comparerType; }
        }

        public TrackChangesDetectionOptions DetectionOptions
        {
            get { return _detectionOptions; }
            set { _detectionOptions = value; }
        }
    }

    /// <summary>
    /// Each distinct Name becomes a change-tracking category passed to GetHasChanges. For example,
    /// [Page("A")] with [Page("B")] registers the member under both categories.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class PageAttribute : Attribute
    {
        public PageAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = true)]
    public class ViewAttribute : Attribute
    {
        /// <summary>
        /// A new instance starts visible and enabled, and Cache stays false until it is set.
        /// </summary>
        public ViewAttribute(Type viewType)
        {
            ViewType = viewType;
            IsVisible = true;
            IsEnabled = true;
        }

        [UsedImplicitly]
        public Type ViewType { get; private set; }

        [UsedImplicitly]
        public bool Cache { get; set; }

        [UsedImplicitly]
        public bool IsVisible { get; set; }

        [UsedImplicitly]
        public bool IsEnabled { get; set; }
    }
}
