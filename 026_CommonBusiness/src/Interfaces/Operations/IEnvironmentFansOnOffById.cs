/*
 * Sets a single fan, chosen by its id, to a control state at a given duty cycle.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface IEnvironmentFansOnOffById
{
    #region //VariableAttributes

    public EnvironmentControlState State { get; set; }
    public int FanId { get; set; }
    public int DutyCycle { get; set; }

    #endregion //VariableAttributes
}
