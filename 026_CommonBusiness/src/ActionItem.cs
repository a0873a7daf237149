namespace Common.Business
{
    /// <summary>
    /// Comparisons a condition can apply to a value.
    /// </summary>
    public enum ActionItem
    {
        IsEqualTo,
        IsNotEqualTo,
        IsGreaterThan,
        IsLessThan,
        IsTrue,
        IsFalse,
        ValueChanged
    }
}
