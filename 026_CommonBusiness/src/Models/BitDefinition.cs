/*
 * Settable description of one BIT: the machine types it applies to, its test and sequence names,
 * the GlobalTestIds it depends on, whether it is selectable, and a user level. It carries no
 * logic.
 */
using Common.Business.Interfaces.Models;
using Common.Business.Operations;
using Common.Services;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Common.Business.Models
{
    public class BitDefinition : IBitDefinition
    {
        public string Comments { get; set; }

        public List<MachineType> MachineTypes { get; set; }

        public GlobalTestId GlobalTestId { get; set; }

        public string TestName { get; set; }

        public string TestSequenceName { get; set; }

        public List<GlobalTestId> Dependencies { get; set; }

        public bool Selectable { get; set; }

        public string UserLevel { get; set; }
    }
}
