using System.Collections.Generic;
using Common.Business.Models;
using Common.Services;

namespace Common.Business.Interfaces.Models
{
    /// <summary>
    /// Settable definition of a built-in test: its id, sequence, dependencies, the machine types it
    /// applies to and the user level needed to run it.
    /// </summary>
    public interface IBitDefinition
    {
        /// <summary>
        /// Gets or sets the comments.
        /// </summary>
        /// <value>
        /// The comments.
        /// </value>
        string Comments { get; set; }

        /// <summary>
        /// Gets the machine types.
        /// </summary>
        /// <value>
        /// The machine types.
        /// </value>
        List<MachineType> MachineTypes { get; set; }

        /// <summary>
        /// Gets the global test id.
        /// </summary>
        /// <value>
        /// The global test id.
        /// </value>
        GlobalTestId GlobalTestId { get; set; }

        /// <summary>
        /// Gets the name of the test.
        /// </summary>
        /// <value>
        /// The name of the test.
        /// </value>
        string TestName { get; set; }

        /// <summary>
        /// Gets the name of the test sequence.
        /// </summary>
        /// <value>
        /// The name of the test sequence.
        /// </value>
        string TestSequenceName { get; set; }

        /// <summary>
        /// Gets the dependencies.
        /// </summary>
        /// <value>
        /// The dependencies.
        /// </value>
        List<GlobalTestId> Dependencies { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="IBitDefinition" /> is selectable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if selectable; otherwise, <c>false</c>.
        /// </value>
        bool Selectable { get; set; }

        /// <summary>
        /// Gets the user level.
        /// </summary>
        /// <value>
        /// The user level.
        /// </value>
        string UserLevel { get; set; }
    }
}
