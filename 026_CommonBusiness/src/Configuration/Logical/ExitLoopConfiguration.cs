/*
 * Configures an ExitLoop conditional step with yes and no branches, a timeout, an iteration count,
 * an error code and two flags. The parameterless constructor restates the base defaults and sets
 * Iterations to -1 and the timeout to zero. ErrorCode and BypassFatalError keep their default
 * values of 0 and false. The full constructor passes an empty title and prompt to the base.
 */
using System;

namespace Common.Business.Configuration.Logical
{
    using Common.Business.Interfaces.Configuration.Logical;
    using Common.Business.Interfaces.Operations;
    using Common.Business.Operations;
    using Common.Services;

    public sealed class ExitLoopConfiguration : ConditionalConfigurationBase, IExitLoopConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Constructors and Destructors

        public ExitLoopConfiguration() : base(Version, OperationPrimitive.ExitLoop)
        {
            this.Index = 1;
            this.OkOperationIndex = -1;
            this.NotOkOperationIndex = -1;
            this.Title = "Exit Loop";
            this.Prompt = "";
            this.Iterations = -1;
            this.Timeout = TimeSpan.Zero;
            this.IsWastePumpTimeoutPressed = false;
        }

        /// <summary>
        /// yesOperationIndex becomes OkOperationIndex and noOperationIndex becomes
        /// NotOkOperationIndex through the base constructor.
        /// </summary>
        public ExitLoopConfiguration(string alias, int index, int yesOperationIndex, int noOperationIndex, TimeSpan timeout, int iterations, bool isWastePumpTimeoutPressed, uint errorCode, bool bypassFatalError)
            : base(Version, OperationPrimitive.ExitLoop, alias, index, yesOperationIndex, noOperationIndex, "", "")
        {
            this.Timeout = timeout;
            this.Iterations = iterations;
            this.IsWastePumpTimeoutPressed = isWastePumpTimeoutPressed;
            this.BypassFatalError = bypassFatalError;
            this.ErrorCode = errorCode;
        }

        #endregion

        #region Public Properties

        public TimeSpan Timeout { get; set; }

        public int Iterations { get; set; }

        public bool IsWastePumpTimeoutPressed { get; set; }

        public uint ErrorCode { get; set; }

        public bool BypassFatalError { get; set; }
        #endregion
    }
}
