/*
 * Holds a firmware system-status timestamp and two flags. The properties are get-only, so the
 * values fixed at construction cannot change.
 */
namespace Common.Business.ManagersArgs
{
    class ManagerArgsFwSystemStatusTimeStamp : ManagerArgsBase
    {
        public uint FwSystemStatusTimeStamp { get; }
        public bool IsFwTimestampSupported { get; }
        public bool IsUpgradeStage { get; }

        public ManagerArgsFwSystemStatusTimeStamp(uint fwSystemStatusTimeStamp, bool isFwTimestampSupported, bool isUpgradeStage)
        {
            FwSystemStatusTimeStamp = fwSystemStatusTimeStamp;
            IsFwTimestampSupported = isFwTimestampSupported;
            IsUpgradeStage = isUpgradeStage;
        }
    }
}
