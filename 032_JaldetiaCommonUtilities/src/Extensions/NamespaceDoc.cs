namespace Jaldetia.Common.Utilities.Extensions
{
    /// <summary>Extension methods; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
