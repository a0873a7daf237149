/*
 * Declares the firmware update manager. It exposes flags for which board FPGA is being updated,
 * installer readiness and version lists, and progress values. It also declares the calls that run,
 * cancel and validate an update by upgrade code. An update arrives either as one packaged byte
 * buffer or as separate raw images per board, and both forms return a FirmwarePackageState. The
 * manager holds a settable error manager reference and reports through a property change event
 * that carries the value and through its own event args.
 */
using Common.Business.Interfaces.Operations;
using Common.Business.Interfaces.StateMachines;
using Common.Hardware.Interfaces;
using Common.Hardware.Interfaces.Printer;
using Common.Hardware.Interfaces.Resources;
using Common.Services;
using Common.Services.Interfaces;
using Common.Services.MTConnect;
using Jaldetia.Common.Utilities.Interfaces;
using System;
using System.Security.Cryptography;

namespace Common.Business.Interfaces.Managers;

public interface IFirmwareUpdateManager : IManager, IInitializable, IEnabled, IFirmwareUpdatePending
{
    bool CanUpdate { get; }

	IVersionResource FirmwareVersion { get; }

    bool IsUpdatingHeadboardFpga { get; }
    bool IsUpdatingSecondaryboardFpga { get; }
    bool IsUpdatingMainboardPlusFpga { get; }
    bool IsUpdatingMainboardFpga { get; }

    uint CompletedPackages { get; }

    IFirmwarePackager FirmwarePackager { get; }

    bool IsInstallerReadyToLaunch { get; }

    bool IsUsbInstallerReadyToLaunch { get; }

    IInstallerVersionInfo[] GetInstallerVersionsInfo();

    IInstallerVersionInfo[] GetUsbInstallerVersionsInfo();

    uint FirmwareUpdateProgressIndex { get; }

    void CompleteWithoutBoardsFlashCase();

    void LaunchInstaller(string commmandArgument);

    void RefreshInstalledVersions();

	FirmwarePackageState Update(uint upgradeCode, byte[] bytesBuffer);
    /// <summary>
    /// Every board image parameter is optional and defaults to null. The isGoldenOrOld flag travels
    /// with the upgrade code.
    /// </summary>
    FirmwarePackageState UpdateRaw(
        uint upgradeCode,
        bool isGoldenOrOld,
        byte[] mainboardPlusFpgaBytes = null,
        byte[] mainboardFpgaBytes = null,
        byte[] headboardFwBytes = null,
        byte[] headboardFpgaBytes = null,
        byte[] materialboardFpgaBytes = null,
        byte[] bootloaderBytes = null);
	void CancelUpdate();
	/// <summary>
	/// The result pairs a bool with a uint for the given upgrade code.
	/// </summary>
	Tuple<bool, uint> ValidateInstallation(uint code);
    IErrorManager ErrorManagerReference { set; get; }

	/// <summary>
	/// Gets when a property value changes.
	/// </summary>
	event EventHandler<PropertyChangedWithValueEventArgs> WithValuePropertyChanged;

	public event EventHandler<FirmwareUpdateManagerEventArgs> FirmwareUpdateManagerEventHandler;

	bool ExecuteSecondaryboardFpgaUpdate();
	void SetPendingFirmwareUpdate();

    void RunStartupSequence();

    void RegisterToPrinter();

    void DeleteCycloneUpgradeKeys(uint code);
}
