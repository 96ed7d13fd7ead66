/*
 * Shows a message box: a header, an info text with links, an image, up to three buttons and a
 * "never show again" check box, all driven by a GarvanexMessageBoxViewModel. BindViewModel ties
 * the controls to the view model's properties and commands, and UnbindViewModel drops every
 * binding. All three buttons share one command, and each passes its own index. Those indexes 0 to
 * 2 also pick the cancel button and the default button through GetButton. The
 * IDefaultDialogResultProvider members pass straight through to the view model, so they work only
 * once a view model is set.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using DevExpress.XtraEditors;

#endregion

namespace Garvanex.Views
{
    public partial class GarvanexMessageBoxView : GarvanexXtraView, IDialogView, IView, IDisposable, IDefaultDialogResultProvider
    {
        public GarvanexMessageBoxView()
        {
            InitializeComponent();
            // The GarvanexMessageBoxViewModel property below casts ViewModel to this same type.
            ViewModelType = typeof(GarvanexMessageBoxViewModel);
        }

        public GarvanexMessageBoxViewModel GarvanexMessageBoxViewModel
        {
            get { return (GarvanexMessageBoxViewModel)ViewModel; }
        }

        IDialogViewModel IDialogView.DialogViewModel
        {
            get { return (IDialogViewModel)ViewModel; }
        }

        /// <summary>
        /// This is always null, so Enter presses no button here; the default button is set by
        /// giving it focus in BindViewModel instead.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return null; }
        }

        /// <summary>
        /// Before binding there is no view model to read CancelButtonIndex from, so this returns
        /// null.
        /// </summary>
        public IButtonControl CancelButton
        {
            get
            {
                if (IsBound)
                {
                    return GetButton(GarvanexMessageBoxViewModel.CancelButtonIndex);
                }
                return null;
            }
        }

        /// <summary>
        /// Index 0, 1 and 2 map to _button1, _button2 and _button3, and any negative index such as
        /// -1 returns null; an index above 2 throws IndexOutOfRangeException from the array.
        /// </summary>
        private SimpleButton GetButton(int index)
        {
            if (index >= 0)
            {
                return new[] { _button1, _button2, _button3 }[index];
            }
            return null;
        }

        protected override void BindViewModel()
        {
            ControlBindings.AddBinding(_panel, x => x.ContentImage, GarvanexMessageBoxViewModel, x => x.Image);

            ControlBindings.AddBinding(_header, x => x.Text, GarvanexMessageBoxViewModel, x => x.Header); ;
            ControlBindings.AddBinding(_info, x => x.Text, GarvanexMessageBoxViewModel, x => x.Info); ;
            ControlBindings.AddCommandBinding(_simpleInfo, GarvanexMessageBoxViewModel.InfoCommand, BindingOptions.OnlyWhenEnabled | BindingOptions.OnlyWhenVisible);
            // Runs whenever Mode changes; Warning sets the warning stripe and header style, and
            // every other mode resets both to the defaults.
            ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.Mode, (view, model) =>
            {
                if (model.Mode == GarvanexMessageBoxViewModel.MessageBoxMode.Warning)
                {
                    _stripe.StripeKind = StripeKind.Warning;
                    _header.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Heading2Warning;
                }
                else
                {
                    _stripe.StripeKind = StripeKind.Default;
                    _header.GarvanexControlProperties.UiStyleConrtollerStyle = Style.Heading2;
                }
            });


            // Buttons
            ControlBindings.AddCommandBinding(_button1, GarvanexMessageBoxViewModel.Command, BindingOptions.OnlyWhenEnabled | BindingOptions.OnlyWhenVisible, 0);
            // The trailing 0, 1 and 2 follow the same order GetButton uses, so a button's value
            // matches the index the view model uses for that button.
            ControlBindings.AddCommandBinding(_button2, GarvanexMessageBoxViewModel.Command, BindingOptions.OnlyWhenEnabled | BindingOptions.OnlyWhenVisible, 1);
            ControlBindings.AddCommandBinding(_button3, GarvanexMessageBoxViewModel.Command, BindingOptions.OnlyWhenEnabled | BindingOptions.OnlyWhenVisible, 2);

            ControlBindings.AddBinding(_button1, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command1Text);
            ControlBindings.AddBinding(_button2, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command2Text);
            ControlBindings.AddBinding(_button3, x => x.Text, GarvanexMessageBoxViewModel, x => x.Command3Text);

            // When DefaultButtonIndex changes, focus moves to that button; a negative index sets
            // ActiveControl to null.
            ControlBindings.AddActionBinding(this, GarvanexMessageBoxViewModel, x => x.DefaultButtonIndex, (view, model) =>
            {
                var button = GetButton(GarvanexMessageBoxViewModel.DefaultButtonIndex);
                ActiveControl = button;
            });


            ControlBindings.AddBinding(_neverShowAgain, x => x.EditValue, GarvanexMessageBoxViewModel, x => x.IsNeverAskAgainChecked);
            // The check box is visible only when the view model allows bypass.
            ControlBindings.AddBinding(_neverShowAgain, x => x.Visible, GarvanexMessageBoxViewModel, x => x.IsBypassAllowed);
        }

        protected override void UnbindViewModel()
        {
            // This removes every binding added in BindViewModel, including the action bindings.
            ControlBindings.Clear();
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var size = base.GetPreferredSize(proposedSize);
            // The width is always 571, whatever width is proposed; only the height comes from the
            // base layout.
            return new Size(571, size.Height);
        }

        /// <summary>
        /// This and the members below only forward to the view model, so they need a bound view
        /// model.
        /// </summary>
        string IDefaultDialogResultProvider.Id
        {
            get { return GarvanexMessageBoxViewModel.Id; }
        }

        bool IDefaultDialogResultProvider.IsBypass
        {
            get { return GarvanexMessageBoxViewModel.IsBypass; }
        }

        bool IDefaultDialogResultProvider.IsBypassed
        {
            get { return GarvanexMessageBoxViewModel.IsBypassed; }
        }

        DialogResult IDefaultDialogResultProvider.DialogResult
        {
            get { return GarvanexMessageBoxViewModel.DialogResult; }
        }

        bool IDefaultDialogResultProvider.Apply(DialogResult dialogResult)
        {
            return GarvanexMessageBoxViewModel.Apply(dialogResult);
        }
    }

}
