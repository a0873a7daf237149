/*
 * Holds a float parameter with minimum, maximum, default and current values. Construction passes
 * the shared metadata to ParameterBase with the value type fixed to Float. Copying goes through
 * ParameterBase's copy constructor before the four numbers are copied.
 */
using System;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Parameters
{
    public class FloatParameter : ParameterBase, IFloatParameter
    {
        /// <summary>
        /// dateTime sits after the firmware fields in this signature and is moved ahead of them in
        /// the base call.
        /// </summary>
        public FloatParameter(
            // From IParameterValue
            ParameterIDs parameterType,
            // From ICoreValue
            string description, Category category, SubCategory subCategory, Units units,
            //
            string fwName, string statusPath, AccessRights accessRights, bool factoryUpdate,
            DateTime dateTime, // For database audit -- from IParameter
            // From IFloatCoreValue
            float minValue, float maxValue, float defaultValue, float value,
            // other
            bool doCopy,
            bool backupToHasp) :
            base(parameterType,
                 description, category, subCategory,
                 ValueType.Float, units,
                 dateTime,
                 fwName, statusPath, accessRights, factoryUpdate, doCopy,
                 backupToHasp)
        {
            // All four numbers are stored as given; nothing in this class checks or clamps Value
            // or DefaultValue against the limits.
            MinValue     = minValue;
            MaxValue     = maxValue;
            DefaultValue = defaultValue;
            Value        = value;
        }

        public FloatParameter(FloatParameter other) :
            base(other)
        {
            MinValue     = other.MinValue;
            MaxValue     = other.MaxValue;
            DefaultValue = other.DefaultValue;
            Value        = other.Value;
        }

        #region IFloatCoreValue

        public float MinValue { get; set; }
        public float MaxValue { get; set; }
        public float DefaultValue { get; set; }
        public float Value { get; set; }

        #endregion

        #region Object

        /// <summary>
        /// The value is formatted with the current culture, so 1.5 may appear as 1,5.
        /// </summary>
        public override string ToString() => Name + "=" + Value;

        #endregion
    }
}
