/*
 * The target folder for the C2V export and whether it goes to USB.
 */
namespace Common.Business.Interfaces.Operations;

public interface IExportC2VFile
{
    #region //PropertyReferences

    string FolderPath { get; set; }
    bool ExportToUsb { get; set; }
    #endregion
}
