namespace Common.Business
{
    /// <summary>
    /// Ids of the environment sensors whose temperatures are published as internal and external.
    /// </summary>
    public enum HeaterTemperatureId
    {
        InternalTemperature = 0,
        ExternalTemperature = 4
    }
}
