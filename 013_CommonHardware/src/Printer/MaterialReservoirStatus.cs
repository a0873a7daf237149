/*
 * Models the fill and pump state of one material reservoir, with a subclass that also records
 * which printer channel it belongs to. State comes either from explicit values or from a firmware
 * JSON token whose keys map onto fill flag, level, threshold, speed and turn-on count. PumpContent
 * is derived from speed, as Off for zero and On otherwise. Setters are public and notify only on
 * change, while the value constructor writes fields directly and so raises no notifications.
 */
using Common.Hardware.Interfaces.Printer;
using Common.Services;
using Common.Utilities;
using Newtonsoft.Json.Linq;
using Jaldetia.Common.Utilities.Interfaces;
using Jaldetia.Common.Utilities.MVVM;
using System;
using System.ComponentModel;

namespace Common.Hardware.Printer
{
    /// <summary>
    /// Represents the material reservoir status for any channel
    /// </summary>
    public class ChannelMaterialReservoirStatus : MaterialReservoirStatus, IChannelMaterialReservoirStatus
    {
        /// <summary>
        /// Required constructor for DeepCopy
        /// </summary>
        public ChannelMaterialReservoirStatus() : base() { }

        /// <summary>
        /// Constructor that sets the properties independently
        /// </summary>
        public ChannelMaterialReservoirStatus(int channel, bool isFull, int level, int threshold, int pumpSpeedSps, int pumpTurnOnCounter) : base(isFull, level, threshold, pumpSpeedSps, pumpTurnOnCounter)
        {
            // Assigned after the base constructor has set the reservoir values; the channel is not
            // part of the JSON token.
            Channel = channel;
        }

        /// <summary>
        /// Constructor that sets the properties from a JSON object
        /// </summary>
        /// <param name="materialToken">
        /// "material_10":
        /// {
        ///     "full": false,
        ///     "thermistor_counts": 45,
        ///     "threshold_counts": 40,
        ///     "speed": 900,
        ///     "pump_turn_on_counter": 0
        /// }
        /// </param>
        public ChannelMaterialReservoirStatus(int channel, JToken materialToken) : base(materialToken)
        {
            // The base constructor runs Update first, so the channel is assigned after all
            // reservoir values are read.
            Channel = channel;
        }

        /// <summary>
        /// The printer channel referenced by this status object
        /// </summary>
        public int Channel { get; private set; }

        /// <summary>
        /// Lets a status object be moved to another channel; unlike the reservoir properties, this
        /// change raises no notification.
        /// </summary>
        public void UpdateChannel(int channel)
        {
            Channel = channel;
        }
    }

    /// <summary>
    /// IMaterialReservoirStatus basic implementation
    /// </summary>
    public class MaterialReservoirStatus : ModelBase, IUpdatable<JToken>, IMaterialReservoirStatus
    {
        private bool _isFull;
        private int _level;
        private int _threshold;
        private int _pumpSpeedSps;
        private int _pumpTurnOnCounter;
        /// <summary>
        /// Derived text, recomputed from pump speed on construction and on each Update; it stays
        /// null after the parameterless constructor.
        /// </summary>
        private string _pumpContent;
        /// <summary>
        /// Required constructor for DeepCopy
        /// </summary>
        public MaterialReservoirStatus() : base() { }

        /// <summary>
        /// Ctor - full initialization
        /// </summary>
        public MaterialReservoirStatus(bool isFull, int level, int threshold, int pumpSpeedSps, int pumpTurnOnCounter)
        {
            // Fields are written directly rather than through the setters, so no change
            // notifications fire during construction.
            _isFull = isFull;
            _level = level;
            _threshold = threshold;
            _pumpSpeedSps = pumpSpeedSps;
            _pumpTurnOnCounter = pumpTurnOnCounter;
            // Any nonzero speed counts as On, negative values included; 0 gives Off.
            _pumpContent = _pumpSpeedSps == 0 ? "Off" : "On";
        }

        /// <summary>
        /// Ctor - full initialization using a json token
        /// </summary>
        /// <param name="materialToken">
        /// "material_10":
        /// {
        ///     "full": false,
        ///     "thermistor_counts": 45,
        ///     "threshold_counts": 40,
        ///     "speed": 900,
        ///     "pump_turn_on_counter": 0
        /// }
        /// </param>
        public MaterialReservoirStatus(JToken materialToken)
        {
            // Null is rejected here because Update does no check of its own and would fail on the
            // first key lookup.
            if (materialToken == null) throw new ArgumentNullException(nameof(materialToken));
            Update(materialToken);
        }

        /// <summary>
        /// Update MaterialReservoirStatus
        /// </summary>
        /// <param name="materialToken">
        /// "material_10":
        /// {
        ///     "full": false,
        ///     "thermistor_counts": 45,
        ///     "threshold_counts": 40,
        ///     "speed": 900,
        ///     "pump_turn_on_counter": 0
        /// }
        /// </param>
        public void Update(JToken materialToken)
        {
            // A missing key makes its cast throw, leaving earlier properties updated and later
            // ones unchanged.
            IsFull = (bool)materialToken["full"];
            Level = (int)materialToken["thermistor_counts"];
            Threshold = (int)materialToken["threshold_counts"];
            PumpSpeedSps = (int)materialToken["speed"];
            PumpTurnOnCounter = (int)materialToken["pump_turn_on_counter"];
            // Computed after PumpSpeedSps is assigned, so it reflects this token's speed; for
            // example, speed 900 gives On.
            PumpContent = PumpSpeedSps == 0 ? "Off" : "On";
        }

        [Description("Is this of the channel print block full")]
        public bool IsFull
        {
            get { return _isFull; }
            set
            {
                if (value == _isFull) return;
                _isFull = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Current level sense thermistor reading in ADC counts")]
        [Units(Units.Counts)]
        public int Level
        {
            get { return _level; }
            set
            {
                if (value == _level) return;
                _level = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Full threshold for the level sense thermistor in ADC counts")]
        [Units(Units.Counts)]
        public int Threshold
        {
            get { return _threshold; }
            set
            {
                if (value == _threshold) return;
                _threshold = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Current speed of the pump in steps/second")]
        [Units(Units.StepsPerSecond)]
        public int PumpSpeedSps
        {
            get { return _pumpSpeedSps; }
            set
            {
                if (value == _pumpSpeedSps) return;
                _pumpSpeedSps = value;
                NotifyPropertyChanged();
            }
        }

        [Description("Counter incrementing each time the pump is started")]
        [Units(Units.NotAssigned)]
        public int PumpTurnOnCounter
        {
            get { return _pumpTurnOnCounter; }
            set
            {
                if (value == _pumpTurnOnCounter) return;
                _pumpTurnOnCounter = value;
                NotifyPropertyChanged();
            }
        }

        /// <summary>
        /// The public setter lets callers overwrite the text, but the next Update replaces it with
        /// the value derived from speed.
        /// </summary>
        public string PumpContent
        {
            get
            {
                return _pumpContent;
            }

            set
            {
                if(value == _pumpContent) return;
                _pumpContent = value;
                NotifyPropertyChanged();
            }
        }
    }
}
