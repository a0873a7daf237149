/*
 * Lists alert levels in rising order of declared value: Info, Warning, Error.
 */
namespace Cyclone.Business
{
	public enum AlertLevel
	{
		Info,
		Warning,
		Error
	}
}
