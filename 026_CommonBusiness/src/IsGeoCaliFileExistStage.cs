/*
 * Stages 1 and 2 take the values 0 and 1, one below their prefixes.
 */
namespace Common.Business
{
    public enum IsGeoCaliFileExistStage
    {
        Stage_1_IsGeoCalibFileExistInFolder,
        Stage_2_IsGeoCalibFileBigDeviation
    }
}
