namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the cancel on travel ID mismatch primitive.
    /// </summary>
    public interface ICancelOnTravelIdMismatchConfiguration : IPrimitiveConfiguration
    {
        int MaxTravelIdMismatches { get; set; }
    }
}
