/*
 * Primitive describing a Hasp file operation together with an entered version and serial, all
 * read-only.
 */
using Common.Hardware.Configuration;
using Common.Hardware.Interfaces.Configuration;

namespace Common.Business.Interfaces.Configuration.Primitives
{
    public interface IHaspFileConfiguration : IPrimitiveConfiguration
    {
        HaspFileOperation HaspFileOperation { get; }
        string EnteredVersion { get; }
        string EnteredSerial { get; }
    }
}
