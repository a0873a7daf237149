namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the enable heater primitive.
    /// </summary>
    public interface IEnableHeaterConfiguration : IPrimitiveConfiguration
    {
        Heaters HeaterId { get; set; }
        bool IsEnabled { get; set; }
        bool DisableAllOtherHeaters { get; set; }
    }
}
