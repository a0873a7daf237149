namespace Jaldetia.Common.Utilities.Serialization
{
    /// <summary>Serialization helpers; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
