/*
 * Primitive exporting a C2V file to a folder path, with a flag for USB export.
 */
namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IExportC2VFileConfiguration : IPrimitiveConfiguration
    {
        string FolderPath { get; set; }
        bool ExportToUsb { get; set; }
    }
}
