/*
 * Three states numbered 0 to 2, each with a second alias name.
 */
namespace Common.Hardware
{
	public enum PrimitiveModeManagerStatus
	{
		Prohibited = 0,
		Idle,
		Active,
		NotReady = Prohibited,
		ReadyToEnter = Idle,
		ReadyToLeave = Active,
	}
}
