namespace Jaldetia.Common.Utilities.Errors
{
    /// <summary>Error types; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
