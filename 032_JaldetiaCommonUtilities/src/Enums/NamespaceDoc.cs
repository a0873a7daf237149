namespace Jaldetia.Common.Utilities.Enums
{
    /// <summary>Shared enumerations; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
