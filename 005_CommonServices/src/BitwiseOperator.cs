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
        And,
        AndEqual,
        BitwiseAnd,
        BitwiseOr,
        Or,
        OrEqual
    }
}
