/*
 * A plan parser that returns travels as JSON tokens, and the matching bin file names, from a given
 * travel id onward.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;

namespace Common.Business.Interfaces.Models.PrintJobs
{
    public interface ITravelPlanParser : IPlanParser
    {
        IList<JToken> GetTravels(int firstTravelId);
        IList<string> GetBinFiles(int firstTravelId);
        bool IsRepetitiveTravels();
    }
}
