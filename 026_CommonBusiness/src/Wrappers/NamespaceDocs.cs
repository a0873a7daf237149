// Namespaces that files of this and other parts import but whose types nobody uses: each gets an empty placeholder.
namespace Common.Business.DB.Providers { internal static class NamespaceDoc { } }
namespace Jaldetia.Lib.Printing.v2 { internal static class NamespaceDoc { } }
namespace Jaldetia.Services { internal static class NamespaceDoc { } }
namespace JobManagerClient { internal static class NamespaceDoc { } }
namespace MaterialsLicenseApiWrapper { internal static class NamespaceDoc { } }
namespace MtconnectHandler.Business.Models { internal static class NamespaceDoc { } }
namespace NtClientInfo { internal static class NamespaceDoc { } }
namespace QTD.Common.Utilities.Enums.PrintJob { internal static class NamespaceDoc { } }
namespace Common.Control.Managers { internal static class NamespaceDoc { } }
namespace Common.Domain { internal static class NamespaceDoc { } }
namespace Common.Domain.Helpers { internal static class NamespaceDoc { } }
namespace Common.UtilitiesInterface.ClassLibrary { internal static class NamespaceDoc { } }
