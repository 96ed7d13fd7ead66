using System;
using DevExpress.XtraEditors.Repository;

namespace Garvanex.Controls.CustomRepositoryItem
{
    /// <summary>
    /// Repository item whose editor control is an instance of ControlType.
    /// </summary>
    public class CustomRepositoryItem : RepositoryItem
    {
        public Type ControlType { get; set; }
    }
}
