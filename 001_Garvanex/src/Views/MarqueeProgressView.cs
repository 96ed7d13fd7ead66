using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraEditors;

namespace Garvanex.Views
{
    /// <summary>
    /// Progress dialog view: the marquee text over a running bar, and a Cancel button shown only
    /// while the operation is cancellable. The dialog takes its title from the view model's
    /// Caption and closes when the view model closes.
    /// </summary>
    public class MarqueeProgressView : GarvanexXtraView, IDialogView
    {
        private LabelControl _text;
        private MarqueeProgressBarControl _progressBar;
        private FlowLayoutPanel _buttonPanel;
        private SimpleButton _cancelButton;

        public MarqueeProgressView()
        {
            InitializeComponent();

            ViewModelType = typeof(MarqueeProgressViewModel);
        }

        public MarqueeProgressViewModel MarqueeProgressViewModel
        {
            get { return ViewModel as MarqueeProgressViewModel; }
        }

        #region IDialogView Members

        IDialogViewModel IDialogView.DialogViewModel
        {
            get { return MarqueeProgressViewModel; }
        }

        /// <summary>
        /// There is nothing to accept; Enter does nothing.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return null; }
        }

        /// <summary>
        /// Escape acts as the Cancel button.
        /// </summary>
        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        #endregion

        protected override void BindViewModel()
        {
            var viewModel = MarqueeProgressViewModel;
            // Action bindings follow the view model's PropertyChanged directly, so the text and the
            // button follow changes made while the dialog is open.
            ControlBindings.AddActionPropertyBinding(_text, viewModel, x => x.MarqueeText, (label, text) => label.Text = text);
            ControlBindings.AddActionPropertyBinding(_cancelButton, viewModel, x => x.IsCancellable, (button, cancellable) => button.Visible = cancellable);
            ControlBindings.AddCommandBinding(_cancelButton, viewModel.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        private void InitializeComponent()
        {
            _text = new LabelControl();
            _progressBar = new MarqueeProgressBarControl();
            _buttonPanel = new FlowLayoutPanel();
            _cancelButton = new SimpleButton();
            _buttonPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _text
            // 
            _text.Dock = DockStyle.Top;
            _text.Name = "_text";
            _text.Padding = new Padding(0, 0, 0, 6);
            _text.TabIndex = 0;
            // 
            // _progressBar
            // 
            _progressBar.Dock = DockStyle.Top;
            _progressBar.Name = "_progressBar";
            _progressBar.Size = new Size(356, 18);
            _progressBar.TabIndex = 1;
            // 
            // _cancelButton
            // 
            _cancelButton.Name = "_cancelButton";
            _cancelButton.Size = new Size(90, 24);
            _cancelButton.TabIndex = 0;
            _cancelButton.Text = Garvanex.Properties.Resources.GarvanexMessageBoxViewModel_DialogResultDisplayName_Cancel;
            // 
            // _buttonPanel
            // 
            _buttonPanel.Controls.Add(_cancelButton);
            _buttonPanel.Dock = DockStyle.Bottom;
            _buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            _buttonPanel.Name = "_buttonPanel";
            _buttonPanel.Size = new Size(356, 30);
            _buttonPanel.TabIndex = 2;
            // 
            // MarqueeProgressView
            // 
            Controls.Add(_buttonPanel);
            Controls.Add(_progressBar);
            Controls.Add(_text);
            MaximumSize = new Size(380, 110);
            MinimumSize = new Size(380, 110);
            Name = "MarqueeProgressView";
            Padding = new Padding(12);
            Size = new Size(380, 110);
            _buttonPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
