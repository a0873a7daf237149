/*
 * Run-time entry for one BIT. It reads every definition field through to the wrapped definition
 * and adds its own mutable run state: which tests mandated it, a reason and a BitState.
 */
using System;
using System.Collections.Generic;
using Common.Services;
using Common.Business.Interfaces.Models;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
    internal class BitEntry : IBitEntry
    {
        IBitDefinition _bitDefinition;

        public BitEntry(IBitDefinition bitDefinition)
        {
            // A null definition is refused because every forwarding getter below dereferences it.
            // Each new entry starts as NotExecuted.
            _bitDefinition = bitDefinition ?? throw new ArgumentNullException(nameof(bitDefinition));
            BitState = BitState.NotExecuted;
        }

        /// <summary>
        /// These getters read the wrapped definition on each call, so later changes to the
        /// definition show up here.
        /// </summary>
        public List<MachineType> MachineTypes { get => _bitDefinition.MachineTypes; }
        public GlobalTestId GlobalTestId { get => _bitDefinition.GlobalTestId; }
        public string TestName { get => _bitDefinition.TestName; }
        public string TestSequenceName { get => _bitDefinition.TestSequenceName; }
        public List<GlobalTestId> Dependencies { get => _bitDefinition.Dependencies; }
        public bool Selectable { get => _bitDefinition.Selectable; }
        public string UserLevel { get => _bitDefinition.UserLevel; }

        /// <summary>
        /// The constructor does not create this set, so it stays null until a caller assigns one.
        /// </summary>
        public HashSet<IGlobalTestId> MandatedBy { get; set; }

        public string Reason { get; set; }

        public BitState BitState { get; set; }
    }
}
