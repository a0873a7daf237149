/*
 * The path to check and whether it is looked up on a USB drive.
 */
namespace Common.Business.Interfaces.Operations;

public interface IFileExists
{
    #region //PropertyReferences

    bool OnUsbDrive { get; set; }
    string FilePath { get; set; }

    #endregion //PropertyReferences
}
