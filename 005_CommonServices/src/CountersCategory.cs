/*
 * Groups counters into categories numbered 0 to 16, with negative values for none and unknown.
 */
namespace Common.Services
{
    /// <summary>
    /// Represents counter category
    /// </summary>
    public enum CountersCategory
    {
        /// <summary>
        /// The sentinels are negative so they never collide with a real category number.
        /// </summary>
        Unknown = -2,
        None = -1,                      
        InternalUse = 0,                
        PrinterInformation = 1,
        CuringModule = 2,
        ServiceStation = 3,
        PatternTest = 4,
        Cleaning = 5,
        AirFilterExternal = 6,          
        RollerModule = 7,               
        PreventiveMaintenance = 8,
        PrintHeadsInformation = 9,      
        BlockMaterials = 10,            
        MaterialFilter = 11,            
        PrintHeadWeightCalibration = 12,
        CartridgeWeightCalibration = 13,    
        ResinPumps = 14,               
        WastePump = 15,                 
        GeneralInformation = 16,        
        /// <summary>
        /// Sits one past GeneralInformation (16), so the real categories are exactly the values
        /// from 0 up to but not including this one.
        /// </summary>
        CountersCategoryLast = 17,
    }
}
