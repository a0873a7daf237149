namespace Jaldetia.Common.Utilities.Logging.Categories
{
    /// <summary>Log categories; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
