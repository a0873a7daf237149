namespace Common.Services
{
    public enum ArrivedInstallationFileVerion
    {
        /// <summary>
        /// Values are explicit, and each product has an old, current and new trio of values.
        /// </summary>
        IsOldCycloneVersion = 0,
        IsCurrentCycloneVersion = 1,
        IsNewCycloneVersion = 2,
        IsOldJobManagerVersion = 3,
        IsCurrentJobManagerVersion = 4,
        IsNewJobManagerVersion = 5,
    }
}
