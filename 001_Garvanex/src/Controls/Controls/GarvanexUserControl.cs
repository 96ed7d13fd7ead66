/*
 * UserControl base that scales by font and gives derived controls a ControlBindings object fetched
 * from the default binding manager on first use.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Controls.Controls
{
    public class GarvanexUserControl : UserControl
    {
        private readonly Lazy<ControlBindings> _bindingManager;
        private IContainer components;

        public GarvanexUserControl()
        {
            InitializeComponent();
            // Lazy defers the lookup until ControlBindings is first read, so the manager is never
            // asked during construction.
            _bindingManager = new Lazy<ControlBindings>(() => ControlBindingManager.Default[this]);
        }

        protected ControlBindings ControlBindings
        {
            get { return _bindingManager.Value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }
    }
}
