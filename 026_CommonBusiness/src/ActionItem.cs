/*
 * Lists comparison, logic and device action kinds in one enumeration, numbered by declaration
 * order from zero.
 */
namespace Common.Business
{
    public enum ActionItem
    {
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThan,
        IsLessThan,
        IsTrue,
        IsFalse,
        ValueChanged,
        GreaterThanOrEqual,
        LessThanOrEqual,
        And,
        True,
        False,
        Unset,
        Reset,
        Configure,
        Calibrate,
        ON,
        OFF,
        BitValue,
        Write,
        /// <summary>
        /// Aliases share the value of the member they name, so Equals and IsEqualTo are equal.
        /// </summary>
        Equals = IsEqualTo,
        NotEquals = IsNotEqualTo,
        GreaterThan = IsGreaterThan,
        LessThan = IsLessThan
    }
}
