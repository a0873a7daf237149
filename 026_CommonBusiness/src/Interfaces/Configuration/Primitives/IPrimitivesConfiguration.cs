/*
 * Versioned bundle that exposes one settings object for each listed primitive, plus a comment
 * string. Typed properties give direct access to one primitive's settings. GetConfiguration
 * instead takes an OperationPrimitive value and returns the matching settings. Every member is
 * read-only, so callers can read these settings but cannot replace them through this interface.
 */
using Common.Business.Interfaces.Configuration.Operation;
using Common.Hardware.Interfaces.Configuration;
using Common.Services;
using Common.Services.Interfaces.DataBase;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Interfacte for IPrimitivesConfiguration.
    /// </summary>
    public interface IPrimitivesConfiguration : IVersionedConfiguration
    {
        string Comment { get; }

        IInitPlatterAxisConfiguration InitPlatterAxis { get; }

        IInitPrintheadAxisConfiguration InitPrintheadAxis { get; }

        IInitUvAxisConfiguration InitUvAxis { get; }

        IInitServiceStationAxisConfiguration InitServiceStationAxis { get; }

        IMovePlatterAxisConfiguration MovePlatterAxis { get; }

        IMoveUvAxisConfiguration MoveUvAxis { get; }

        IMoveServiceStationAxisConfiguration MoveServiceStationAxis { get; }

        IMovePrintheadAxisConfiguration MovePrintheadAxis { get; }

        IPurgeConfiguration Purge { get; }

        IFireAllConfiguration FireAll { get; }

        IRollerConfiguration RunRoller { get; }

        IAlongWasteCureConfiguration AlongWasteCure { get; }

        IFreezeWasteConfiguration FreezeWaste { get; }

        IRetractMaterialConfiguration RetractMaterial { get; }

        ISetBlockAutofillConfiguration SetBlockAutofill { get; }

        IPressVacConfiguration PressVac { get; }

        /// <summary>
        /// The result is typed only as IOperationConfiguration, so callers must cast it to reach
        /// members of a specific settings interface.
        /// </summary>
        IOperationConfiguration GetConfiguration(Common.Business.Operations.OperationPrimitive primitive);
    }
}
