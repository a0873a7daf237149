/*
 * Holds a parameter whose current and default values are bools. The main constructor hands all
 * shared metadata to ParameterBase with the value type fixed to Boolean. The copy constructor
 * rebuilds that metadata through ParameterBase's copy constructor, then copies both values.
 */
using System;
using Common.DataAccess.Interfaces;
using Common.Services;
using Common.Services.Interfaces;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Parameters
{
    public class BooleanParameter : ParameterBase, IBooleanParameter
    {
        /// <summary>
        /// dateTime comes after the firmware fields here but is passed before them to
        /// ParameterBase, so positional callers must follow this order, not the base's.
        /// </summary>
        public BooleanParameter(
            // From IParameterValue
            ParameterIDs parameterType,
            // From ICoreValue
            string description, Category category, SubCategory subCategory, Units units,
            //
            string fwName, string statusPath, AccessRights accessRights, bool factoryUpdate,
            DateTime dateTime, // For database audit -- from IParameter
            // From IBooleanCoreValue
            bool defaultValue,
            bool value,
            // other
            bool doCopy,
            bool backupToHasp) :
            base(parameterType,
                 description, category, subCategory,
                 ValueType.Boolean,
                 units,
                 dateTime,
                 fwName, statusPath, accessRights, factoryUpdate, doCopy,
                 backupToHasp)
        {
            DefaultValue = defaultValue;
            Value        = value;
        }

        public BooleanParameter(BooleanParameter other) :
            base(other)
        {
            DefaultValue = other.DefaultValue;
            Value        = other.Value;
        }

        #region IBooleanCoreValue

        public bool DefaultValue { get; set; }
        public bool Value { get; set; }

        #endregion

        #region Object

        /// <summary>
        /// Gives Name, then '=', then True or False.
        /// </summary>
        public override string ToString() => Name + "=" + Value;

        #endregion
    }
}
