namespace Common.DataAccess.Entities
{
    /// <summary>
    /// Represents a Parameter that used when sequence run
    /// </summary>
    public class Precondition : Entity
    {
        /// <summary>
        /// Gets or sets the name of the sequence.
        /// </summary>
        /// <value>
        /// The Sequence.
        /// </value>
        public string Sequence { get; set; }

        /// <summary>
        /// Gets or sets the Condition.
        /// </summary>
        /// <value>
        /// The Condition. 
        /// </value>
        public string Condition { get; set; }

        /// <summary>
        /// Gets or sets the parameter Type.
        /// </summary>
        /// <value>
        /// The parameter type.
        /// The type is represented as enum.
        /// 0 - float.
        /// 1 - integer.
        /// 2 - Boolean.
        /// 3 - string.
        /// </value>
        public int Type { get; set; }

        /// <summary>
        /// Gets or sets the units.
        /// </summary>
        /// <value>
        /// The units.
        /// The unit is represented as enum.
        /// </value>
        public int Units { get; set; }

        /// <summary>
        /// Held as a string; Type says how it is to be read.
        /// </summary>
        public string Value { get; set; }
    }
}
