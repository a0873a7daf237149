// Namespaces that files of the product import but use no type from yet; each holds only a placeholder.
namespace Common.Utilities.Diagnostics { internal static class NamespaceDoc { } }
namespace Common.Utilities.Events { internal static class NamespaceDoc { } }
namespace Common.Utilities.Extensions { internal static class NamespaceDoc { } }
namespace Common.Utilities.Helpers { internal static class NamespaceDoc { } }
namespace Common.Utilities.Helpers.Interfaces { internal static class NamespaceDoc { } }
namespace Common.Utilities.Interfaces.EventQueue { internal static class NamespaceDoc { } }
namespace Common.Utilities.Logic { internal static class NamespaceDoc { } }
namespace Common.Utilities.LogService { internal static class NamespaceDoc { } }
namespace Common.Utilities.Models { internal static class NamespaceDoc { } }
namespace Common.Utilities.Threading { internal static class NamespaceDoc { } }
namespace Common.Utilities.Timers { internal static class NamespaceDoc { } }
namespace Common.Utilities.Wrappers { internal static class NamespaceDoc { } }
namespace Common.UtilitiesInterface.ClassLibrary { internal static class NamespaceDoc { } }
namespace Common.Utilities.Attributes { internal static class NamespaceDoc { } }
namespace Common.Utilities.Settings { internal static class NamespaceDoc { } }
