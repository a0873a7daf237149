using System;
using Common.DataAccess.Interfaces;
using Common.DataAccess.Values;
using Common.Services;
using Common.Services.Interfaces;
using ValueType = Common.Services.ValueType;

namespace Common.DataAccess.Parameters
{
    /// <summary>
    /// This class is the basis for all parameters with one value.
    /// </summary>
    /// <remarks>
    /// The class can also be used to generate RCT objects by populating the corresponding properties.
    /// RCT objects will have one value used for both backup and current values. 
    /// </remarks>
    public class ParameterBase : CoreValue, IParameter
    {
        /// <summary>
        /// Name comes from the enum member name of parameterType. Enum.GetName returns null for an
        /// undefined numeric value.
        /// </summary>
        public ParameterBase(
            // From IParameterValue
            ParameterIDs parameterType,
            // From ICoreValue
            string description, Category category, SubCategory subCategory, ValueType type, Units units,
            //
            DateTime dateTime, // For database audit
            //
            string fwName, string statusPath, AccessRights accessRights, bool factoryUpdate,
            bool    doCopy,
            bool backupToHasp) :
            base(Enum.GetName(typeof(ParameterIDs), parameterType), description, type, units)
        {
            ParameterIDs      = parameterType;
            Category          = category;
            SubCategory       = subCategory;
            DateTime          = dateTime;
            FwName            = fwName;
            StatusPath        = statusPath;
            AccessRights      = accessRights;
            FactoryUpdate     = factoryUpdate;
            // The *Val properties hold the integer forms of the enums, set once here. Later
            // changes to the enum properties do not update them.
            ParameterTypeVal  = (int)parameterType;
            CategoryVal       = (int)category;
            // Reads the SubCategory property, which was just assigned above, so it equals
            // subCategory.
            SubCategoryVal    = (int)SubCategory;
            AccessRightsVal   = (int)AccessRights;
            DoCopy            = doCopy;
            BackupToHasp      = backupToHasp;
        }

        // Using this constructor to copy class.
        protected ParameterBase(IParameter other) :
            base(other.ParameterIDs.ToString(), other.Description, other.ValueType, other.Units)
        {
            ParameterIDs      = other.ParameterIDs;
            Category          = other.Category;
            SubCategory       = other.SubCategory;
            DateTime          = other.DateTime;
            FwName            = other.FwName;
            StatusPath        = other.StatusPath;
            AccessRights      = other.AccessRights;
            ParameterTypeVal  = other.ParameterTypeVal;
            CategoryVal       = other.CategoryVal;
            SubCategoryVal    = other.SubCategoryVal;
            AccessRightsVal   = other.AccessRightsVal;
            FactoryUpdate     = other.FactoryUpdate;
            DoCopy            = other.DoCopy;
            BackupToHasp      = other.BackupToHasp;
        }
        /// <summary>
        /// Parameter ID config by factory
        /// </summary>
        public ParameterIDs ParameterIDs { get; set; }
        /// <summary>
        /// Parameter category
        /// </summary>
        public Category Category { get; set; }
        /// <summary>
        /// Parameter sub-category
        /// </summary>
        public SubCategory SubCategory { get; set; }
        /// <summary>
        /// In case of database is used -- time of last update
        /// </summary>
        public DateTime DateTime { get; }
        /// <summary>
        /// Firmware parameter name
        /// </summary>
        public string FwName { get; set; }
        /// <summary>
        /// Related path of the parameter
        /// </summary>
        public string StatusPath { get; set; }
        /// <summary>
        /// Specifies who are able to change the parameter using the cloud software
        /// </summary>
        public AccessRights AccessRights { get; set; }
        /// <summary>
        /// Specifies if the parameter value can be changed only during update
        /// </summary>
        public bool FactoryUpdate { get; set; }
        /// <summary>
        /// Parameter type text description
        /// </summary>
        public int ParameterTypeVal { get; set; }
        /// <summary>
        /// Parameter category text description
        /// </summary>
        public int CategoryVal { get; set; }

        /// <summary>
        /// Parameter sub-category text description
        /// </summary>
        public int SubCategoryVal { get; set; }
        /// <summary>
        /// Who will able to change the parameter - text description
        /// </summary>
        public int AccessRightsVal { get; set; }
        // ReSharper disable once MemberCanBePrivate.Global - property is used!
        public bool DoCopy { get; set; }
        public bool BackupToHasp { get; set; }

        /// <summary>
        /// The typed value of the derived parameter; withUnits gives "value units" text.
        /// </summary>
        public object GetValue(bool withUnits)
        {
            object value = this switch
            {
                IIntegerCoreValue integer => integer.Value,
                IFloatCoreValue single => single.Value,
                IBooleanCoreValue boolean => boolean.Value,
                IStringCoreValue text => text.Value,
                _ => null
            };
            return withUnits ? $"{value} {Units}" : value;
        }
    }
}
