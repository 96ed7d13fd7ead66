/*
 * Hosts one control in a form and, when that control is an IDialogView, ties the form to its
 * dialog view model. Setting Control sizes the form from the control, copies its accept and cancel
 * buttons and calls Bind; Load calls Bind too, but _bound lets it run once. Bind links the
 * caption, the close box and the view model's Closed event. Closing runs both ways: a user close
 * asks the view model through RequestClose and closes it in OnFormClosed, while a view-model close
 * calls Close and sets _isCloseInitiated so neither step repeats. Disposed removes the bindings
 * and the Closed handler.
 */
namespace Garvanex.Infrastructure.Bindings
{
	using Garvanex.Controls;
	using Garvanex.Controls.UserControls;
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Linq.Expressions;
	using System.Threading;
	using System.Windows.Forms;
	using Garvanex.Infrastructure.Tools;
	using Garvanex.Infrastructure.Ui;
	using Garvanex.Infrastructure.Utililities;
	using Garvanex.Infrastructure.Utililities.Controls;

	/// <summary>
	/// Represents a container for views and view models (MVVM) usually involved in visual input.
	/// </summary>
	public class ViewDialog : GarvanexXtraForm, IDialogView, IDefaultDialogResultProvider
	{
		private Control _control;
		private IDefaultDialogResultProvider _defaultDialogResultProvider;
		private IDialogView _dialogView;
		private IView _displayView;
		/// <summary>
		/// True once the view model's Closed event has started the close; OnClosing then skips
		/// RequestClose and OnFormClosed skips Close(false).
		/// </summary>
		private bool _isCloseInitiated;
		/// <summary>
		/// Makes Bind run at most once, whether the Control setter or the Load event reaches it
		/// first.
		/// </summary>
		private bool _bound;
		/// <summary>
		/// True only while OnFormClosed calls the view model's Close, so a Closed event raised
		/// during that call does not call Close on the form again.
		/// </summary>
		private bool _isClosing;
		private IContainer components;

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewDialog"/> class.
		/// </summary>
		public ViewDialog()
		{
			InitializeComponent();

			Icon = UiGlobals.DefaultDialogIcon;

			Disposed += ViewDialog_Disposed;
			Load += ViewDialog_Load;
			SizeChanged += ViewDialog_SizeChanged;
			Shown += ViewDialog_Shown;
		}

		private void ViewDialog_Shown(object sender, EventArgs e)
		{
			if (DialogViewModel != null)
			{
				// Forwards the form's Shown event to the view model, when the control supplied
				// one.
				DialogViewModel.RaiseShown();
			}
		}

		private void ViewDialog_SizeChanged(object sender, EventArgs e)
		{
		}

		private void ViewDialog_Load(object sender, EventArgs e)
		{
			Bind();
		}

		/// <summary>
		/// Gets or sets the screen the dialog will load on.
		/// </summary>
		/// <value>The target screen.</value>
		public Screen TargetScreen { get; set; }

		/// <summary>
		/// Gets or sets the control within the containing dialog.
		/// </summary>
		/// <value>The control.</value>
		public Control Control
		{
			get { return _control; }
			// Can be set only once, and value must not be null, because its size and constraints
			// are read straight away.
			set
			{
				using (this.NoLayout(true))
				{
					if (_control != null)
					{
						throw new InvalidOperationException("The control cannot be set more than one time.");
					}

					_control = value;

					_displayView = _control as IView;
					_dialogView = _control as IDialogView;

					if (_dialogView != null)
					{
						// DialogViewModel is taken from the control only here, so it stays null
						// for controls that are not IDialogView.
						DialogViewModel = _dialogView.DialogViewModel;
					}

					_defaultDialogResultProvider = _control as IDefaultDialogResultProvider;

					// Captured before InitializeView, which receives it as the size asked for.
					var requestedSize = _control.Size;
					var autoInit = _control as IInitializeView;
					if (autoInit != null)
					{
						// Tells the control the largest client area the form can have on its
						// screen. Example: a 1920x1040 working area with 16x39 of border and
						// caption gives a limit of 1904x1001.
						var workingAreaSize = Screen.FromControl(this).WorkingArea.Size;
						var dialogSizeDelta = Size - ClientSize;
						var maxDialogSize = workingAreaSize - dialogSizeDelta;

						autoInit.InitializeView(requestedSize, maxDialogSize);
					}

					// Read after InitializeView, so any size that call chose becomes the form's
					// client size.
					ClientSize = _control.Size;
					// There are three sizing modes. An AutoSize control makes the form grow and
					// shrink with it. Equal non-empty minimum and maximum sizes give a fixed
					// border. Anything else gives a sizable form bounded by whichever limits are
					// set.
					if (_control.AutoSize)
					{
						_control.Dock = DockStyle.Fill;

						AutoSizeMode = AutoSizeMode.GrowAndShrink;
						AutoSize = true;
						SizeGripStyle = SizeGripStyle.Hide;
						FormBorderStyle = FormBorderStyle.FixedSingle;
						MaximizeBox = false;
					}
					else
					{
						if (!_control.MinimumSize.IsEmpty && !_control.MaximumSize.IsEmpty && _control.MinimumSize == _control.MaximumSize)
						{
							_control.Dock = DockStyle.Fill;

							SizeGripStyle = SizeGripStyle.Hide;
							FormBorderStyle = FormBorderStyle.FixedSingle;
							MaximizeBox = false;
						}
						else
						{
							_control.Dock = DockStyle.Fill;

							if (!_control.MinimumSize.IsEmpty)
							{
								MinimumClientSize = _control.MinimumSize;
							}

							if (!_control.MaximumSize.IsEmpty)
							{
								MaximumClientSize = _control.MaximumSize;
							}

							SizeGripStyle = SizeGripStyle.Show;
							FormBorderStyle = FormBorderStyle.Sizable;
							MaximizeBox = true;
						}
					}

					// The control is parented only after docking and form sizing are set.
					_control.Parent = this;

					if (_dialogView != null)
					{
						// The form takes the control's buttons, which the explicit IDialogView
						// members below hand back out.
						AcceptButton = _dialogView.AcceptButton;
						CancelButton = _dialogView.CancelButton;
					}

					Bind();
				}
			}
		}
		private void Bind()
		{
			// Stops Bind on a disposed form and, through _bound, on a second call.
			if (IsDisposed)
				return;

			if (_bound)
				return;

			_bound = true;
			// No bindings are made unless the control is an IView and a view model exists; the
			// Disposed handler checks the same pair before disposing ControlBindings.
			if (_displayView != null && DialogViewModel != null)
			{
				var iconBitmap = DialogViewModel.IconBitmap;
				if (iconBitmap != null)
				{
					// The BitmapIcon is handed to ControlBindings.Register instead of being kept
					// in a field.
					var disposableIcon = new BitmapIcon(iconBitmap);
					ControlBindings.Register(disposableIcon);
					Icon = disposableIcon.Icon;
				}

				Text = DialogViewModel.Caption;

				// Each change of the view model's CanClose, and below of Caption, is posted
				// through Helpers.Post with the current SynchronizationContext before it reaches
				// the form.
				ControlBindings.AddActionPropertyBinding(
					 this,
					 DialogViewModel,
					 x => x.CanClose,
					 delegate (ViewDialog dialog, bool b)
					 {
						 Helpers.Post(SynchronizationContext.Current, delegate { dialog.CloseBox = b; });
					 }
				);

				ControlBindings.AddActionPropertyBinding(
					 this,
					 DialogViewModel,
					 x => x.Caption,
					 delegate (ViewDialog dialog, string s)
					 {
						 Helpers.Post(SynchronizationContext.Current, delegate { dialog.Text = s; });
					 }
				);

				// Removed again in ViewDialog_Disposed.
				DialogViewModel.Closed += ViewModelClosed;
			}
		}

		#region IView

		/// <summary>
		/// Gets the <see cref="ViewDialogResult" /> of the dialog.
		/// </summary>
		public ViewDialogResult Result { get; private set; }

		string IDefaultDialogResultProvider.Id
		{
			// Id, IsBypass and IsBypassed fall back to null or false when the control does not
			// implement IDefaultDialogResultProvider.
			get { return _defaultDialogResultProvider != null ? _defaultDialogResultProvider.Id : null; }
		}

		bool IDefaultDialogResultProvider.IsBypass
		{
			get { return _defaultDialogResultProvider != null && _defaultDialogResultProvider.IsBypass; }
		}

		bool IDefaultDialogResultProvider.IsBypassed
		{
			get { return _defaultDialogResultProvider != null && _defaultDialogResultProvider.IsBypassed; }
		}

		DialogResult IDefaultDialogResultProvider.DialogResult
		{
			// DialogResult and Apply have no such fallback; they require the control to implement
			// IDefaultDialogResultProvider.
			get { return _defaultDialogResultProvider.DialogResult; }
		}

		bool IDefaultDialogResultProvider.Apply(DialogResult dialogResult)
		{
			return _defaultDialogResultProvider.Apply(dialogResult);
		}

		#endregion

		#region IViewFor<IDialogViewModel>

		/// <summary>
		/// Gets or sets the view model.
		/// </summary>
		/// <value>The view model.</value>
		public object ViewModel
		{
			get { return _dialogView != null ? _dialogView.DialogViewModel : null; }
			set
			{
				// Intentionally do nothing...
			}
		}

		/// <summary>
		/// Handles the Disposed event of the ModalDialog.
		/// </summary>
		private void ViewDialog_Disposed(object sender, EventArgs e)
		{
			// Only Bind's view branch makes bindings; asking for them otherwise would create an
			// entry just to dispose it.
			if (_displayView != null && DialogViewModel != null)
				ControlBindings.Dispose();

			if (DialogViewModel != null)
			{
				// Unhooks the handler added in Bind, so the view model no longer calls into a
				// disposed form.
				DialogViewModel.Closed -= ViewModelClosed;
			}
		}

		public IDialogViewModel DialogViewModel { get; private set; }

		#endregion

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Keys go first to the control, if it is an IInputEventPerformer and accepts the key,
			// then to the base form, and finally Enter and Escape click the dialog view's accept
			// and cancel buttons. Returning true marks the key as handled.
			var iep = _control as IInputEventPerformer;
			if (iep != null)
			{
				var keyEventArgs = new KeyEventArgs(keyData);
				if (iep.CanPerformOnKeyDown(keyEventArgs))
				{
					iep.PerformOnKeyDown(keyEventArgs);
					return true;
				}
			}

			if (base.ProcessCmdKey(ref msg, keyData))
			{
				return true;
			}

			if (_dialogView == null)
			{
				// Without a dialog view there are no buttons to click.
				return false;
			}

			if (keyData == Keys.Enter)
			{
				var button = _dialogView.AcceptButton;
				if (button != null)
				{
					button.PerformClick();
					return true;
				}
			}

			if (keyData == Keys.Escape)
			{
				var button = _dialogView.CancelButton;
				if (button != null)
				{
					button.PerformClick();
					return true;
				}
			}

			return false;
		}

		private void ViewModelClosed(object sender, EventArgs e)
		{
			// Ignores the Closed event raised by the Close(false) call in OnFormClosed.
			if (_isClosing)
			{
				return;
			}

			// Set before Close, so OnClosing does not ask the view model again and OnFormClosed
			// does not close it twice.
			_isCloseInitiated = true;
			Close();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// A dialog without a control is left where the base form placed it.
			if (_control == null)
			{
				return;
			}

			// If the dialog is supposed to be centered, center it.
			if (StartPosition == FormStartPosition.CenterScreen)
			{
				// Centring applies only when StartPosition was changed to CenterScreen, since
				// InitializeComponent sets CenterParent; a null TargetScreen means the screen the
				// form is on.
				var screen = TargetScreen ?? Screen.FromControl(this);

				Location = GetCenteredLocation(this, screen);
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// A close started by the user or the system asks the view model first, and setting
			// Cancel keeps the form open; a close started by the view model skips this.
			if (DialogViewModel != null && !_isCloseInitiated)
			{
				var closingEventArgs = new ClosingEventArgs(false);
				DialogViewModel.RequestClose(closingEventArgs);
				if (closingEventArgs.Cancel)
				{
					e.Cancel = true;
				}
			}

			base.OnClosing(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			if (DialogViewModel != null)
			{
				_isClosing = true;
				try
				{
					if (!_isCloseInitiated)
					{
						DialogViewModel.Close(false);
					}
				}
				finally
				{
					_isClosing = false;
				}

				// Result is read after the view model has been closed.
				Result = DialogViewModel.Result;
			}

			base.OnFormClosed(e);
		}

		/// <summary>
		/// Get the screen a control is most within.
		/// </summary>
		/// <param name="bounds">The bounds.</param>
		/// <returns>The screen the bounds are most within.</returns>
		public static Screen GetScreen(Rectangle bounds)
		{
			// The primary screen wins whenever the bounds touch it, even if another screen holds
			// more of them; when no screen intersects, the primary screen is returned.
			if (Screen.PrimaryScreen.WorkingArea.IntersectsWith(bounds))
			{
				return Screen.PrimaryScreen;
			}

			foreach (var s in Screen.AllScreens)
			{
				if (s.WorkingArea.IntersectsWith(bounds))
				{
					return s;
				}
			}

			return Screen.PrimaryScreen;
		}

		/// <summary>
		/// Gets the centered location of the form on a screen.
		/// </summary>
		/// <param name="form">The form.</param>
		/// <param name="screen">The screen.</param>
		/// <returns></returns>
		public static Point GetCenteredLocation(Form form, Screen screen)
		{
			// Takes the integer midpoint of the working area, then subtracts half the form size.
			// Example: a working area of 0..1920 by 0..1040 and a 600x400 form give a centre of
			// (960, 520) and a location of (660, 320).
			var center = new Point((screen.WorkingArea.Left + screen.WorkingArea.Right) / 2, (screen.WorkingArea.Top + screen.WorkingArea.Bottom) / 2);
			return new Point(center.X - form.Width / 2, center.Y - form.Height / 2);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			SuspendLayout();

			// Default values
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(613, 445);
			DoubleBuffered = true;
			FormBorderEffect = DevExpress.XtraEditors.FormBorderEffect.Shadow;
			LookAndFeel.SkinName = "GARVANEX Default";
			Name = "ViewDialog";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "ControlDialog";

			ResumeLayout(false);
		}

		/// <summary>
		/// Returns the form's own buttons, which the Control setter copied from the control's
		/// dialog view.
		/// </summary>
		IButtonControl IDialogView.AcceptButton
		{
			get { return AcceptButton; }
		}

		IButtonControl IDialogView.CancelButton
		{
			get { return CancelButton; }
		}

		#endregion
	}
}
