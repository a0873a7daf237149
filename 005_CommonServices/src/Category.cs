namespace Common.Services
{
    /// <summary>
    /// This enum is used by our database, it returns the cathegory of a certain alert
    /// </summary>
    public enum Category
    {
        /// <summary>
        /// The negative values keep the two sentinels apart from the real categories.
        /// </summary>
        None = -1,
        Unknown = -2,
        /// <summary>
        /// Real categories use steps of 1000, and the 14000 step is not used.
        /// </summary>
        Development = 1000,
        Environment = 2000,
        Maintenance = 3000,
        MaterialDeliverySystem = 4000,
        Mechanical = 5000,
        System = 6000,
        Printheads = 7000,
        Geometry = 8000,
        Configuration = 9000,
        ScheduledAlert = 10000,
        Studio = 11000,
        Calibration = 12000,
        Internal = 13000,
        SystemPower = 15000,
        Alert = 16000,
        All = 17000,
        Base = 18000,
        DynamicData = 19000,
        Misc = 20000,
        Service = 21000
    }
}
