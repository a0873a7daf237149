namespace Common.Business.Interfaces.Logging;

/// <summary>
/// Basic interface for controlling logging in the printer (main/initial configuration)
/// </summary>
public interface ILogController
{
	/// <summary>
	/// Single logging model shared by the printer's main configuration.
	/// </summary>
	ILogModel LogModel { get; }
}
