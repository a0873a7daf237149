// Namespaces that files of the product import but use no type from yet; each holds only a placeholder.
namespace Common.DataAccess.DataAccessImplementation.Repositories { internal static class NamespaceDoc { } }
namespace Common.DataAccess.TemporaryNewParameters { internal static class NamespaceDoc { } }
namespace Common.GlobalContext { internal static class NamespaceDoc { } }
namespace Common.DataAccess.Interfaces.Utils { internal static class NamespaceDoc { } }
namespace Common.DataAccess.Models.Channels { internal static class NamespaceDoc { } }
namespace Common.DataAccess.Models.Present { internal static class NamespaceDoc { } }
namespace Common.Control.Managers { internal static class NamespaceDoc { } }
namespace Common.Domain { internal static class NamespaceDoc { } }
namespace Common.Domain.Helpers { internal static class NamespaceDoc { } }
namespace Common.DataAccess.Core.ConfigurationCatalogService { internal static class NamespaceDoc { } }
namespace Common.DataAccess.Interfaces.Factories { internal static class NamespaceDoc { } }
namespace Common.DataAccess.RepositoryService.Primitives { internal static class NamespaceDoc { } }
namespace Common.DataAccess.Settings.Factories { internal static class NamespaceDoc { } }
