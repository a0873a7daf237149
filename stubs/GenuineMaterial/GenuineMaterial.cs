// Stands in for GenuineMaterial (the genuine-material chip library): only the namespaces that the printer imports.
namespace GenuineMaterial
{
    internal static class NamespaceDoc
    {
    }
}

namespace Genuine.Material.Documents
{
    internal static class NamespaceDoc
    {
    }
}
