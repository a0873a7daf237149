/*
 * Keeps one indication-logic object for each alert code given at construction, and after every
 * Raise, Clear or Acknowledge pushes a single on/off value to the callback. Codes outside that set
 * change no state, but they still cause the current combined value to be sent. The combined value
 * is true when any tracked code's logic reports IsIndicate.
 */
using System;
using System.Collections.Generic;
using Common.Business.Interfaces.Managers;
using Jaldetia.Common.Utilities.Logging;
using Common.Services.Errors;

namespace Common.Business.Managers
{
    class AlertIndicationManager : IAlertIndicationManager
    {
        /// <summary>
        /// Fixed at construction: codes cannot be added later, so any other code is ignored by all
        /// the update methods.
        /// </summary>
        private readonly Dictionary<uint, AlertIndicationLogic> _indicatableAlerts;
        private readonly Action<bool> _setIndicationOn;

        public AlertIndicationManager(IEnumerable<uint> indicatableAlerts, Action<bool> setIndicationOn)
        {
            if (indicatableAlerts == null) throw new ArgumentNullException("indicatableAlerts");
            if (setIndicationOn == null) throw new ArgumentNullException("setIndicationOn");

            _setIndicationOn = setIndicationOn;

            _indicatableAlerts = new Dictionary<uint, AlertIndicationLogic>();

            foreach (var key in indicatableAlerts)
            {
                // Dictionary.Add throws ArgumentException if the same code appears twice in the
                // input.
                _indicatableAlerts.Add(key, new AlertIndicationLogic());
            }
        }

        public void Raise(uint alertCode)
        {
            // Locking on the instance serializes the updates and the callback calls; IsIndicate
            // takes no lock of its own and is run here while the lock is held.
            lock (this)
            {
                if (_indicatableAlerts.TryGetValue(alertCode, out AlertIndicationLogic indicationLogic))
                {
                    // A true result turns indication on at once and returns early, skipping the
                    // log line and the scan over all codes.
                    bool isIndicateTriggered = indicationLogic.Raise();
                    if (isIndicateTriggered)
                    {
                        _setIndicationOn(true);
                        return;
                    }

                    Logger.Log(LogLevel.Info, $"Raising alert {alertCode}");
                }
                // Also reached for unknown codes, which only re-send the current combined value.
                _setIndicationOn(IsIndicate());
            }
        }

        public void Clear(uint alertCode)
        {
            lock (this)
            {
                if (_indicatableAlerts.TryGetValue(alertCode, out AlertIndicationLogic indicationLogic))
                {
                    indicationLogic.Clear();

                    Logger.Log(LogLevel.Info, $"Clearing alert {alertCode}");
                }

                _setIndicationOn(IsIndicate());
            }
        }

        /// <summary>
        /// Clears every listed code that is tracked, then calls the callback once, with no per-code
        /// log line.
        /// </summary>
        public void Clear(IEnumerable<uint> alertCodes)
        {
            lock (this)
            {
                foreach (uint alertCode in alertCodes)
                    if (_indicatableAlerts.TryGetValue(alertCode, out AlertIndicationLogic indicationLogic))
                    {
                        indicationLogic.Clear();
                    }

                _setIndicationOn(IsIndicate());
            }
        }

        public void Acknowledge()
        {
            lock (this)
            {
                bool isIndicate = false;
                foreach (KeyValuePair<uint, AlertIndicationLogic> kvp in _indicatableAlerts)
                {
                    // The non-short-circuit |= makes every entry's Acknowledge run even after one
                    // has returned true; an empty set yields false.
                    isIndicate |= kvp.Value.Acknowledge();
                }

                _setIndicationOn(isIndicate);
            }
        }

        public bool IsIndicate()
        {
            foreach (KeyValuePair<uint, AlertIndicationLogic> kvp in _indicatableAlerts)
            {
                if (kvp.Value.IsIndicate) return true;
            }
            return false;
        }
    }
}
