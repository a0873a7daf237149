namespace Common.Business.Interfaces.Configuration.Primitives
{
    /// <summary>
    /// Settings of the save data to zip file primitive.
    /// </summary>
    public interface ISaveDataToZipFileConfiguration : IPrimitiveConfiguration
    {
    }
}
