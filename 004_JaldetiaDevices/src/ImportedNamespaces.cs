// Namespaces that files of the product import but whose types none of them uses yet.
namespace Jaldetia.Devices.Interfaces { internal static class NamespaceDoc { } }
namespace Jaldetia.Devices.Communications { internal static class NamespaceDoc { } }
namespace Jaldetia.Devices.Communications.Ethernet.Interfaces { internal static class NamespaceDoc { } }
namespace Jaldetia.Devices.Exceptions { internal static class NamespaceDoc { } }
namespace Jaldetia.Devices.Objects.Analyzer { internal static class NamespaceDoc { } }
namespace Jaldetia.Devices.Models { internal static class NamespaceDoc { } }
namespace Jaldetia.Devices.Embedded.Communication { internal static class NamespaceDoc { } }
namespace Jaldetia.Devices.Embedded.Sequence { internal static class NamespaceDoc { } }
