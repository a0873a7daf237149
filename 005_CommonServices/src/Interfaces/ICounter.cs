/*
 * Counter definition that combines core name, description and units with category, access rights,
 * threshold, timing fields, and copy and reset flags.
 */
using System;
using ValueType = Common.Services.ValueType;

namespace Common.Services.Interfaces
{
    public interface ICounter : ICoreValue, IValueType, ICounterValue
    {
        CountersCategory Category { get; set; }
        CountersSubCategory SubCategory { get; set; }
        String FwName { get; set; }
        String WizardName { get; set; }

        /// <summary>
        /// Category, SubCategory and AccessRights each have an Int32 twin ending in Val, as Units
        /// has UnitsVal.
        /// </summary>
        AccessRights AccessRights { get; set; }
        Boolean FactoryUpdate { get; set; }
        Int32 CategoryVal { get; set; }
        Int32 SubCategoryVal { get; set; }
        Int32 AccessRightsVal { get; set; }
        Boolean DoCopy { get; set; }
        Int32 Threshold { get; set; }
        Int32 LastSystemOnTime { get; set; }
        Int32 LastPrintTime { get; set; }
        /// <summary>
        /// LastUpdatedTime is nullable, so readers must check HasValue before use.
        /// </summary>
        DateTime? LastUpdatedTime { get; set; }
        Boolean IsResetable { get; set; }
        /// <summary>
        /// The current value as an Int32.
        /// </summary>
        Int32 Value { get; }

    }
}
