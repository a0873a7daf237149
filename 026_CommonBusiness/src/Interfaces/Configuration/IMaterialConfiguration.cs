/*
 * Read-only, versioned description of a material: display and license names, numeric id, family,
 * support-grid priority, cure factor, density, support and carpet flags, and usage group.
 */
using Common.Hardware.Interfaces.Configuration;


namespace Common.Business.Interfaces.Configuration
{
    public interface IMaterialConfiguration : IVersionedConfiguration
    {
        string UserFriendlyName { get; }
        string LicenseName { get; }
        int Id { get; }
        int SupportGridPriority { get; }
        int Family { get; }
        float CureFactor { get; }
        float Density { get; }
        bool IsSupport { get; }
        bool IsWssCarpet { get; }
        uint UsageGroup { get; }
    }
}
