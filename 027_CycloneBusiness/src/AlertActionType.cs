/*
 * Lists the four kinds an alert action can have: primary, warning, danger and info.
 */
namespace Cyclone.Business
{
	public enum AlertActionType
	{
		Primary,
		Warning,
		Danger,
		Info
	}
}
