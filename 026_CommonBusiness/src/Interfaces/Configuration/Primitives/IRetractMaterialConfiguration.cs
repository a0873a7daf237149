namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the retract material primitive.
    /// </summary>
    public interface IRetractMaterialConfiguration : IPrimitiveConfiguration
    {
        int NumSteps { get; set; }
        int Channel { get; set; }
    }
}
