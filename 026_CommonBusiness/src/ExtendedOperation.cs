namespace Common.Business
{
    /// <summary>
    /// Logic and arithmetic operations with None at 0; the mixed-case names after Equals are
    /// aliases, and both Sub and Subtract equal SUB.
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
        DIV,
        Increment,
        Decrement,
        Negate,
        Toggle,
        Equals,
        And = AND,
        Or = OR,
        Not = NOT,
        Add = ADD,
        Sub = SUB,
        Subtract = SUB,
        Mult = MPY,
        Multiply = MPY,
        Div = DIV,
        Divide = DIV
    }
}
