/*
 * Declares zipping of configuration from an output folder into a named archive, either returned as
 * bytes or saved.
 */
namespace Common.Business.Interfaces.Configuration
{
    public interface IConfigurationZipper
    {
        byte[] ZipConfiguration (string outFolder, string zipFileName);
        void ZipAndSaveConfiguration(string outFolder, string zipFileName);
    }
}
