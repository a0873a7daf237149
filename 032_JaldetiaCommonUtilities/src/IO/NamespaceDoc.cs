namespace Jaldetia.Common.Utilities.IO
{
    /// <summary>File and stream helpers; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
