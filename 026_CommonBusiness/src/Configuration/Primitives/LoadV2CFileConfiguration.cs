using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;
using static Common.Hardware.Configuration.VersionedConfiguration;
using Common.Utilities.Helpers;

namespace Common.Business.Configuration.Primitives
{
    /// <summary>
    /// Primitive configuration class to load v2c file.
    /// </summary>
    /// <seealso cref="Common.Business.Configuration.Operation.OperationConfiguration" />
    /// <seealso cref="Common.Business.Interfaces.Configuration.Primitives.ILoadV2CFileConfiguration" />
    sealed public class LoadV2CFileConfiguration : OperationConfiguration, ILoadV2CFileConfiguration
    {
        /// <summary>
        /// Schema version for V2C file loading, passed to OperationConfiguration.
        /// </summary>
        private static readonly Version Version = new Version(1, 0);

        /// <summary>
        /// Get or sets the folder path.
        /// </summary>
        public string FolderPath { get; set;}

        /// <summary>
        /// Gets or sets a bool to load from usb path or not.
        /// </summary>
        /// <value><c>true</c> to load from the usb path; otherwise, <c>false</c>.</value>
        public bool LoadFromUsb { get; set;}

        /// <summary>
        ///     Initializes a new instance of the <see cref="LoadV2CFileConfiguration" /> class.
        /// </summary>
        public LoadV2CFileConfiguration() : base(Version, OperationPrimitive.LoadV2CFile.ToString(), 1, -1)
        {
            // Only the primitive is set here. FolderPath stays null and LoadFromUsb stays false
            // until they are assigned.
            Primitive = OperationPrimitive.LoadV2CFile;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadV2CFileConfiguration" /> class.
        /// </summary>
        /// <param name="alias">The alias.</param>
        /// <param name="index">The index.</param>
        /// <param name="nextOperationIndex">Next operation index.</param>
        /// <param name="folderPath">The folder path.</param>
        /// <param name="loadFromUSB">Whether to load from the usb path.</param>
        public LoadV2CFileConfiguration(string alias, int index, int nextOperationIndex, string folderPath,bool loadFromUSB) : base(Version, alias, index, nextOperationIndex)
        {
            // The primitive is set in the body because this base constructor does not take it.
            Primitive = OperationPrimitive.LoadV2CFile;
            // The path is stored as given. Null or empty is not rejected here, and no IsValid
            // override checks it.
            FolderPath = folderPath;
            // Stored alongside the folder path, which is kept whatever this flag holds.
            LoadFromUsb = loadFromUSB;
        }
    }
}
