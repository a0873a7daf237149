/*
 * Pairs a parameter name with the DominationRule applied to it; both stay settable after
 * construction.
 */
using Common.Services.Interfaces;

namespace Common.Services.Models
{
    public class RuleParameterData : IRuleParameterData
    {

        public RuleParameterData(string parameterName, DominationRule rule)
        {
            ParameterName = parameterName;
            Rule = rule;
        }
        #region IRuleParameterData Implementation
        public string ParameterName { get; set; }
        public DominationRule Rule { get; set; }
        #endregion
    }
}
