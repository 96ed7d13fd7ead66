namespace Garvanex.Views.Wizards
{
    partial class WizardDialogView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._transitionManager = new DevExpress.Utils.Animation.TransitionManager();
            this.SuspendLayout();
            // 
            // _transitionManager
            // 
            this._transitionManager.ShowWaitingIndicator = false;
            // 
            // _transition
            // 
            DevExpress.Utils.Animation.Transition _transition = new DevExpress.Utils.Animation.Transition();
            _transition.Control = this;
            DevExpress.Utils.Animation.PushTransition _transitionType = new DevExpress.Utils.Animation.PushTransition();
            _transition.TransitionType = _transitionType;
            this._transitionManager.Transitions.Add(_transition);
            // 
            // WizardDialogView
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Name = "SetupWizardDialogView";
            this.Size = new System.Drawing.Size(800, 640);
            this.ResumeLayout(false);

        }

        #endregion


        private DevExpress.Utils.Animation.TransitionManager _transitionManager;
    }
}
