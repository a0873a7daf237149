namespace JobManager.SlicerWrapper.Utils
{
    /// <summary>
    /// Printer models by machine type id (tblLovMachine.machineType of the server database).
    /// </summary>
    public enum PrinterType
    {
        /// <summary>
        /// PathsProviderFactory tests these values: a new 26xx or 27xx entry becomes J55
        /// automatically, but a new 28xx one does not.
        /// </summary>
        J55_2631 = 2631,
        J55_2632 = 2632,
        J55_2633 = 2633,
        J55_2635 = 2635,
        J55_2636 = 2636,
        J55_2637 = 2637,
        J55_2730 = 2730,
        J55_2731 = 2731,
        J55_2732 = 2732,
        J55_2733 = 2733,
        J55_2830 = 2830,
        /// <summary>
        /// Enum.IsDefined in PathsProviderFactory rejects any id not listed here, so new models
        /// must be added.
        /// </summary>
        Model_2000 = 2000,
        Model_2002 = 2002,
        Model_2010 = 2010,
        Model_2015 = 2015,
        Model_2016 = 2016,
        Model_2017 = 2017,
        Model_2063 = 2063,
        Model_2073 = 2073,
        Model_2083 = 2083,
        Model_2100 = 2100,
        Model_2257 = 2257,
        Model_2258 = 2258,
        Model_2261 = 2261,
        Model_2269 = 2269,
        Model_2279 = 2279,
        Model_2280 = 2280,
        Model_2282 = 2282,
        Model_2290 = 2290,
        Model_4100 = 4100,
        Model_8260 = 8260,
        Model_8283 = 8283,
        Model_8350 = 8350,
        Model_8460 = 8460,
        Model_8490 = 8490,
        Model_8504 = 8504
    }
}
