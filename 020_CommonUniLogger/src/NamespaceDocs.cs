// Namespaces that files of the product import but use no type from yet; each holds only a placeholder.
namespace Common.UniLogger.Interface { internal static class NamespaceDoc { } }
namespace Common.UniLogger.Operations { internal static class NamespaceDoc { } }
