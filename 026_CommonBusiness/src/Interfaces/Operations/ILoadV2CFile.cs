/*
 * The source folder for loading a V2C file and whether it comes from USB.
 */
namespace Common.Business.Interfaces.Operations;

public interface ILoadV2CFile
{
    #region //PropertyReferences

    string FolderPath { get; set; }
    bool LoadFromUsb { get; set; }
    #endregion
}
