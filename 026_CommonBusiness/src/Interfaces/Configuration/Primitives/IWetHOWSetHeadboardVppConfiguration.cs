namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the wet HOW set headboard VPP primitive.
    /// </summary>
    public interface IWetHOWSetHeadboardVppConfiguration : ISetHeadboardVppConfiguration
    {
    }
}
