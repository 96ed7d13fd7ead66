namespace Garvanex.Infrastructure.Tools {
    public enum FieldMenuPopupType {
        /// <summary>
        /// Default is 0 and is what an unset field holds.
        /// </summary>
        Default,
	    TwoFactorAuth,
    }
}
