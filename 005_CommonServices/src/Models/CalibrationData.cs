/*
 * Holds per-channel print head Vpp and drop weight arrays along with a name and a Vpp minimum and
 * maximum. GetVpp and GetDropWeight index straight into those arrays with no checks.
 */
using Common.Services.Interfaces;


namespace Common.Services.Models
{
    public class CalibrationData : ICalibrationData
    {
        /// <summary>
        /// Only the parameterless constructor uses this, giving each array six slots.
        /// </summary>
        private const int MAX_CHANNEL_NUM = 6;

        public CalibrationData()
        {
            PrintHeadVppArr = new float[MAX_CHANNEL_NUM];
            PrintheadDropWeightArr = new float[MAX_CHANNEL_NUM];
            MinPrintHeadVppValue = 0;
            MaxPrintHeadVppValue = 0;
        }

        /// <summary>
        /// Both arrays get numChannels slots; a negative count throws, and zero gives empty arrays.
        /// </summary>
        public CalibrationData(int numChannels)
        {
            PrintHeadVppArr = new float[numChannels];
            PrintheadDropWeightArr = new float[numChannels];
            MinPrintHeadVppValue = 0;
            MaxPrintHeadVppValue = 0;
        }

        public string Name { get; set; }
        public float[] PrintHeadVppArr { get; set; }
        public float[] PrintheadDropWeightArr { get; set; }
        public float MinPrintHeadVppValue { get; set; }
        public float MaxPrintHeadVppValue { get; set; }

        /// <summary>
        /// An index outside the current array throws IndexOutOfRangeException; after the
        /// parameterless constructor, channels 0 to 5 are valid.
        /// </summary>
        public float GetVpp(int ch) => PrintHeadVppArr[ch];
        public float GetDropWeight(int ch) => PrintheadDropWeightArr[ch];
    }
}
