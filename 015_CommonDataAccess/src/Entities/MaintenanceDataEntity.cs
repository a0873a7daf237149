/*
 * Records one maintenance action: action and status as ints, start and end times, an alert code,
 * and JSON data whose kind JsonType names.
 */
using System;
using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities
{
    public class MaintenanceDataEntity : Entity
    {
        public int Action { get; set; }
        public DateTime StartDateTime { get; set; }
        public DateTime EndDateTime { get; set; }
        public int Status { get; set; }
        public long Alert { get; set; }
        public string JsonType { get; set; }
        public string JsonData { get; set; }
    }
}
