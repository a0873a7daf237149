/*
 * Holds one SequenceTiming per named sequence run, each handed the shared model factory so it can
 * record entries. SetModelFactory must come before Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Models;

namespace Common.Business.Models
{
    public class SequenceTimingList : ISequenceTimingList
    {
        private IModelFactory _modelFactory;


        public IList<ISequenceTiming> Sequences { get; set; }
   
        public SequenceTimingList()
        {
            Sequences = new List<ISequenceTiming>();
        }

        public void Add(string sequenceName)
        {
            var sequence = _modelFactory.CreateSequenceTiming();
            sequence.Name = sequenceName;
            sequence.SetModelFactory(_modelFactory);
            // Appended, not replaced, so repeated runs of one sequence keep their earlier timings.
            Sequences.Add(sequence);
        }

        /// <summary>
        /// Names may repeat: the most recently added match is returned, and an unknown name returns
        /// null.
        /// </summary>
        public ISequenceTiming Get(string name)
        {
            return Sequences.LastOrDefault(i => i.Name == name);
        }

        public void SetModelFactory(IModelFactory modelFactory)
        {
            if (modelFactory == null)
                throw new ArgumentNullException("modelFactory");

            _modelFactory = modelFactory;
        }
    }
}
