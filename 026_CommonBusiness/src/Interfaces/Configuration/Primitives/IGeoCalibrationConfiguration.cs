/*
 * Data-sharing primitive for geo calibration, with flags for exporting parameters and ignoring the
 * path.
 */
using Common.Business.Interfaces.Operations;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IGeoCalibrationConfiguration : IPrimitiveConfiguration, IDataSharingPrimitive
    {
        bool IsExportParameters { get; set; }
        bool IgnorePath { get; set; }
    }
}
