namespace Common.Business
{
    /// <summary>
    /// Branch choices and logical combining items.
    /// </summary>
    public enum LogicItem
    {
        SelectTrueBranch,
        SelectFalseBranch,
        AND,
        OR,
        Change,
        Equal,
        And = AND,
        Or = OR,
        // The editors' and validators' names for the end of a rule chain: EvaluateBranches, NOTSET,
        // Empty and None take the chain's result, Not negates it.
        EvaluateBranches = SelectTrueBranch,
        NOTSET = SelectTrueBranch,
        Not = SelectFalseBranch,
        Empty = NOTSET,
        None = NOTSET
    }
}
