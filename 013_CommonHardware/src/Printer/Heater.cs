/*
 * Heater model that raises change notifications for temperature, setpoint, pwm and at-temperature
 * state. Values come from a constructor or from a JSON token via Update. Registered clients are
 * called back whenever AtTemperature changes. Every constructor creates the client set before any
 * setter runs, because the AtTemperature setter walks that set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Newtonsoft.Json.Linq;

using Common.Hardware.Interfaces.Printer;
using Jaldetia.Common.Utilities.Helpers;
using Jaldetia.Common.Utilities.MVVM;
using Common.Services;
using Common.Utilities;

namespace Common.Hardware.Printer
{
    public class Heater : ModelBase, IHeater
    {
        private float _currentTemperature;
        private float _setTemperature;
        private float _pwm;
        private bool _atTemperature;
        /// <summary>
        /// A HashSet, so registering the same client twice still gives a single callback per
        /// change.
        /// </summary>
        private readonly HashSet<IPrinterComponentClient> _heaterClients;

        public Heater()
        {
            _heaterClients = new HashSet<IPrinterComponentClient>();
        }

        /// <summary>
        /// The client set is created first; setting AtTemperature here therefore notifies nobody,
        /// since no client can be registered yet.
        /// </summary>
        public Heater(float currentTemperature, float setTemperature, float pwm, bool atTemperature)
        {
            _heaterClients = new HashSet<IPrinterComponentClient>();

            CurrentTemperature = currentTemperature;
            SetTemperature = setTemperature;
            Pwm = pwm;
            AtTemperature = atTemperature;
        }

        public Heater(JToken heaterToken)
        {
            if (heaterToken == null) throw new ArgumentNullException(nameof(heaterToken));

            _heaterClients = new HashSet<IPrinterComponentClient>();

            Update(heaterToken);
        }

        public void RegisterToHeaterClients(IPrinterComponentClient client)
        {
            _heaterClients.Add(client);
        }

        public void RemoveFromHeaterClients(IPrinterComponentClient client)
        {
            _heaterClients.Remove(client);
        }

        /// <summary>
        /// The token is not null-checked here. A missing key or an unconvertible value makes its
        /// cast throw, leaving the fields assigned before it already updated.
        /// </summary>
        public void Update(JToken heaterToken)
        {
            CurrentTemperature = (float) heaterToken["current_temp"];
            SetTemperature = (float) heaterToken["set_temp"];
            Pwm = (float) heaterToken["pwm"];
            AtTemperature = (bool) heaterToken["at_temp"];
        }

        [Description("Current temperature of heater in °C")]
        [Units(Units.Celsius)]
        public float CurrentTemperature
        {
            get { return _currentTemperature; }
            set
            {
                if (value.Equals5DigitPrecision(_currentTemperature)) return;

                _currentTemperature = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Heater setpoint in °C")]
        [Units(Units.Celsius)]
        public float SetTemperature
        {
            get { return _setTemperature; }
            set
            {
                if (value.Equals5DigitPrecision(_setTemperature)) return;

                _setTemperature = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Current heater duty cycle (percent)")]
        [Units(Units.Percentage)]
        public float Pwm
        {
            get { return _pwm; }
            set
            {
                if (value.Equals5DigitPrecision(_pwm)) return;

                _pwm = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Is heater at temperature?")]
        public bool AtTemperature
        {
            get { return _atTemperature; }
            set
            {
                if (value == _atTemperature) return;

                _atTemperature = value;
                // Clients are called synchronously, before PropertyChanged is raised. A client
                // that registers or removes during this callback changes the HashSet while it is
                // being enumerated, which throws InvalidOperationException.
                foreach (var client in _heaterClients)
                    client.PrinterUpdateHeaterManagerAtTemperature();

                NotifyPropertyChanged();
            }
        }

        [Description("Is heater overheated?")]
        public bool OverHeated => CurrentTemperature > (SetTemperature * 1.05);
    }
}
