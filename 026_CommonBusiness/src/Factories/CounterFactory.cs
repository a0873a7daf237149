/*
 * Builds counter objects, choosing the concrete class from the runtime type of value. The overload
 * with min and max bounds builds integer or float counters, and the overload without bounds builds
 * boolean or string counters. Each generic argument is cast through object first, because C# does
 * not allow a direct cast from T to int, float, bool or string.
 */
using Common.Business.Factories;
using Common.Business.Interfaces.Factories;
using Common.DataAccess.Counters;
using Common.Services.Interfaces.Factories;
using System;

namespace Common.Business.Factories
{
	public class CounterFactory : ICounterFactory
	{
		/// <summary>
		/// Example: CreateCounter&lt;int&gt;(..., value 5, default 0, min 0, max 10, ...) returns
		/// an IntegerCounter. The constructor takes min, max, default and value in that order,
		/// which differs from this method's parameter order.
		/// </summary>
		public Services.Interfaces.ICounter CreateCounter<T>(Services.CounterIDs counterType, string description, Services.CountersCategory category, Services.CountersSubCategory subCategory, Services.Units units, string fwName, string wizardName, Services.AccessRights accessRights,bool factoryUpdate, T value, T defaultValue, T minValue, T maxValue, bool doCopy, int threshold, int lastSystemOnTime,int lastPrintTime, DateTime lastUpdatedTime)
		{
			// The branch is chosen from the runtime type of value, so T itself is never inspected.
			if (value is int)
			{
				return new IntegerCounter(counterType, description, category, subCategory, units, fwName,wizardName, accessRights, factoryUpdate, (int)(object)minValue, (int)(object)maxValue, (int)(object)defaultValue, (int)(object)value, doCopy, threshold,lastSystemOnTime,lastPrintTime, lastUpdatedTime);
			}
			if (value is float)
			{
				return new FloatCounter(counterType, description, category, subCategory, units, fwName, wizardName, accessRights, factoryUpdate, (float)(object)minValue, (float)(object)maxValue, (float)(object)defaultValue, (float)(object)value, doCopy, threshold, lastSystemOnTime, lastPrintTime, lastUpdatedTime);
			}
			// Any other runtime type, such as double, gives null, so callers must check the
			// result.
			return null;
		}

		public Services.Interfaces.ICounter CreateCounter<T>(Services.CounterIDs parameterType, string description, Services.CountersCategory category, Services.CountersSubCategory subCategory, Services.Units units, string fwName,string wizardName, Services.AccessRights accessRights, bool factoryUpdate, T value, T defaultValue, bool doCopy, int threshold, int lastSystemOnTime,int lastPrintTime, DateTime lastUpdatedTime)
		{
			// A null string value fails the is test, so CreateCounter<string> with a null value
			// falls through to null.
			if (value is bool)
			{
				return new BooleanCounter(parameterType, description, category, subCategory, units, fwName, wizardName, accessRights,factoryUpdate, (bool)(object)defaultValue, (bool)(object)value, doCopy, threshold, lastSystemOnTime,lastPrintTime, lastUpdatedTime);
			}
			if (value is string)
			{
				return new StringCounter(parameterType, description, category, subCategory, units, fwName, wizardName, accessRights, factoryUpdate, (string)(object)defaultValue, (string)(object)value, doCopy, threshold, lastSystemOnTime, lastPrintTime, lastUpdatedTime);
			}
			// Types other than bool and string give null.
			return null;
		}
	}
}
