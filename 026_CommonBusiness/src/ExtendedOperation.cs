namespace Common.Business
{
    /// <summary>
    /// Logical and arithmetic operations; None means no operation.
    /// </summary>
    public enum ExtendedOperation
    {
        None,
        AND,
        OR,
        NOT,
        ADD,
        SUB,
        MPY,
        DIV
    }
}
