/*
 * Holds sequence timings in Sequences; Add creates one by name, and Get looks one up by name.
 */
using System.Collections.Generic;
using Common.Business.Interfaces.Factories;

namespace Common.Business.Interfaces.Models
{
    public interface ISequenceTimingList
    {
        IList<ISequenceTiming> Sequences { get; set; }

        void SetModelFactory(IModelFactory modelFactory);
        void Add(string name);
        ISequenceTiming Get(string name);
    }
}
