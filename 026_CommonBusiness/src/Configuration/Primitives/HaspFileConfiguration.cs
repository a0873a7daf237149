/*
 * Holds the HASP file action to perform, together with a version string and a serial string that
 * were entered. Both constructors pass version 1.0 and set the HaspFile primitive.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public sealed class HaspFileConfiguration : OperationConfiguration, IHaspFileConfiguration
    {
        private static readonly Version Version = new Version(1, 0);

        public HaspFileConfiguration()
            : base(Version, OperationPrimitive.HaspFile.ToString(), 1, -1)
        {
            this.Primitive = OperationPrimitive.HaspFile;
            // Both strings start empty rather than null, while HaspFileOperation stays at the enum
            // default.
            EnteredVersion = string.Empty;
            EnteredSerial = string.Empty;
        }

        public HaspFileConfiguration(string alias, int index, int nextOperationIndex, HaspFileOperation haspFileOperation, string enteredVersion, string enteredSerial)
            : base(Version, alias, index, nextOperationIndex)
        {
            this.Primitive = OperationPrimitive.HaspFile;
            // The strings are stored exactly as given, so a null argument stays null.
            this.HaspFileOperation = haspFileOperation;
            this.EnteredVersion = enteredVersion;
            this.EnteredSerial = enteredSerial;
        }

        public HaspFileOperation HaspFileOperation { get; set; }

        public string EnteredVersion { get; set; }

        public string EnteredSerial { get; set; }
    }

}
