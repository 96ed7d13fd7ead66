using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Controls {
    /// <summary>
    /// [UsedImplicitly] marks these members as read through reflection or data binding rather than
    /// direct calls, so they can look unused and still be required.
    /// </summary>
    public interface ITreeListItem {
        [UsedImplicitly]
        object Id { get; }
        [UsedImplicitly]
        object ParentId { get; }
        [UsedImplicitly]
        int ImageIndex { get; }
        [UsedImplicitly]
        string Text { get; }
        [UsedImplicitly]
        bool IsEnabled { get; }
        [UsedImplicitly]
        string Preview { get; }
    }
}
