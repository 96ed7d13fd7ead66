/*
 * Holds at most one child control and exposes it through the Control property. The ControlAdded
 * and ControlRemoved handlers keep _control equal to the actual child, so the property and the
 * Controls collection agree. Setting the property to null clears the children. Setting another
 * control adds it, which fires the add handler.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;

namespace Garvanex.Views
{
    public class PlaceHolderView : GarvanexView
    {
        #region Fields

        /// <summary>
        /// Written only by the event handlers, never directly by the Control setter.
        /// </summary>
        private Control _control;
        private IContainer components;

        #endregion

        #region Constructors

        public PlaceHolderView()
        {
            InitializeComponent();

            ControlAdded += ViewPlaceHolder_ControlAdded;
            ControlRemoved += ViewPlaceHolder_ControlRemoved;
        }

        #endregion

        #region EventHandling

        private void ViewPlaceHolder_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Any removal clears the reference, including the Controls.Clear done when Control is
            // set to null.
            _control = null;
        }

        private void ViewPlaceHolder_ControlAdded(object sender, ControlEventArgs e)
        {
            // A second child pushes Count to 2 and throws, so replacing a control means setting
            // Control to null first.
            if (Controls.Count > 1)
            {
                throw new InvalidOperationException("Already contains control");
            }

            _control = e.Control;
        }

        #endregion

        #region Public Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Control Control
        {
            get { return _control; }
            set
            {
                //nichts verändert
                if (_control == value) return;

                if (value == null)
                {
                    Controls.Clear();
                }
                else
                {
                    Controls.Add(value);
                }
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            AutoScaleMode = AutoScaleMode.Font;
        }

        #endregion
    }
}
