namespace Jaldetia.Common.Utilities.DependencyInjection
{
    /// <summary>Dependency injection; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
