/*
 * Holds where a C2V file export goes: a folder path and a flag for exporting to USB. Both
 * constructors pass version 1.0 and set the ExportC2VFile primitive.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class ExportC2VFileConfiguration : OperationConfiguration, IExportC2VFileConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public string FolderPath { get; set; }

        public bool ExportToUsb { get; set; }

        public ExportC2VFileConfiguration()
            : base(Version, OperationPrimitive.ExportC2VFile.ToString(), 1, -1)
        {
            // FolderPath is left null and ExportToUsb false here.
            this.Primitive = OperationPrimitive.ExportC2VFile;
        }

        /// <summary>
        /// folderPath is stored as given, including null or empty values.
        /// </summary>
        public ExportC2VFileConfiguration(string alias, int index, int nextOperationIndex, string folderPath, bool exportToUsb)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.ExportC2VFile;
            this.FolderPath = folderPath;
            this.ExportToUsb = exportToUsb;
        }
    }
}
