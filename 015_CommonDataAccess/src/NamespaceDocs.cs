// Namespaces that files of the product import but use no type from yet; each holds only a placeholder.
namespace Common.DataAccess.DataAccessImplementation.Repositories { internal static class NamespaceDoc { } }
namespace Common.DataAccess.TemporaryNewParameters { internal static class NamespaceDoc { } }
namespace Common.GlobalContext { internal static class NamespaceDoc { } }
