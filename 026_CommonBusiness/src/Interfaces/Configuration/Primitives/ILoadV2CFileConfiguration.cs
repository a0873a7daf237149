/*
 * Primitive loading a V2C file from a folder path, with a flag for loading from USB.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface ILoadV2CFileConfiguration : IPrimitiveConfiguration
    {
        string FolderPath { get; set; }
        bool LoadFromUsb { get; set; }
    }
}
