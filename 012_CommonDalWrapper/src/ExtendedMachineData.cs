namespace Common.DalWrapper
{
    /// <summary>
    /// includes non-mandatory machine fields
    /// </summary>
    public class ExtendedMachineData
    {
        /// <summary>
        /// The array length is not fixed here; callers must check it before indexing.
        /// </summary>
        public float[] TrayDimensions { get; set; }

        public float PrintHeadSpanAngle { get; set; }

        public float CommDelay { get; set; }
    }
}
