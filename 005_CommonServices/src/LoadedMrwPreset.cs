using System;

namespace Common.Services
{
    /// <summary>
    /// Represents Loaded MRW Preset
    /// </summary>
    [Flags]
    public enum LoadedMrwPreset
    {
        /// <summary>
        /// General is zero, so with these flags General means that no other preset bit is set.
        /// </summary>
        General = 0,
        TrueDent = 1,
        TrueDentTough = 2,
    }
}
