namespace Garvanex.Controls.CustomRepositoryItem {
    public interface ICustomRepositoryItem {
        /// <summary>
        /// Settable so a host can switch the editor between instant updates and deferred ones at
        /// run time.
        /// </summary>
        bool IsInstantUpdate { get; set; }

        /// <summary>
        /// Установка доступности редактирования ReadOnly
        /// </summary>
        void SetEditable(bool value);
    }
}
