namespace Common.Business
{
    /// <summary>
    /// Keys of PrintJobHelper.ActionsAfterPedestalCompletedDictionary.
    /// </summary>
    public enum ActionAfterPedestalCompleted : byte
    {
        GcCleaning = 0
    }
}
