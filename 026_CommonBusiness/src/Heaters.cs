using System.ComponentModel;

namespace Common.Business
{
    /// <summary>
    /// Heater enumeration
    /// </summary>
    public enum Heaters
    {
        /// <summary>
        /// Block heater 0
        /// </summary>
        [Description("Block Heater 0")]
        BlockHeater0,

        /// <summary>
        /// Blockheater 1
        /// </summary>
        [Description("Block Heater 1")]
        BlockHeater1,

        /// <summary>
        /// Preheater
        /// </summary>
        [Description("PreHeater")]
        PreHeater,

        /// <summary>
        /// Print head heater 0
        /// </summary>
        [Description("Print Head Heater 0")]
        PrintHeadHeater0,

        /// <summary>
        /// Print head heater 1
        /// </summary>
        [Description("Print Head Heater 1")]
        PrintHeadHeater1,

        /// <summary>
        /// Print head heater 2
        /// </summary>
        [Description("Print Head Heater 2")]
        PrintHeadHeater2,

        /// <summary>
        /// Print head heater 3
        /// </summary>
        [Description("Print Head Heater 3")]
        PrintHeadHeater3,

        /// <summary>
        /// Print head heater 4
        /// </summary>
        [Description("Print Head Heater 4")]
        PrintHeadHeater4,

        /// <summary>
        /// Print head heater 5
        /// </summary>
        [Description("Print Head Heater 5")]
        PrintHeadHeater5
    }
}
