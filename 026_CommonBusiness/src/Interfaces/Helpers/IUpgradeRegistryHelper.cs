/*
 * Declares storage of firmware upgrade state: the upgrade code, the stage, version strings per
 * firmware image type and option values. Firmware keys and Cyclone keys are deleted separately,
 * each by upgrade code.
 */
using Common.Hardware;

namespace Common.Business.Interfaces.Helpers;

public interface IUpgradeRegistryHelper
{
	void SetFirmwareUpgradeCode(uint code);
	void SetFirmwareUpgradeStage(int stage);
    void SetFirmwareVersionString(FirmwareImageType code, string version);
    string GetFirmwareVersionString(FirmwareImageType code);
	void DeleteFirmwareUpgradeKeys(uint code);
    void DeleteCycloneUpgradeKeys(uint code);

    int GetFirmwareUpgradeOptions();
	int GetFirmwareUpgradeStage();
    int GetCycloneUpgradeOptions();
}
