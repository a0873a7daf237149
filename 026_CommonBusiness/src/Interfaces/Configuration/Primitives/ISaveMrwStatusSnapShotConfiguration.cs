namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the save MRW status snap shot primitive.
    /// </summary>
    public interface ISaveMrwStatusSnapShotConfiguration : IPrimitiveConfiguration
    {
        bool IsUpdateTypeBegin { get; set; }
    }
}
