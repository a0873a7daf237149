namespace Cyclone.Business.Interfaces.Configurations
{
	/// <summary>
	/// Error handling settings.
	/// </summary>
	public interface IErrorConfiguration
	{
	}
}
