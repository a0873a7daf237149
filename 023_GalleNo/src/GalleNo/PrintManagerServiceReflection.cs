/*
 * Builds and exposes the Protocol Buffers file descriptor for print_manager_service.proto. The
 * static constructor decodes an embedded base64 string into serialized descriptor bytes and links
 * them to two dependency descriptors. The result is cached for the Descriptor property.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  /// <summary>Holder for reflection information generated from print_manager_service.proto</summary>
  public static class PrintManagerServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for print_manager_service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The runtime runs the static constructor before this first read, so the value is never
      // unset here.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, in the static constructor.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static PrintManagerServiceReflection() {
      // The chunks are joined, then base64-decoded; a malformed string would throw and fail type
      // initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChtwcmludF9tYW5hZ2VyX3NlcnZpY2UucHJvdG8SCFRhdm9yUlBDGhR0YXZv",
            "cl9tZXNzYWdlcy5wcm90bxoTZ3JwY19tZXNzYWdlcy5wcm90bzKNBAoTUHJp",
            "bnRNYW5hZ2VyU2VydmljZRJdChhQcm9wZXJ0eUNoYW5nZWRTdWJzY3JpYmUS",
            "FS5UYXZvclJQQy5Wb2lkTWVzc2FnZRooLlRhdm9yUlBDLlByb3BlcnR5Q2hh",
            "bmdlZFJlc3BvbnNlTWVzc2FnZTABEk0KDEdldEFsbFZhbHVlcxIVLlRhdm9y",
            "UlBDLlZvaWRNZXNzYWdlGiYuVGF2b3JSUEMuUHJpbnRNYW5hZ2VyQWxsVmFs",
            "dWVzTWVzc2FnZRJBChFHZXRQcmludGVyT2ZmbGluZRIVLlRhdm9yUlBDLlZv",
            "aWRNZXNzYWdlGhUuVGF2b3JSUEMuQm9vbE1lc3NhZ2USSQoXUHJpbnRKb2JQ",
            "YXJzZWRTdWJzY3JpYmUSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRoVLlRhdm9y",
            "UlBDLlZvaWRNZXNzYWdlMAESSgoPU2V0TmV4dFByaW50Sm9iEiAuVGF2b3JS",
            "UEMuU2V0TmV4dFByaW50Sm9iTWVzc2FnZRoVLlRhdm9yUlBDLlZvaWRNZXNz",
            "YWdlEjYKBkNhbmNlbBIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGhUuVGF2b3JS",
            "UEMuVm9pZE1lc3NhZ2USNgoEUG9zdBIXLlRhdm9yUlBDLlN0cmluZ01lc3Nh",
            "Z2UaFS5UYXZvclJQQy5Wb2lkTWVzc2FnZWIGcHJvdG8z"));
      // Reading each dependency's Descriptor runs its own static initialization first. The null
      // arguments register no CLR enum, extension or message types for this file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalleNo.SolvatoMessagesReflection.Descriptor, global::GalleNo.GrpcMessagesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion

  }
}

#endregion Designer generated code
