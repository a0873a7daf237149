using System.Collections.Generic;
using Common.Business.Models;
using Common.Services;
using Common.Services.Interfaces;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Read-only view of a built-in test definition. The run-time fields MandatedBy, Reason and
    /// BitState are settable so the runner can change them.
    /// </summary>
    public interface IBitEntry
    {
        /// <summary>
        /// Gets the machine types.
        /// </summary>
        /// <value>
        /// The machine types.
        /// </value>
        List<MachineType> MachineTypes { get; }

        /// <summary>
        /// Gets the global test id.
        /// </summary>
        /// <value>
        /// The global test id.
        /// </value>
        GlobalTestId GlobalTestId { get; }

        /// <summary>
        /// Gets the name of the test.
        /// </summary>
        /// <value>
        /// The name of the test.
        /// </value>
        string TestName { get; }

        /// <summary>
        /// Gets the name of the test sequence.
        /// </summary>
        /// <value>
        /// The name of the test sequence.
        /// </value>
        string TestSequenceName { get; }

        /// <summary>
        /// Gets the dependencies.
        /// </summary>
        /// <value>
        /// The dependencies.
        /// </value>
        List<GlobalTestId> Dependencies { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IBitEntry" /> is selectable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selectable; otherwise, <c>false</c>.
        /// </value>
        bool Selectable { get; }

        /// <summary>
        /// Gets the user level.
        /// </summary>
        /// <value>
        /// The user level.
        /// </value>
        string UserLevel { get; }

        /// <summary>
        /// Gets or sets the ids of all printheads that mandate the execution of this BIT.
        /// </summary>
        /// <value>
        /// The ids of all printheads that mandate the execution of this BIT.
        /// </value>
        HashSet<IGlobalTestId> MandatedBy { get; set; }

        /// <summary>
        /// Gets or sets the reason why this BIT is required.
        /// </summary>
        /// <value>
        /// The reason why this BIT is required.
        /// </value>
        string Reason { get; set; }

        /// <summary>
        /// Gets or sets the state that tells the test runner how to run this BIT.
        /// </summary>
        /// <value>
        /// The state that tells the test runner how to run this BIT.
        /// </value>
        BitState BitState { get; set; }
    }
}
