/*
 * Maintenance data record whose display text is an alert name, which can be set directly, taken
 * from an Error, or read back from JSON.
 */
using Common.Business.Interfaces.Models;
using Common.Services.Errors;
using Common.Utilities;
using Newtonsoft.Json;

namespace Common.Business.Models
{
    public class AlertMaintenanceData : MaintenanceDataBase, IAlertMaintenanceData
    {
        /// <summary>
        /// The compiler picks this constructor for a call with no arguments, because it needs no
        /// optional argument filled in.
        /// </summary>
        public AlertMaintenanceData()
        {
        }

        /// <summary>
        /// Keeps the error's ShortName even when it is empty, and uses the snake-case form of
        /// Description only when ShortName is null. A null error, or a null or empty Description,
        /// leaves Name null.
        /// </summary>
        public AlertMaintenanceData(Error error = null)
        {
            if (error != null)
            {
                Name = error.ShortName;
                if (Name == null)
                {
                    if (!string.IsNullOrEmpty(error.Description))
                    {
                        Name = SnakeCaseConverter.StringToSnakeCase(error.Description);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the JSON as a SequenceMaintenanceData and copies only its Name, so any other
        /// fields are dropped.
        /// </summary>
        public AlertMaintenanceData(string json)
        {
            var deserialized = JsonConvert.DeserializeObject<SequenceMaintenanceData>(json);
            Name = deserialized.Name;
        }

        public string Name
        {
            get; set;
        }

        public override string DisplayData => Name;
    }
}
