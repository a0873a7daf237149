// Namespaces that files of the product import but use no type from yet; each holds only a placeholder.
namespace Common.ExtensionMethod { internal static class NamespaceDoc { } }
namespace Common.DataAccess.UserSettings { internal static class NamespaceDoc { } }
namespace Common.CommandClient.Interfaces.Base { internal static class NamespaceDoc { } }
