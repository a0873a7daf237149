namespace Jaldetia.Common.Utilities.Monads
{
    /// <summary>Monads; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
