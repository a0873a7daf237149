/*
 * Declares C2V export and V2C loading by file path, each reporting success as a bool.
 */
namespace Common.Business.Interfaces.Helpers;

public interface IHaspDonglePackageHelper
{
    bool ExportC2VFile(string filepath);
    bool LoadV2CFile(string filepath);
    void UpdateV2CLoadStatus(bool status);
}
