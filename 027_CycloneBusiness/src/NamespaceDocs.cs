// Namespaces that files of the product import but use no type from yet; each holds only a placeholder.
namespace Cyclone.Business.CommandRecipeBO.Resource { internal static class NamespaceDoc { } }
namespace Cyclone.Business.Operations { internal static class NamespaceDoc { } }
namespace Cyclone.Business.Services { internal static class NamespaceDoc { } }
