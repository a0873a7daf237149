/*
 * Numbers calibration data items: per-channel printhead Vpp and drop weight for six channels, then
 * densitometer calibration values and a second set of drop-weight items.
 */
namespace Common.Services
{
    public enum CalibrationDataType
    {
        PrintheadVppCh0 = 0,
        PrintheadVppCh1 = 1,
        PrintheadVppCh2 = 2,
        PrintheadVppCh3 = 3,
        PrintheadVppCh4 = 4,
        PrintheadVppCh5 = 5,
        /// <summary>
        /// The explicit 6 starts the drop-weight block and later members count up by one, so
        /// DensitometerCalBlackX is 12 and PrintHeadDropWeight5 is 23.
        /// </summary>
        PrintheadDropWeightCh0 = 6,
        PrintheadDropWeightCh1,
        PrintheadDropWeightCh2,
        PrintheadDropWeightCh3,
        PrintheadDropWeightCh4,
        PrintheadDropWeightCh5,
        DensitometerCalBlackX,
        DensitometerCalBlackY,
        DensitometerCalSum,
        DensitometerCalWhiteX,
        DensitometerCalWhiteY,
        DensitometerCalWhiteZ,
        PrintHeadDropWeight0,
        PrintHeadDropWeight1,
        PrintHeadDropWeight2,
        PrintHeadDropWeight3,
        PrintHeadDropWeight4,
        PrintHeadDropWeight5
    }
}
