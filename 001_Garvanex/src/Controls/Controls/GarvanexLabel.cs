/*
 * Extends the label control with an optional right-click menu that can copy its text, an option to
 * open clicked hyperlinks through the shell, and memoized preferred sizes. Each right-click builds
 * a new DXPopupMenu, binds its item to a command through ControlBindings, and disposes those
 * bindings when the menu closes. AutoSizeMode is written by reflection into the base class's
 * private field, and RealAutoSizeMode maps Default to Horizontal. Cached preferred sizes are
 * dropped every time LayoutChanged runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Design;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Tools;
using Garvanex.Properties;
using Garvanex.Controls.Helpers;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexLabel : LabelControl, IGarvanexBaseControl
    {
        #region Fields

        private HyperlinkClickEventHandler _autoOpenHyperlinkClickEventHandler;
        /// <summary>
        /// Reflected handle to the base class's private autoSizeMode field, looked up once for the
        /// type; the AutoSizeMode setter writes through it.
        /// </summary>
        private static readonly FieldInfo AutoSizeModeFieldInfo = typeof(GarvanexLabel).BaseType.GetField("autoSizeMode", BindingFlags.Instance | BindingFlags.NonPublic);
        /// <summary>
        /// Keyed by the proposed size after the zero-width adjustment in GetPreferredSize; cleared
        /// in LayoutChanged.
        /// </summary>
        private readonly Dictionary<Size, Size> _preferredSizes = new Dictionary<Size, Size>();
        #endregion

        #region Constructors

        public GarvanexLabel()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = StyleControllers.Style.Default,
            };
            MouseDown += _MouseDown;
        }

        private void _MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right-button press with ShowPopupMenu on opens a menu; other buttons, and the
            // default setting, do nothing.
            if (e.Button != MouseButtons.Right || !ShowPopupMenu) return;

            // A new menu is built for every press, so IsCopyTextAllowed is read at click time;
            // with it off, the menu has no items.
            var menu = GetPopupMenu((Control)sender);
            if (menu == null) return;

            var owner = (Control)sender;
            // The menu is skinned from the default look and feel, not from this label's own, and
            // is shown at the click point relative to the label.
            var manager = UserLookAndFeel.Default;
            ((IDXDropDownControl)menu).Show(new SkinMenuManager(manager), owner, e.Location);
        }

        private DXPopupMenu GetPopupMenu(Control owner)
        {
            var menu = new DXPopupMenu { MenuViewType = MenuViewType.Menu };
            // The bindings last exactly as long as the menu: they are registered with it and
            // disposed in CloseUp, so no bindings outlive a closed menu.
            var bindings = new ControlBindings(owner);
            bindings.Register(menu);
            menu.CloseUp += (o, e) => { bindings.Dispose(); };


            if (IsCopyTextAllowed)
            {
                // The command copies the owner's text at the moment the item is clicked, not the
                // text at the time the menu was built.
                var command = new UiCommand(new HardCommand(() =>
                {
                    Clipboard.SetText(owner.Text);
                }))
                {
                    Text = Resources.Menu_Copy
                };
                var item = new DXMenuItem();
                // The item's caption follows the command's Text one way, and the command binding
                // makes a click on the item run the command.
                bindings.AddOneWayNotifyPropertyChangedBinding(item, x => x.Caption, command, x => x.Text);
                bindings.AddCommandBinding(item, command);
                menu.Items.Add(item);
            }

            return menu;
        }
        #endregion

        #region Properties

        [DefaultValue(value: false)]
        public bool IsCopyTextAllowed { get; set; }

        [DefaultValue(value: false)]
        public bool ShowPopupMenu { get; set; }

        [DefaultValue(LabelAutoSizeMode.Default), Category("Layout"), Localizable(true)]
        [SmartTagProperty("Auto Size Mode", "", SmartTagActionType.RefreshBoundsAfterExecute)]
        public new LabelAutoSizeMode AutoSizeMode
        {
            get { return base.AutoSizeMode; }
            set
            {
                // Stores the mode directly in the base field, then does the follow-up steps here:
                // AutoSize is on for any mode except None, and the layout and sizeable
                // notifications are raised.
                AutoSizeModeFieldInfo.SetValue(this, value);
                AutoSize = base.AutoSizeMode != LabelAutoSizeMode.None;
                LayoutChanged();
                RaiseSizeableChanged();
            }
        }

        [DefaultValue(value: false), Category("Behavior")]
        [Description("When the property is set, application will try to launch the hyperlink clicked.")]
        public bool OpenHyperlinks
        {
            // The stored handler doubles as the flag: non-null means the handler is subscribed.
            get { return _autoOpenHyperlinkClickEventHandler != null; }
            set
            {
                if (value)
                {
                    // Setting true twice keeps a single subscription, and setting false when
                    // nothing is attached does nothing.
                    if (_autoOpenHyperlinkClickEventHandler != null)
                    {
                        return;
                    }
                    _autoOpenHyperlinkClickEventHandler = GarvanexLabel_HyperlinkClick;
                    HyperlinkClick += _autoOpenHyperlinkClickEventHandler;
                }
                else if (_autoOpenHyperlinkClickEventHandler != null)
                {
                    HyperlinkClick -= _autoOpenHyperlinkClickEventHandler;
                    _autoOpenHyperlinkClickEventHandler = null;
                }
            }
        }
        [Browsable(false)]
        public override LabelAutoSizeMode RealAutoSizeMode
        {
            get
            {
                // Default is reported as Horizontal; every other value passes through unchanged.
                return AutoSizeMode != LabelAutoSizeMode.Default ? AutoSizeMode : LabelAutoSizeMode.Horizontal;
            }
        }
        [UsedImplicitly]
        [Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
        #endregion

        #region Methods

        /// <summary>
        /// Returns the size of a rectangular area into which the control can fit.
        /// </summary>
        /// <returns>
        /// An ordered pair of type <see cref="System.Drawing.Size"/> representing the width and height of a rectangle.
        /// </returns>
        /// <param name="proposedSize">The custom-sized area for a control. </param>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // For a vertically auto-sizing label docked Fill, Top or Bottom, a proposed width of 0
            // is raised to 1 before the base call and before caching, so a 0x0 request is computed
            // and stored as 1x0.
            if (RealAutoSizeMode == LabelAutoSizeMode.Vertical
                && (Dock == DockStyle.Fill || Dock == DockStyle.Top || Dock == DockStyle.Bottom))
            {
                if (proposedSize.Width == 0)
                {
                    proposedSize.Width = 1;
                }
            }
            Size preferredSize;
            // Results are cached per proposed size until LayoutChanged clears them.
            if (!_preferredSizes.TryGetValue(proposedSize, out preferredSize))
            {
                preferredSize = base.GetPreferredSize(proposedSize);
                _preferredSizes[proposedSize] = preferredSize;
            }
            return preferredSize;
        }
        protected override void LayoutChanged()
        {
            base.LayoutChanged();
            // Cleared after base.LayoutChanged, so the next GetPreferredSize recomputes against
            // the new layout.
            _preferredSizes.Clear();
        }
        #endregion
        #region Methods

        private void GarvanexLabel_HyperlinkClick(object sender, HyperlinkClickEventArgs e)
        {
            try
            {
                // Process.Start passes the link to the operating system; any exception it throws
                // is caught and dropped, so a link that cannot be opened has no visible effect.
                Process.Start(e.Link);
            }
            catch (Exception)
            {
                // Skip errors
            }
        }
        #endregion
    }
}
