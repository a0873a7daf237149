/*
 * Conditional operation checking a file path, with a flag for looking on a USB drive.
 */
using Common.Business.Interfaces.Configuration.Operation;

namespace Common.Business.Interfaces.Configuration.Logical
{
    public interface IFileExistsConfiguration : IConditionalConfiguration
    {
        bool OnUsbDrive { get; set; }
        string FilePath { get; set; }
    }
}
