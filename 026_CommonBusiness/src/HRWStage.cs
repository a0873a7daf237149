/*
 * Stages of the HRW flow, from Init (0) to CloseRecord (5).
 */
namespace Common.Business
{
    public enum HRWStage
    {
        Init,
        SelectHeadsToReplace,
        CheckInstalledHeads,
        BeforeShutdown,
        SaveInstalledHeadsData,
        CloseRecord
    }
}
