namespace Common.DataAccess.Entities
{
    /// <summary>
    /// Per-channel calibration for six printheads, channels 0 to 5. Each property comment numbers
    /// the printheads from 1, so Ch0 is printhead 1.
    /// </summary>
    public class CalibrationBase : Entity
    {
        /// <summary>
        /// Calibration file meaningful name
        /// </summary>
        public string Name { get; set; }
        
        /// <summary>
        /// Number: Printhead 1 VPP (Units: A)
        /// </summary>
        public float PrintheadVppCh0 { get; set; }
        /// <summary>
        /// Number: Printhead 2 VPP (Units: A)
        /// </summary>
        public float PrintheadVppCh1 { get; set; }
        /// <summary>
        /// Number: Printhead 3 VPP (Units: A)
        /// </summary>
        public float PrintheadVppCh2 { get; set; }
        /// <summary>
        /// Number: Printhead 4 VPP (Units: A)
        /// </summary>
        public float PrintheadVppCh3 { get; set; }
        /// <summary>
        /// Number: Printhead 5 VPP (Units: A)
        /// </summary>
        public float PrintheadVppCh4 { get; set; }
        /// <summary>
        /// Number: Printhead 6 VPP (Units: A)
        /// </summary>
        public float PrintheadVppCh5 { get; set; }

        /// <summary>
        /// Number: Printhead 1 Drop Weight (Units: nanogram)
        /// </summary>
        public float PrintheadDropWeightCh0 { get; set; }
        /// <summary>
        /// Number: Printhead 2 Drop Weight (Units: nanogram)
        /// </summary>
        public float PrintheadDropWeightCh1 { get; set; }
        /// <summary>
        /// Number: Printhead 3 Drop Weight (Units: nanogram)
        /// </summary>
        public float PrintheadDropWeightCh2 { get; set; }
        /// <summary>
        /// Number: Printhead 4 Drop Weight (Units: nanogram)
        /// </summary>
        public float PrintheadDropWeightCh3 { get; set; }
        /// <summary>
        /// Number: Printhead 5 Drop Weight (Units: nanogram)
        /// </summary>
        public float PrintheadDropWeightCh4 { get; set; }
        /// <summary>
        /// Number: Printhead 6 Drop Weight (Units: nanogram)
        /// </summary>
        public float PrintheadDropWeightCh5 { get; set; }
    }
}
