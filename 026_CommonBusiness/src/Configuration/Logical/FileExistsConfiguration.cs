/*
 * Defines a conditional step that names a file by FilePath and an OnUsbDrive flag and stores the
 * true and false targets in the base branch indices. The parameterless constructor sets a default
 * title and prompt. The full constructor keeps whatever is passed, which is null by default.
 */
using System;

namespace Common.Business.Configuration.Logical
{
  using Common.Business.Interfaces.Configuration.Logical;
  using Common.Business.Operations;

  public sealed class FileExistsConfiguration : ConditionalConfigurationBase, IFileExistsConfiguration
    {
        #region StaticFields

        private static readonly Version Version = new Version(1, 0);

        #endregion

        #region Public Properties

        public bool OnUsbDrive { get; set; }

        public string FilePath { get; set; }

        #endregion

        #region Constructors and Destructors

        public FileExistsConfiguration() : base(Version, OperationPrimitive.FileExists)
        {
            this.Title = "FileExists";
            this.Prompt = "FileExists?";
        }

        /// <summary>
        /// IsValid is inherited and does not look at FilePath, so an empty path still counts as
        /// valid when the indices are.
        /// </summary>
        public FileExistsConfiguration(bool onUsbDrive, string filePath, string alias, int index = 1, int trueIndex = -1, int falseIndex = -1, string title = null, string prompt = null)
            : base(Version, OperationPrimitive.FileExists, alias, index, trueIndex, falseIndex, title, prompt)
        {
            this.OnUsbDrive = onUsbDrive;
            this.FilePath = filePath;
        }

        #endregion
    }
}
