namespace Jaldetia.Common.Utilities.Types
{
    /// <summary>Value types; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
