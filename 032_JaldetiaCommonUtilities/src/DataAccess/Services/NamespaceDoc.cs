namespace Jaldetia.Common.Utilities.DataAccess.Services
{
    /// <summary>Data access services; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
