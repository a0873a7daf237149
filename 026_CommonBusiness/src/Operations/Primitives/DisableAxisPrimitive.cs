/*
 * Switches off one motion axis of the printer as a sequence step, with one small subclass per
 * axis. Each subclass constructor fixes its OperationPrimitive value and passes it to the shared
 * base constructor, which accepts only the six axis-disable values. DoWork then maps that value to
 * an Axis member and calls Printer.DisableAxis on a worker task. Errors and cancellation end as a
 * false result rather than an exception.
 */
using System;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.Managers;
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Services.Interfaces.Errors;
using Jaldetia.Common.Utilities.Logging;

namespace Common.Business.Operations.Primitives
{
    /// <summary>
    /// Abstract, so it is only built through a subclass that supplies a matching primitive value.
    /// </summary>
    public abstract class DisableAxisPrimitive : Primitive
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="operationPrimitive">The type of primitive</param>
        /// <param name="configuration">The parameters specific to this primitive</param>
        /// <param name="printer"></param>
        /// <param name="errorHandler"></param>
        /// <param name="parameterManager"></param>
        protected DisableAxisPrimitive(OperationPrimitive operationPrimitive, IDisableAxisPrimitiveConfiguration configuration, IPrinter printer, IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(operationPrimitive, configuration, printer, errorHandler, parameterManager)
        {
            // The accepted values are the same six that the switch in DoWork handles, so a
            // constructed instance always reaches a DisableAxis call; adding an axis means
            // changing both lists. The check reads the Primitive property after the base
            // constructor has run.
            if ((Primitive != OperationPrimitive.DisablePlatterAxis) &&
                (Primitive != OperationPrimitive.DisableUvAxis) &&
                (Primitive != OperationPrimitive.DisablePrintheadAxis) &&
                (Primitive != OperationPrimitive.DisableServiceStationAxis) &&
                (Primitive != OperationPrimitive.DisableRoller) &&
                (Primitive != OperationPrimitive.DisablePlatterTheta))
                throw new ArgumentOutOfRangeException(operationPrimitive.ToString());
            // Both a null and an invalid configuration give ArgumentOutOfRangeException, not
            // ArgumentNullException.
            if (configuration == null || !configuration.IsValid)
            {
                // handle all known exceptions with our standard error handling
                throw new ArgumentOutOfRangeException("configuration");
            }
        }

        #endregion Constructors

        #region Operation Overrides

        /// <summary>
        /// No configuration values are read here; the axis is chosen only by the primitive value.
        /// </summary>
        protected override async System.Threading.Tasks.Task<bool> DoWork(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                // Runs the hardware call on a thread pool task; if the token is already cancelled
                // the task never starts and the await throws into the catch.
                await System.Threading.Tasks.Task.Run(() =>
                {
                    // Mapping: platter to Z, UV to U, printhead to Y, service station to SS,
                    // roller to Roller, platter theta to Theta.
                    switch (Primitive)
                    {
                        case OperationPrimitive.DisablePlatterAxis:
                            Printer.DisableAxis(Axis.Z);
                            break;
                        case OperationPrimitive.DisableUvAxis:
                            Printer.DisableAxis(Axis.U);
                            break;
                        case OperationPrimitive.DisablePrintheadAxis:
                            Printer.DisableAxis(Axis.Y);
                            break;
                        case OperationPrimitive.DisableServiceStationAxis:
                            Printer.DisableAxis(Axis.SS);
                            break;
                        case OperationPrimitive.DisableRoller:
                            Printer.DisableAxis(Axis.Roller);
                            break;
                        case OperationPrimitive.DisablePlatterTheta:
                            Printer.DisableAxis(Axis.Theta);
                            break;
                    }
                }, cancellationToken);
            }
            catch (Exception ex)
            {
                // Exceptions from DisableAxis or from cancellation are logged and turned into a
                // false result.
                Logger.Log(LogLevel.Critical, $"Exception thrown starting {DisplayName}");
                Logger.Log(ex);
                return false;
            }
            return true;
        }

        #endregion //Operation Overrides
    }

    /// <summary>
    /// Platter step; the base maps DisablePlatterAxis to Axis.Z, and only an
    /// IDisablePlatterAxisConfiguration is accepted.
    /// </summary>
    public class DisablePlatterAxis : DisableAxisPrimitive
    {
        public DisablePlatterAxis(IDisablePlatterAxisConfiguration configuration, Common.Hardware.Interfaces.Printer.IPrinter printer, Common.Services.Interfaces.Errors.IErrorHandler errorHandler, Common.Business.Interfaces.Managers.IParameterManager parameterManager)
            : base(OperationPrimitive.DisablePlatterAxis, configuration, printer, errorHandler, parameterManager) { }
    }

    /// <summary>
    /// Platter theta step; the base maps DisablePlatterTheta to Axis.Theta.
    /// </summary>
    public class DisablePlatterTheta : DisableAxisPrimitive
    {
        public DisablePlatterTheta(IDisablePlatterThetaConfiguration configuration, IPrinter printer, Common.Services.Interfaces.Errors.IErrorHandler errorHandler, IParameterManager parameterManager)
            : base(OperationPrimitive.DisablePlatterTheta, configuration, printer, errorHandler, parameterManager) { }
    }

    /// <summary>
    /// Printhead step; the base maps DisablePrintheadAxis to Axis.Y.
    /// </summary>
    public class DisablePrintheadAxis : DisableAxisPrimitive
    {
        public DisablePrintheadAxis(IDisablePrintheadAxisConfiguration configuration, Common.Hardware.Interfaces.Printer.IPrinter printer, Common.Services.Interfaces.Errors.IErrorHandler errorHandler, Common.Business.Interfaces.Managers.IParameterManager parameterManager)
            : base(OperationPrimitive.DisablePrintheadAxis, configuration, printer, errorHandler, parameterManager) { }
    }

    /// <summary>
    /// Roller step; the base maps DisableRoller to Axis.Roller.
    /// </summary>
    public class DisableRoller : DisableAxisPrimitive
    {
        public DisableRoller(IDisableRollerConfiguration configuration, Common.Hardware.Interfaces.Printer.IPrinter printer, Common.Services.Interfaces.Errors.IErrorHandler errorHandler, Common.Business.Interfaces.Managers.IParameterManager parameterManager)
            : base(OperationPrimitive.DisableRoller, configuration, printer, errorHandler, parameterManager) { }
    }

    /// <summary>
    /// Service station step; the base maps DisableServiceStationAxis to Axis.SS.
    /// </summary>
    public class DisableServiceStationAxis : DisableAxisPrimitive
    {
        public DisableServiceStationAxis(IDisableServiceStationAxisConfiguration configuration, Common.Hardware.Interfaces.Printer.IPrinter printer, Common.Services.Interfaces.Errors.IErrorHandler errorHandler, Common.Business.Interfaces.Managers.IParameterManager parameterManager)
            : base(OperationPrimitive.DisableServiceStationAxis, configuration, printer, errorHandler, parameterManager) { }
    }

    /// <summary>
    /// UV step; the base maps DisableUvAxis to Axis.U.
    /// </summary>
    public class DisableUvAxis : DisableAxisPrimitive
    {
        public DisableUvAxis(IDisableUvAxisConfiguration configuration, Common.Hardware.Interfaces.Printer.IPrinter printer, Common.Services.Interfaces.Errors.IErrorHandler errorHandler, Common.Business.Interfaces.Managers.IParameterManager parameterManager)
            : base(OperationPrimitive.DisableUvAxis, configuration, printer, errorHandler, parameterManager) { }
    }
}
