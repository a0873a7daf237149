/*
 * Per-cartridge state with change notification: slot index, presence and authentication, license
 * and batch details, a load cell reading, a set of milligram weights and status flags.
 */
using System;
using System.ComponentModel;

namespace Common.Services.Interfaces
{
    public interface ICartridgeInfo : INotifyPropertyChanged
    {
        Int32 CartridgeIndex { get; set; }
        Boolean Active { get; set; }
        Boolean Present { get; set; }
        /// <summary>
        /// Authenticated has no setter while AuthenticationStatus does, so through this interface
        /// only the status can be assigned.
        /// </summary>
        Boolean Authenticated { get; }
        GmAuthenticationStatus AuthenticationStatus { get; set; }
        Boolean Enabled { get; set; }
        String LicenseName { get; set; }
        Int32 Id { get; set; }
        String SerialNumber { get; set; }
        DateTime ExpirationDate { get; set; }
        String BatchNumber { get; set; }
        UInt32 LoadCellAtoD { get; set; }
        /// <summary>
        /// All the Mg weights are Int32, so they top out at 2,147,483,647 mg, about 2,147 kg.
        /// </summary>
        Int32 WeightCounterMg { get; set; }
        Int32 CalculatedWeightMg { get; set; }
        Int32 NetWeightMg { get; set; }
        Int32 NetWeightForWizardMg { get; set; }
        Int32 InitialWeightMg { get; set; }
        Int32 LeftoverWeightMg { get; set; }
        Int32 SelfWeightMg { get; set; }
        Int32 ExtraWeightMg { get; set; }
        CartridgeErrorStatus CartridgeStatus { get; set; }
        /// <summary>
        /// IsExpected, IsAlmostExpired, IsUnlicensed and IsAlmostEmpty are read-only here, while
        /// the other Is flags can be set through the interface.
        /// </summary>
        Boolean IsExpected { get; }
        Boolean IsExpired { get; set; }
        Boolean IsAlmostExpired { get; }
        Boolean IsUnlicensed { get; }
        Boolean IsAlmostEmpty { get; }
        Boolean IsCalibrated { get; set; }
        Boolean IsLoadCellDisconnected { get; set; }
        String ExpectedMaterial { get; set; }
        Boolean IsMaterialAmountForWizard { get; set; }
        Boolean ActiveChannel { get; set; }
        Boolean IsSuspicious { get; set; }
        Boolean FillingTimeoutDetected { get; set; }
        DateTime LastLoadcellUpdate { get; set; }
        UInt32 UsageGroup { get; set; }
    }
}
