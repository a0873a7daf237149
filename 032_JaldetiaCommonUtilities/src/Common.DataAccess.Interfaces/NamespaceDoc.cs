namespace Jaldetia.Common.DataAccess.Interfaces
{
    /// <summary>Data access interfaces; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
