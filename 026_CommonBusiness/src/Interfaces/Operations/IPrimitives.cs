/*
 * A versioned configuration that groups settings for purge, fire-all, fill, the roller, two LED
 * uses, heater setpoints and material retraction.
 */
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Operations;

public interface IPrimitives : IVersionedConfiguration
{
    IPurge Purge { get; }

    IFireAll FireAll { get; }

    IFill Fill { get; }

    IRoller RunRoller { get; }

    ILed AlongWasteCure { get; }

    ILed FreezeWaste { get; }

    IHeaterSetpoints HeaterSetpoints { get; }
    IRetractMaterial RetractMaterial { get; }
}
