/*
 * Sets the environment fans of a whole zone to a control state at a given duty cycle.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Operations;

public interface IEnvironmentFansOnOff
{
    #region //VariableAttributes

    public EnvironmentControlState State { get; set; }
    public int Zone { get; set; }
    public int DutyCycle { get; set; }

    #endregion //VariableAttributes
}
