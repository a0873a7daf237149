/*
 * Ways of syncing firmware parameters between the database and the printer, each with a
 * Description text for display.
 */
using System.ComponentModel;

namespace Common.Business
{
    public enum SetParameterMode
    {
        [Description("Configure Parameter One By One")]
        ConfigureParameterOneByOne,

        [Description("Set Database To Printer Value For All FW Parameters")]
        SetDatabaseToPrinterValueForAllFwParameters,

        [Description("Set Printer To Database Value For All FW Parameters")]
        SetPrinterToDatabaseValueForAllFwParameters,

        [Description("Set Printer To Database Value For All Different FW Parameters and set IsForceRestart flag")]
        SetPrinterToDbValueForAllDifferentFwParametersAndForceRestart,
        /// <summary>
        /// Short alias sharing value 0 with ConfigureParameterOneByOne.
        /// </summary>
        ConfigureOneByOne = ConfigureParameterOneByOne
    }
}
