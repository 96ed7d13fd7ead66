/*
 * Pairs a check box with a description panel below it and, when IsPanelAutoDisabled is true, keeps
 * the panel's Enabled state equal to whether the box is checked. The flag setter, the Load handler
 * and the check-state handler all end in UpdateUi, which is the only place the panel's Enabled is
 * written. The check-state handler is attached only in Load, so toggling the box before the
 * control has loaded does not touch the panel until Load calls UpdateUi once.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.BaseUserControls
{
    public partial class CheckedControl1 : XtraUserControl
    {
        /// <summary>
        /// False by default, so the panel's Enabled is left alone until a caller opts in.
        /// </summary>
        private bool _isPanelAutoDisabled;

        public CheckedControl1()
        {
            InitializeComponent();
            Load += CheckedControl1_Load;
        }

        [UsedImplicitly]
        [Localizable(true)]
        public string Caption
        {
            get { return _checkEdit.Text; }
            set { _checkEdit.Text = value; }
        }

        public LabelControl DescriptionLabel
        {
            get { return _descriptionLabel; }
        }

        public CheckEdit CheckEdit
        {
            get { return _checkEdit; }
        }

        [UsedImplicitly]
        [Localizable(true)]
        public string Description
        {
            get { return _descriptionLabel.Text; }
            set { _descriptionLabel.Text = value; }
        }

        [UsedImplicitly]
        public bool IsDescriptionVisible
        {
            get { return _descriptionLabel.Visible; }
            set { _descriptionLabel.Visible = value; }
        }

        [UsedImplicitly]
        public bool IsPanelAutoDisabled
        {
            get { return _isPanelAutoDisabled; }
            set
            {
                // Only a real change calls UpdateUi; with the flag switched off, UpdateUi writes
                // nothing, so the panel keeps its last Enabled state.
                if (_isPanelAutoDisabled != value)
                {
                    _isPanelAutoDisabled = value;
                    UpdateUi();
                }
            }
        }


        private void CheckedControl1_Load(object sender, EventArgs e)
        {
            _checkEdit.CheckStateChanged += _checkEdit_CheckStateChanged;
            UpdateUi();
        }

        private void _checkEdit_CheckStateChanged(object sender, EventArgs e)
        {
            UpdateUi();
        }

        private void UpdateUi()
        {
            // Example: with the flag on and the box unchecked, _panel.Enabled becomes false, which
            // also disables the description label docked inside it.
            if (_isPanelAutoDisabled)
                _panel.Enabled = CheckEdit.Checked;
        }
    }
}
