using System;

namespace Common.Services.Interfaces
{
    /// <summary>Full parameter record: value, description, category and access rights.</summary>
    public interface IParameter : IParameterValue, ICoreValue
    {
        Category Category { get; }
        SubCategory SubCategory { get; }
        DateTime DateTime { get; }
        String FwName { get; }
        String StatusPath { get; }
        AccessRights AccessRights { get; }
        Int32 CategoryVal { get; }
        Int32 SubCategoryVal { get; }
        Int32 AccessRightsVal { get; }
        Boolean FactoryUpdate { get; }
        Boolean DoCopy { get; }
        Boolean BackupToHasp { get; }
        /// <summary>
        /// The typed value; withUnits gives it as text followed by the units.
        /// </summary>
        Object GetValue(Boolean withUnits);
    }
}
