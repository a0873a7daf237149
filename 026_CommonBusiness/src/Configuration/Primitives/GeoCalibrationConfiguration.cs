/*
 * Configures the GeoCalibration primitive and also implements IDataSharingPrimitive. It records
 * whether the step writes shared data, which primitive it reads from, the read and write types,
 * and the export and path flags. Both constructors pass version 1.0 to the base.
 */
using System;
using Common.Business.Configuration.Operation;
using Common.Business.Interfaces.Configuration.Primitives;
using Common.Business.Interfaces.DataSharing;
using Common.Business.Interfaces.Operations;
using Common.Business.Operations;

namespace Common.Business.Configuration.Primitives
{
    public class GeoCalibrationConfiguration : OperationConfiguration, IGeoCalibrationConfiguration, IDataSharingPrimitive
    {
        private static readonly Version Version = new Version(1, 0);

        public GeoCalibrationConfiguration()
            : base(Version, OperationPrimitive.GeoCalibration.ToString(), 1, -1)
        {
            // By default the primitive writes IGeoCalSharedData, reads nothing (ReadType is null)
            // and has an empty source name.
            Write = true;
            SourceSequencePrimitive = "";
            WriteType = typeof(IGeoCalSharedData);
            ReadType = null;
            Primitive = OperationPrimitive.GeoCalibration;
            MustGetData = false;
            IsExportParameters = false;
            IgnorePath = false;
        }

        /// <summary>
        /// Every data-sharing argument is optional. If a caller passes only alias and indices, the
        /// result does not write, has empty source and null types, and has every flag false, unlike
        /// the parameterless defaults.
        /// </summary>
        public GeoCalibrationConfiguration(string alias, int index, int nextIndex, bool write = false, string sourceSequencePrimitive = "", 
            Type writeType = null, Type readType = null, bool mustGetData = true, bool exportParameters = false,bool ignorePath = false)
            : base(Version, alias, index, nextIndex)
        {
            Primitive = OperationPrimitive.GeoCalibration;
            Write = write;
            SourceSequencePrimitive = sourceSequencePrimitive;
            WriteType = writeType;
            ReadType = readType;
            MustGetData = false;
            IsExportParameters = exportParameters;
            IgnorePath = ignorePath;
        }

        public bool Write { get; set; }

        public string SourceSequencePrimitive { get; set; }

        /// <summary>
        /// A null value here means no type was given. The parameterless constructor uses that for
        /// ReadType.
        /// </summary>
        public Type ReadType { get; set; }
        public Type WriteType { get; set; }

        public bool MustGetData { get; set; }

        public bool IsExportParameters { get; set; }

        public bool IgnorePath { get; set; }
    }
}
