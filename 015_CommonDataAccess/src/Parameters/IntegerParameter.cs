/*
 * Holds an int parameter with minimum, maximum, default and current values. The main constructor
 * fixes the value type to Integer and forwards the rest of the metadata to ParameterBase. The copy
 * constructor copies metadata through the base and then the four numbers.
 */
using System;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Parameters
{
    public class IntegerParameter : ParameterBase, IIntegerParameter
    {
        /// <summary>
        /// Positional callers must follow this order: dateTime comes after the firmware fields,
        /// while ParameterBase expects it before them.
        /// </summary>
        public IntegerParameter(
            // From IParameterValue
            ParameterIDs parameterType,
            // From ICoreValue
            string description, Category category, SubCategory subCategory, Units units,
            //
            string fwName, string statusPath, AccessRights accessRights, bool factoryUpdate,
            DateTime dateTime, // For database audit -- from IParameter
            // From IIntegerCoreValue
            int minValue, int maxValue, int defaultValue, int value,
            // other
            bool doCopy,
            bool backupToHasp) :
            base(parameterType,
                 description, category, subCategory,
                 ValueType.Integer,
                 units,
                 dateTime,
                 fwName, statusPath, accessRights, factoryUpdate, doCopy,
                 backupToHasp)
        {
            // Limits are not enforced here, so a Value of 10 with MaxValue 5 is kept as 10.
            MinValue     = minValue;
            MaxValue     = maxValue;
            DefaultValue = defaultValue;
            Value        = value;
        }

        /// <summary>
        /// base(other) copies the metadata first; the four ints are then copied by value, so the
        /// two objects change independently.
        /// </summary>
        public IntegerParameter(IntegerParameter other) : base(other)
        {
            MinValue     = other.MinValue;
            MaxValue     = other.MaxValue;
            DefaultValue = other.DefaultValue;
            Value        = other.Value;
        }

        #region IIntegerCoreValue

        public int MinValue { get; set; }
        public int MaxValue { get; set; }
        public int DefaultValue { get; set; }
        public int Value { get; set; }

        #endregion

        #region Object

        public override string ToString() =>
            Name + "=" + Value;

        #endregion
    }
}
