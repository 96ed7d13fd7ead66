/*
 * Models a password block as a flag saying whether a password is set plus two password fields. The
 * fields are kept in step with the flag: clearing the flag empties both fields, and setting it
 * gives each empty field a value.
 */
namespace Garvanex.Infrastructure.Bindings
{
    using System.ComponentModel;

    public class PasswordBlockProperty : ChangeableViewModel
    {
        public PasswordBlockProperty()
        {
            CommandViewModel.AssignSubmodel(this, x => x.IsPasswordSet, new BaseProperty<bool>(false));
            CommandViewModel.AssignSubmodel(this, x => x.Password1, new BaseProperty<string>(null));
            CommandViewModel.AssignSubmodel(this, x => x.Password2, new BaseProperty<string>(null));

            IsPasswordSet.PropertyChanged += IsPasswordSet_PropertyChanged;
        }

        [TrackChanges(TrackChangesDetectionOptions.DetectChangable)]
        public BaseProperty<bool> IsPasswordSet { get; private set; }

        public BaseProperty<string> Password1 { get; private set; }

        public BaseProperty<string> Password2 { get; private set; }

        public void Reset(object value)
        {
            IsPasswordSet.Reset(value);
            Password1.Reset(null);
            Password2.Reset(null);
        }

        private void IsPasswordSet_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "Value")
                return;

            // Anything other than a boxed true, including the Default false, clears both passwords
            // and makes them unchanged again.
            if (!Equals(IsPasswordSet.Value, true))
            {
                Password1.Reset(null);
                Password2.Reset(null);
                return;
            }
            if (!Password1.HasValue)
                Password1.Value = string.Empty;
            if (!Password2.HasValue)
                Password2.Value = string.Empty;
        }
    }
}
