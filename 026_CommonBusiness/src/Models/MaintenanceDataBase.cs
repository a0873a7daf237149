/*
 * Base for maintenance payloads stored as JSON. ToJson serializes any object with Newtonsoft
 * defaults, and FromJson rebuilds a payload from a stored record's JsonType and JsonData. FromJson
 * resolves the type name, walks a fixed chain of type checks and deserializes into the concrete
 * class of the first match. DisplayData defaults to an empty string for subclasses that do not
 * override it.
 */
using Common.Business.Interfaces.Models;
using Common.Services.Interfaces;
using Newtonsoft.Json;
using System;

namespace Common.Business.Models
{
  public abstract class MaintenanceDataBase : IMaintenanceDataBase
  {
    public static string ToJson(object maintenanceDataBase)
    {
      return JsonConvert.SerializeObject(maintenanceDataBase);
    }

    public static IMaintenanceDataBase FromJson(IMaintenanceData record)
    {
      // A record with no type name cannot be mapped, so it yields null rather than an exception.
      if (record.JsonType == null)
      {
        return null;
      }
      
      // Type.GetType returns null when it cannot resolve the name; a type outside the calling
      // assembly and mscorlib needs an assembly-qualified name. A null type falls through every
      // check to the null result.
      var recordType = Type.GetType(record.JsonType);
      if (recordType == typeof (SequenceMaintenanceData))
      {
        return JsonConvert.DeserializeObject<SequenceMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (CartridgeMaintenanceData))
      {
        return JsonConvert.DeserializeObject<CartridgeMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (HeadboardEepromMaintenanceData))
      {
        return JsonConvert.DeserializeObject<HeadboardEepromMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (PrintheadEepromMaintenanceData))
      {
        return JsonConvert.DeserializeObject<PrintheadEepromMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (PrintJobMaintenanceData))
      {
        return JsonConvert.DeserializeObject<PrintJobMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (AlertMaintenanceData))
      {
        return JsonConvert.DeserializeObject<AlertMaintenanceData>(record.JsonData);
      }
      
      // From here on, each check compares against an interface type. These branches match only
      // when the stored name is the interface's name, and the paired concrete class is then used
      // for deserialization.
      if (recordType == typeof (IPrintTimeMaintenanceData))
      {
        return JsonConvert.DeserializeObject<PrintTimeMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (ISystemTimeMaintenanceData))
      {
        return JsonConvert.DeserializeObject<SystemTimeMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (INumWipesMaintenanceData))
      {
        return JsonConvert.DeserializeObject<NumWipesMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (IResinFilterMaintenanceData))
      {
        return JsonConvert.DeserializeObject<ResinFilterMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (IFansOnTimeMaintenanceData))
      {
        return JsonConvert.DeserializeObject<FansOnTimeMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (IPrintheadCalMaintenanceData))
      {
        return JsonConvert.DeserializeObject<PrintheadCalMaintenanceData>(record.JsonData);
      }
      
      if (recordType == typeof (IChannelVolumesMaintenanceData))
      {
        return JsonConvert.DeserializeObject<ChannelVolumesMaintenanceData>(record.JsonData);
      }

      if (recordType == typeof (IHRWMainResult))
      {
        return JsonConvert.DeserializeObject<HRWMainResult>(record.JsonData);
      }

      if (recordType == typeof (IPatternTestData))
      {
        return JsonConvert.DeserializeObject<PatternTestData>(record.JsonData);
      }

      if (recordType == typeof(IBlockStatusData))
      {
        return JsonConvert.DeserializeObject<BlockStatusData>(record.JsonData);
      }

      else
      {
        // Any type not listed above returns null, including subclasses of the listed classes,
        // because each check is an exact type comparison.
        return null;
      }
    }

    /// <summary>
    /// A payload without its own DisplayData override shows empty text.
    /// </summary>
    public virtual string DisplayData => string.Empty;
  }
}
