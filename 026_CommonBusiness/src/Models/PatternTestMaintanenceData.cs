/*
 * Extends sequence maintenance data with a list of pattern test results and renders them as
 * display text.
 */
using Common.Business.Interfaces.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Common.Business.Models
{
    public class PatternTestMaintanenceData : SequenceMaintenanceData, IPatternTestMaintenanceData
    {
        public PatternTestMaintanenceData(string name, Guid guid, TimeSpan printTime, TimeSpan systemOnTime)
            : base(name, guid, printTime, systemOnTime)
        {
        }

        public IList<IPatternTestData> PatternTestData { get; set; }

        /// <summary>
        /// Builds the name header, then one new line per result. For example, Name "Run" with
        /// results 3 and 0 gives "Run PatternTestData", then " MissingNozzlesAndMissmatchMaterials
        /// :3 ", then the same line for 0. A null list throws when it is enumerated.
        /// </summary>
        public override string DisplayData
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.Append($"{Name} PatternTestData");

                foreach (var patternTestData in PatternTestData)
                {
                    StringBuilder newBuilder = new StringBuilder();
                    newBuilder.AppendLine();
                    newBuilder.Append($" MissingNozzlesAndMissmatchMaterials :{patternTestData.MissingNozzlesAndMissmatchMaterials} ");
                    builder.Append(newBuilder); 
                }
                return builder.ToString();
            }

        }
    }
}
