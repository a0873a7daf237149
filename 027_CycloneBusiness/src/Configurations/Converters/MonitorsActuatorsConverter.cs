/*
 * Reads monitor and actuator definitions from JSON for Json.NET, picking the concrete definition
 * class from each object's "Type" property. ReadJson buffers the whole object, resolves the type
 * name through GetMonitorType, creates the matching empty definition and has the serializer fill
 * it from the buffered object. Writing is turned off: CanWrite is false and WriteJson throws.
 */
using Common.Services.Interfaces;
using Jaldetia.Common.Utilities.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Common.Services;
using Common.Services.Models;

namespace Cyclone.Business.Configurations.Converters
{
	/// <summary>
	/// Monitors and actuators JSON converter.
	/// </summary>
	public class MonitorsActuatorsConverter : JsonConverter
	{
		#region Base class methods overrides

		/// <summary>
		/// Writes the JSON representation of the object.
		/// The base class sure ought to be abstract...
		/// </summary>
		/// <exception cref="NotImplementedException"/>
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotImplementedException("No writing is implemented for monitors and actuators.");
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, 
										JsonSerializer serializer)
		{
			// Buffering into a JObject lets "Type" be read before a class is chosen, then lets the
			// same object be read again for populating.
			JObject jsonObject = JObject.Load(reader);

			// get type
			MonitorType monitorType = GetMonitorType(jsonObject["Type"].Value<string>());

			// set object
			IMonitorActuatorDefinition serializableDelegate;
			// State maps to the plain MonitorActuatorDefinition, and Group maps to the group
			// definition; any other value is logged and rejected.
			switch (monitorType)
			{
				case MonitorType.Int:
					serializableDelegate = new IntMonitorActuatorDefinition();
					break;
				case MonitorType.Float:
					serializableDelegate = new FloatMonitorActuatorDefinition();
					break;
				case MonitorType.Axis:
					serializableDelegate = new AxisMonitorActuatorDefinition();
					break;
				case MonitorType.Thermistors:
					serializableDelegate = new ThermistorsMonitorActuatorDefinition();
					break;
				case MonitorType.State:
					serializableDelegate = new MonitorActuatorDefinition();
					break;
				case MonitorType.Group:
					serializableDelegate = new MonitorsActuatorsGroupDefinition();
					break;
				default:
					Logger.Log(LogLevel.Error, $"Unrecognized monitor type: {monitorType}");
					throw new InvalidOperationException($"Unrecognized monitor type: {monitorType}");
			}

			// A fresh reader over the buffered object is needed because the original reader has
			// already moved past it.
			serializer.Populate(jsonObject.CreateReader(), serializableDelegate);
			return serializableDelegate;
		}

		/// <summary>
		/// True for the interface itself and for any type that implements it.
		/// </summary>
		public override bool CanConvert(Type objectType)
		{
			return typeof(IMonitorActuatorDefinition).IsAssignableFrom(objectType);
		}

		public override bool CanWrite
		{
			get { return false; }
		}
		#endregion

		#region Private methods

		/// <summary>
		/// Matches the text against each enum member name, ignoring case, so "axis" gives
		/// MonitorType.Axis; numeric text such as "2" matches no name.
		/// </summary>
		private MonitorType GetMonitorType(string monitorTypeName)
		{
			foreach (object value in Enum.GetValues(typeof(MonitorType)))
			{
				if (string.Compare(monitorTypeName, Enum.GetName(typeof(MonitorType), value), StringComparison.InvariantCultureIgnoreCase) == 0)
				{
					return (MonitorType)value;
				}
			}

			// Unknown names, e.g. "Pressure", throw here before any object is created.
			throw new InvalidOperationException("Invalid monitor type: " + monitorTypeName);
		}

		#endregion

	}
}
