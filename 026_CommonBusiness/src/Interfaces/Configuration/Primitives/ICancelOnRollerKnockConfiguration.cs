namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the cancel on roller knock primitive.
    /// </summary>
    public interface ICancelOnRollerKnockConfiguration : IAxisMoveConfiguration
    {
        int MaxRollerKnocks { get; set; }
    }
}
