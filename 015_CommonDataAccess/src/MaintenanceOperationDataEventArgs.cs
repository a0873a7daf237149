/*
 * Carries maintenance operation data to event handlers as a JSON string, stored as given without
 * parsing.
 */
using System;


namespace Common.DataAccess
{
    public class MaintenanceOperationDataEventArgs : EventArgs
    {
        public MaintenanceOperationDataEventArgs(string jsonData)
        {
            JsonData = jsonData;
        }

        public string JsonData { get; set; }
    }
}
