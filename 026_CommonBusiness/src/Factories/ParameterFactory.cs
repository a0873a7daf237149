/*
 * Turns a generic value into a typed parameter object, choosing the class by the run-time type of
 * value alone. The ranged overload covers int and float, and the unranged one covers bool and
 * string. Each stamps the new parameter with the local time from DateTime.Now and returns null for
 * any other type.
 */
using Common.Business.Interfaces.Factories;
using Common.DataAccess.Parameters;
using Common.Services;
using Common.Services.Interfaces;
using System;
using System.ComponentModel;
using System.Security;

namespace Common.Business.Factories
{
    public class ParameterFactory : IParameterFactory
    {
        public IParameter CreateParameter<T>(ParameterIDs parameterType, string description,
            Category category, SubCategory subCategory, Units units, string fwName,
            string statusPath, AccessRights accessRights, bool factoryUpdate, T value, T defaultValue,
            T minValue, T maxValue, bool doCopy, bool backupToHasp)
        {
            // The default and the limits are cast through object to the type that value has. So
            // with T as object, a float default beside an int value throws InvalidCastException. A
            // double such as 1.5 matches neither test and yields null.
            if (value is int)
                return new IntegerParameter(parameterType, description, category, subCategory,
                    units, fwName, statusPath, accessRights, factoryUpdate, DateTime.Now,
                    (int)(object)minValue, (int)(object)maxValue, (int)(object)defaultValue,
                    (int)(object)value, doCopy, backupToHasp);
            else if (value is float)
                return new FloatParameter(parameterType, description, category, subCategory,
                    units, fwName, statusPath, accessRights, factoryUpdate, DateTime.Now,
                    (float)(object)minValue, (float)(object)maxValue, (float)(object)defaultValue,
                    (float)(object)value, doCopy, backupToHasp);
            else
                return null;
        }

        public IParameter CreateParameter<T>(ParameterIDs parameterType, string description,
            Category category, SubCategory subCategory, Units units, string fwName,
            string statusPath, AccessRights accessRights, bool factoryUpdate, T value, T defaultValue,
            bool doCopy, bool backupToHasp)
        {
            // A null value, string or otherwise, fails both is tests. So a call with T as string
            // and value null returns null rather than a StringParameter.
            if (value is bool)
                return new BooleanParameter(parameterType, description, category, subCategory,
                    units, fwName, statusPath, accessRights, factoryUpdate, DateTime.Now,
                    (bool)(object)defaultValue, (bool)(object)value, doCopy, backupToHasp);
            else if (value is String)
                return new StringParameter(parameterType, description, category, subCategory,
                    units, fwName, statusPath, accessRights, factoryUpdate, DateTime.Now,
                    (string)(object)defaultValue, (string)(object)value, doCopy, backupToHasp);
            else
                return null;
        }
    }
}
