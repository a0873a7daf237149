namespace Jaldetia.Common.Utilities.TypeExtension
{
    /// <summary>Type extensions; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
