namespace Common.Business.Models
{
    /// <summary>Rows of PrintTravelData.AxisActivationData: the printhead radial and platter Z axes.</summary>
    public enum AxesNames
    {
        Head = PrintTravelData.AxisType.Radial,
        Platter = PrintTravelData.AxisType.Zrelative
    }

    /// <summary>Columns of a PrintTravelData.AxisActivationData row.</summary>
    public enum AxisTravelProperty
    {
        Move,
        Speed
    }

    /// <summary>Ids of the chamber environment sensors, also their slots in PrintTravelData.EnvironmentTemperature.</summary>
    public enum EnvironmentIds
    {
        ChamberBottomLeft,
        ChamberTopLeft
    }
}
