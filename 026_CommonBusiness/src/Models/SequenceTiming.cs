/*
 * Measures how long each operation of a sequence takes, as the time between successive Add calls,
 * summed per operation alias. _lastTime marks the end of the last measured interval. Construction
 * and Start set it to now, and each Add charges the time since then to the given operation's entry
 * before moving the mark. SetModelFactory must be called before the first Add, because new entries
 * come from the factory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Business.Interfaces.Factories;
using Common.Business.Interfaces.Models;
using Common.Business.Interfaces.Operations;

namespace Common.Business.Models
{
    public class SequenceTiming : ISequenceTiming
    {
        private IModelFactory _modelFactory;
        private DateTime _lastTime;

        public SequenceTiming()
        {
            Times = new List<IPrimitiveTiming>();
            _lastTime = DateTime.Now;
        }

        public void SetModelFactory(IModelFactory modelFactory)
        {
            if (modelFactory == null)
                throw new ArgumentNullException("modelFactory");

            _modelFactory = modelFactory;
        }

        public string Name { get; set; }
        
        public IList<IPrimitiveTiming> Times { get; set; }

        /// <summary>
        /// Example: Start at 0 s, then Add(A) at 2 s gives A 2 s. Add(B) at 5 s gives B 3 s, and
        /// Add(A) again at 6 s raises A to 3 s.
        /// </summary>
        public void Add(IOperation primitive)
        {
            // Assert if something is not set properly...
            if (primitive == null)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Calling SequenceTiming.Add() when primitive argument is null");
                throw new System.ArgumentNullException("primitive");
            }

            if (_modelFactory == null)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Calling SequenceTiming.Add() when _modelFactory is null");
                throw new System.ArgumentNullException("_modelFactory");
            }

            if (Times == null)
            {
                Jaldetia.Common.Utilities.Logging.Logger.Log(Jaldetia.Common.Utilities.Logging.LogLevel.Error, "Calling SequenceTiming.Add() when Times is null");
                throw new System.ArgumentNullException("Times");
            }

            var primitiveTiming = Times.FirstOrDefault(i => i.Alias == primitive.Alias);
            if (primitiveTiming != null)
            {
                primitiveTiming.Duration += DateTime.Now - _lastTime;
            }
            else
            {
                Times.Add(_modelFactory?.CreatePrimitiveTiming(primitive, DateTime.Now - _lastTime));
            }

            _lastTime = DateTime.Now;
        }

        /// <summary>
        /// Clears earlier entries and restarts the clock, so time before this call is not charged
        /// to the next operation.
        /// </summary>
        public void Start()
        {
            Times.Clear();
            _lastTime = DateTime.Now;
        }
    }
}
