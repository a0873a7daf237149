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
        EvaluateBranches,
        NOTSET,
        Not,
        Change,
        Equal,
        And = AND,
        Or = OR,
        Empty = NOTSET,
        None = NOTSET
    }
}
