namespace Garvanex.Infrastructure.Bindings
{
	/// <summary>
	/// Manages view dialog result
	/// </summary>
	public class ViewDialogResult
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ViewDialogResult"/> class.
		/// </summary>
		/// <param name="result">if set to <c>true</c> [result].</param>
		public ViewDialogResult(bool result = false)
		{
			IsSuccess = result;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this instance is success.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if this instance is success; otherwise, <c>false</c>.
		/// </value>
		public bool IsSuccess { get; set; }

		/// <summary>
		/// Resets this instance.
		/// </summary>
		public void Reset()
		{
			// Success is cleared before the hook runs, so derived types see IsSuccess false in
			// OnReset.
			IsSuccess = false;
			OnReset();
		}

		/// <summary>
		/// Called when on reset.
		/// </summary>
		protected virtual void OnReset()
		{
		}

		/// <summary>
		/// Performs an implicit conversion from <see cref="ViewDialogResult"/> to <see cref="System.Boolean"/>.
		/// </summary>
		/// <param name="viewDialogResult">The view dialog result.</param>
		/// <returns>
		/// The result of the conversion.
		/// </returns>
		public static implicit operator bool(ViewDialogResult viewDialogResult)
		{
			// A null result converts to false, so if (result) needs no separate null check.
			return viewDialogResult != null && viewDialogResult.IsSuccess;
		}
	}
}
