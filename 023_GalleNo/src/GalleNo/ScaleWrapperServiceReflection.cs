/*
 * Builds the protobuf file descriptor for scale_wrapper_service.proto and exposes it through a
 * read-only property. A static constructor decodes embedded base64 bytes and links them against
 * two other reflection classes' descriptors.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  /// <summary>Holder for reflection information generated from scale_wrapper_service.proto</summary>
  public static class ScaleWrapperServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for scale_wrapper_service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    /// <summary>
    /// Set once by the static constructor, which runs before any access to Descriptor, so the
    /// getter never returns an unbuilt value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    static ScaleWrapperServiceReflection() {
      // A malformed base64 string would throw FormatException here, surfacing as a type
      // initialization failure.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChtzY2FsZV93cmFwcGVyX3NlcnZpY2UucHJvdG8SCFRhdm9yUlBDGhR0YXZv",
            "cl9tZXNzYWdlcy5wcm90bxoTZ3JwY19tZXNzYWdlcy5wcm90bzLBBAoTU2Nh",
            "bGVXcmFwcGVyU2VydmljZRJdChhQcm9wZXJ0eUNoYW5nZWRTdWJzY3JpYmUS",
            "FS5UYXZvclJQQy5Wb2lkTWVzc2FnZRooLlRhdm9yUlBDLlByb3BlcnR5Q2hh",
            "bmdlZFJlc3BvbnNlTWVzc2FnZTABEk0KDEdldEFsbFZhbHVlcxIVLlRhdm9y",
            "UlBDLlZvaWRNZXNzYWdlGiYuVGF2b3JSUEMuU2NhbGVXcmFwcGVyQWxsVmFs",
            "dWVzTWVzc2FnZRI3CgdDb25uZWN0EhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2Ua",
            "FS5UYXZvclJQQy5Cb29sTWVzc2FnZRI6CgpSZXNldFNjYWxlEhUuVGF2b3JS",
            "UEMuVm9pZE1lc3NhZ2UaFS5UYXZvclJQQy5Cb29sTWVzc2FnZRI5CglUYXJl",
            "U2NhbGUSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRoVLlRhdm9yUlBDLkJvb2xN",
            "ZXNzYWdlEkQKDVJlYWRGcm9tU2NhbGUSFS5UYXZvclJQQy5Wb2lkTWVzc2Fn",
            "ZRocLlRhdm9yUlBDLlNjYWxlV2VpZ2h0TWVzc2FnZRJPChhSZWFkSW1tZWRp",
            "YXRlbHlGcm9tU2NhbGUSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRocLlRhdm9y",
            "UlBDLlNjYWxlV2VpZ2h0TWVzc2FnZRI1CgVDbG9zZRIVLlRhdm9yUlBDLlZv",
            "aWRNZXNzYWdlGhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2ViBnByb3RvMw=="));
      // The array lists the descriptors of imported files; the all-null GeneratedClrTypeInfo maps
      // no message, enum or extension CLR types for this file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalleNo.SolvatoMessagesReflection.Descriptor, global::GalleNo.GrpcMessagesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion
  }
}

#endregion Designer generated code
