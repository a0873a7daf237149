namespace Jaldetia.Common.Utilities.Subscription
{
    /// <summary>Subscriptions; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
