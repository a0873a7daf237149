namespace Cyclone.Business
{
	/// <summary>
	/// Pre-defined Alert types
	/// </summary>
	public enum AlertType
	{
		/// <summary>
		/// Selects which kind of alert is shown, whether plain, about or progress.
		/// </summary>
		PlainAlert,
		AboutAlert,
		ProgressAlert
	}
}
