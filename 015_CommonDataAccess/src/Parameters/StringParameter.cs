/*
 * Holds a parameter whose current and default values are strings. The main constructor fixes the
 * value type to String and forwards the metadata to ParameterBase. The copy constructor copies
 * metadata through the base and then both strings.
 */
using System;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Parameters
{
    public class StringParameter : ParameterBase, IStringParameter
    {
        /// <summary>
        /// dateTime follows the firmware fields here but precedes them in the base call, so keep
        /// this signature's order.
        /// </summary>
        public StringParameter(
            // From IParameterValue
            ParameterIDs parameterType,
            // From ICoreValue
            string description, Category category, SubCategory subCategory, Units units,
            //
            string fwName, string statusPath, AccessRights accessRights, bool factoryUpdate,
            DateTime dateTime, // For database audit -- from IParameter
            // From IStringCoreValue
            string defaultValue,
            string value,
            // other
            bool doCopy,
            bool backupToHasp) :
            base(parameterType,
                 description, category, subCategory,
                 ValueType.String,
                 units,
                 dateTime,
                 fwName, statusPath, accessRights, factoryUpdate, doCopy,
                 backupToHasp)
        {
            DefaultValue = defaultValue;
            Value        = value;
        }

        public StringParameter(StringParameter other) : base(other)
        {
            // Copies references to immutable strings, so later edits to either object don't affect
            // the other.
            DefaultValue = other.DefaultValue;
            Value        = other.Value;
        }

        #region IStringCoreValue

        public string DefaultValue { get; set; }
        public string Value { get; set; }

        #endregion

        #region Object

        /// <summary>
        /// A null Value concatenates as empty, giving just the name followed by '='.
        /// </summary>
        public override string ToString() => Name + "=" + Value;

        #endregion
    }
}
