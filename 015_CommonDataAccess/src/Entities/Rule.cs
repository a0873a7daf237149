using Common.DataAccess.Entities;

namespace Common.DataAccess.Entities
{
    /// <summary>
    /// Represents a Rule between some parameters in the DB
    /// </summary>
    public class Rule : Entity
    {
        /// <summary>
        /// Parameters belong to a rule through RuleParameter rows that carry its RuleId.
        /// </summary>
        public string Name { get; set; }
    }
}
