namespace Jaldetia.Common.Utilities.WinForms
{
    /// <summary>Windows Forms helpers; files of the product import this namespace, none of its types is used yet.</summary>
    internal static class NamespaceDoc
    {
    }
}
