/*
 * Wraps one ICartridgeInfo as maintenance data and renders it through DisplayData as a single line
 * of space-separated Key: value pairs in a fixed order. The ICartridgeInfo constructor rejects
 * null, while the parameterless constructor leaves CartridgeInfo unset until a caller assigns it.
 */
using System;
using System.Globalization;
using System.Text;

using Common.Business.Interfaces.Models;
using Common.Services.Interfaces;

namespace Common.Business.Models
{
    public class CartridgeMaintenanceData : MaintenanceDataBase, ICartridgeMaintenanceData
    {
        public CartridgeMaintenanceData()
        {
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="cartridgeInfo">the cartridge info for the maintenance data</param>
        public CartridgeMaintenanceData(ICartridgeInfo cartridgeInfo)
        {
            // Rejecting null here means an instance built through this constructor starts with a
            // non-null CartridgeInfo for DisplayData to read.
            if (cartridgeInfo == null) throw new ArgumentNullException(nameof(cartridgeInfo));
            CartridgeInfo = cartridgeInfo;
        }

        public ICartridgeInfo CartridgeInfo { get; set; }

        /// <summary>
        /// Reads CartridgeInfo on every access, so the text always shows the wrapped object's
        /// current values. If CartridgeInfo is null, this throws NullReferenceException.
        /// </summary>
        public override string DisplayData
        {
            get
            {
                StringBuilder cartridgeInfoStringBuilder = new StringBuilder();
                cartridgeInfoStringBuilder.Append("Cartridge Info: ");

                cartridgeInfoStringBuilder.Append($"Cartridge: {CartridgeInfo.CartridgeIndex} ");
                // bool.ToString gives True or False, and lowering it makes the output read
                // Authenticated: true rather than Authenticated: True.
                cartridgeInfoStringBuilder.Append($"Authenticated: {CartridgeInfo.Authenticated.ToString().ToLower()} ");
                // String values are quoted and a null becomes an empty pair of quotes, so a
                // missing name prints as Name: "".
                cartridgeInfoStringBuilder.Append($"Name: \"{CartridgeInfo.LicenseName ?? string.Empty}\" ");
                cartridgeInfoStringBuilder.Append($"Id: {CartridgeInfo.Id.ToString()} ");
                cartridgeInfoStringBuilder.Append($"CartridgeStatus: {CartridgeInfo.CartridgeStatus.ToString()} ");
                cartridgeInfoStringBuilder.Append($"Active: {CartridgeInfo.Active.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"Present: {CartridgeInfo.Present.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"Enabled: {CartridgeInfo.Enabled.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"Expected: {CartridgeInfo.IsExpected.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"Expired: {CartridgeInfo.IsExpired.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"IsAlmostExpired: {CartridgeInfo.IsAlmostExpired.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"Unlicensed: {CartridgeInfo.IsUnlicensed.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"AlmostEmpty: {CartridgeInfo.IsAlmostEmpty.ToString().ToLower()} ");
                cartridgeInfoStringBuilder.Append($"WeightCounterMg: {CartridgeInfo.WeightCounterMg.ToString()} ");
                cartridgeInfoStringBuilder.Append($"CalculatedWeightMg: {CartridgeInfo.CalculatedWeightMg.ToString()} ");
                cartridgeInfoStringBuilder.Append($"NetWeightMg: {CartridgeInfo.NetWeightMg.ToString()} ");
                cartridgeInfoStringBuilder.Append($"NetWeightForWizardMg: {CartridgeInfo.NetWeightForWizardMg.ToString()} ");
                cartridgeInfoStringBuilder.Append($"SerialNumber: \"{CartridgeInfo.SerialNumber ?? string.Empty}\" ");
                cartridgeInfoStringBuilder.Append($"BatchNumber: \"{CartridgeInfo.BatchNumber ?? string.Empty}\" ");
                cartridgeInfoStringBuilder.Append($"LoadCellAtoD: {CartridgeInfo.LoadCellAtoD.ToString()} ");
                cartridgeInfoStringBuilder.Append($"InitialWeightMg: {CartridgeInfo.InitialWeightMg.ToString()} ");
                cartridgeInfoStringBuilder.Append($"LeftoverWeightMg: {CartridgeInfo.LeftoverWeightMg.ToString()} ");
                cartridgeInfoStringBuilder.Append($"SelfWeightMg: {CartridgeInfo.SelfWeightMg.ToString()} ");
                // Uses the short date pattern of the current culture, so the same date prints
                // differently per locale; a default DateTime prints as 1/1/0001 under en-US.
                cartridgeInfoStringBuilder.Append($"ExpirationDate: \"{CartridgeInfo.ExpirationDate.ToString("d", CultureInfo.CurrentCulture)}\" ");
                cartridgeInfoStringBuilder.Append($"ExtraWeightMg: {CartridgeInfo.ExtraWeightMg.ToString()} ");

                // Every pair, the last one included, ends with a space, so the result has a
                // trailing space.
                return cartridgeInfoStringBuilder.ToString();
            }

        }
    }
}
