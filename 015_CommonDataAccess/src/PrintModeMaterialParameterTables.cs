using System.ComponentModel;

namespace Common.DataAccess
{
    /// <summary>
    /// Needed enumeration for work
    /// Contains list of Tables names in DB
    /// each value represents differ Table
    /// </summary>
    public enum PrintModeMaterialParameterTables
    {
        /// <summary>
        /// Mode material table
        /// </summary>
        [Description("Mode Material Table")]
        ModeMaterialTable,

        /// <summary>
        /// Print mode table
        /// </summary>
        [Description("Print Mode Table")]
        PrintModeTable,

        /// <summary>
        /// Materials table
        /// </summary>
        [Description("Materials Table")]
        MaterailsTable,

        /// <summary>
        /// Waveforma table
        /// </summary>
        [Description("Waveform Table")]
        WaveformTable,

        /// <summary>
        /// Calibration table
        /// </summary>
        [Description("Calibration Table")]
        CalibrationTable,

        /// <summary>
        /// Rule parameters table
        /// </summary>
        [Description("Rule Parameters Table")]
        RuleParametersTable
    }
}
