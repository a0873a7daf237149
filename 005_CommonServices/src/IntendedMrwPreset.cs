namespace Common.Services
{
    /// <summary>
    /// Represents Intended MRW Preset
    /// </summary>
    public enum IntendedMrwPreset
    {
        /// <summary>
        /// None is zero and means that no preset is intended.
        /// </summary>
        None,
        DenturesAndTemporaries,
        TrueDentTough,
        Standard,
        TrueDent
    }
}
