// Stands in for GenuineMaterialApi (the genuine-material chip SDK): only the namespaces and the enum holder that the printer imports.
namespace GenuineMaterialApi.Enums
{
    internal static class NamespaceDoc
    {
    }
}

namespace GmApi._USEFUL
{
    /// <summary>
    /// Enumerations of the chip SDK.
    /// </summary>
    public static class GmEnums
    {
    }
}
