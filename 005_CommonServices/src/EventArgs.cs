/*
 * Immutable event payloads for parameter sets, property changes with values, channel-tagged
 * changes, cartridge bool and uint values, door state and firmware log lines. Each constructor
 * copies its arguments into properties that only it can set.
 */
using Common.Services.Errors;
using System;
using System.Collections.Generic;

namespace Common.Services
{
    public class ParameterEventArgs : EventArgs
    {
        public ParameterEventArgs(IReadOnlyDictionary<string, object> parameters)
        {
            Parameters = parameters;
        }
        
        /// <summary>
        /// Holds the caller's dictionary reference. The read-only interface blocks writes through
        /// this property, but the underlying collection can still change.
        /// </summary>
        public IReadOnlyDictionary<string, object> Parameters { get; }
    }

    /// <summary>
    /// Value is typed as object, so value-type arguments are boxed and handlers must cast back to
    /// the expected type.
    /// </summary>
    public class PropertyChangedWithValueEventArgs : EventArgs
    {
        public PropertyChangedWithValueEventArgs(string propertyName, object value)
        {
            PropertyName = propertyName;
            Value = value;
        }

        public string PropertyName { get; private set; }
        public object Value { get; private set; }
    }

    /// <summary>
    /// Adds Channel on top of the base name and value. Handlers receiving the base type must
    /// type-check to get it.
    /// </summary>
    public class PropertyChangedWithValueWithChannelEventArgs : PropertyChangedWithValueEventArgs
    {
        public int Channel { get; private set; }

        public PropertyChangedWithValueWithChannelEventArgs(string propertyName, object value, int channel)
            : base(propertyName, value)
        {
            Channel = channel;
        }
    }

    /// <summary>
    /// Despite the ChannelBay name, the index is exposed as Cartridge. No range is checked.
    /// </summary>
    public class ChannelBayBoolEventArgs : EventArgs
    {
        public ChannelBayBoolEventArgs(int cartridge, bool boolValue)
        {
            Cartridge = cartridge;
            BoolValue = boolValue;
        }

        public int Cartridge { get; private set; }
        public bool BoolValue { get; private set; }
    }

    public class ChannelBayUintEventArgs : EventArgs
    {
        public ChannelBayUintEventArgs(int cartridge, uint uintValue)
        {
            Cartridge = cartridge;
            UintValue = uintValue;
        }

        public int Cartridge { get; private set; }
        public uint UintValue { get; private set; }
    }

    /// <summary>
    /// Index uses the SafetyDoors enum, while DoorData tracks doors as a plain list of bools.
    /// </summary>
    public class DoorEventArgs : EventArgs
    {
        public DoorEventArgs(SafetyDoors index, bool isOpen)
        {
            Index = index;
            IsOpen = isOpen;
        }

        public SafetyDoors Index { get; private set; }
        public bool IsOpen { get; private set; }
    }

    /// <summary>
    /// Level is a raw int passed through unchecked, so any range belongs to the sender.
    /// </summary>
    public class FwLogMessageArgs : EventArgs
    {
        public FwLogMessageArgs(int level, string message)
        {
            Level = level;
            Message = message;
        }

        public int Level { get; private set; }
        public string Message { get; private set; }
    }

}
