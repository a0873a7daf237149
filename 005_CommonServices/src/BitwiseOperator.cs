namespace Common.Services
{
    /// <summary>
    /// This enum is used to validate the error bit we recieve in the eror class, to make sure we don't have unhandled bits
    /// </summary>
    public enum BitwiseOperator
    {
        /// <summary>
        /// OR is zero and is therefore the default operator.
        /// </summary>
        OR,
        AND,
        /// <summary>
        /// Other files' names for the two operators, by what the preconditions mask callers pass:
        /// a condition's own bit to set it, its complement to clear it (PrintManager.PrinterUpdates.cs passes the
        /// bit as And and the complement as Or).
        /// </summary>
        OrEqual = OR,
        BitwiseOr = OR,
        And = OR,
        AndEqual = AND,
        BitwiseAnd = AND,
        Or = AND
    }
}
