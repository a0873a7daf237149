/*
 * Decodes a base64 protobuf file descriptor once, in the static constructor, and exposes it
 * through the read-only Descriptor property. Building it reads the Descriptor of two other
 * reflection classes, so their static setup runs first. No other state is kept.
 */
#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;
using pbr = global::Google.Protobuf.Reflection;

namespace GalleNo {
  public static class MaintenanceSequencesServiceReflection {
    #region Descriptor
    /// <summary>
    /// Assigned only by the static constructor, which runs before any access to Descriptor, so
    /// callers never see it unset.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    static MaintenanceSequencesServiceReflection() {
      // The string chunks join into one base64 string. Malformed text makes FromBase64String
      // throw, which surfaces as a TypeInitializationException and leaves the class unusable.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CiNtYWludGVuYW5jZV9zZXF1ZW5jZXNfc2VydmljZS5wcm90bxIIVGF2b3JS",
            "UEMaFHRhdm9yX21lc3NhZ2VzLnByb3RvGhNncnBjX21lc3NhZ2VzLnByb3Rv",
            "Ms4GChtNYWludGVuYW5jZVNlcXVlbmNlc1NlcnZpY2USXQoYUHJvcGVydHlD",
            "aGFuZ2VkU3Vic2NyaWJlEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaKC5UYXZv",
            "clJQQy5Qcm9wZXJ0eUNoYW5nZWRSZXNwb25zZU1lc3NhZ2UwARJHChBHZXRT",
            "ZXF1ZW5jZU5hbWVzEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaHC5UYXZvclJQ",
            "Qy5TdHJpbmdBcnJheU1lc3NhZ2USWQoiR2V0T3BlcmF0aW9uU2VxdWVuY2VD",
            "b25maWd1cmF0aW9ucxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGhwuVGF2b3JS",
            "UEMuU3RyaW5nQXJyYXlNZXNzYWdlEkwKGkdldFByaW1pdGl2ZXNDb25maWd1",
            "cmF0aW9uEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaFy5UYXZvclJQQy5TdHJp",
            "bmdNZXNzYWdlEkcKE0dldFNlcXVlbmNlRmlsZU5hbWUSFy5UYXZvclJQQy5T",
            "dHJpbmdNZXNzYWdlGhcuVGF2b3JSUEMuU3RyaW5nTWVzc2FnZRJ0CiNHZXRQ",
            "cmltaXRpdmVDb25maWd1cmF0aW9uQ2F0ZWdvcmllcxIVLlRhdm9yUlBDLlZv",
            "aWRNZXNzYWdlGjYuVGF2b3JSUEMuUHJpbWl0aXZlQ29uZmlndXJhdGlvbkNh",
            "dGVnb3JpZXNBcnJheU1lc3NhZ2USdQokU2F2ZVByaW1pdGl2ZUNvbmZpZ3Vy",
            "YXRpb25DYXRlZ29yaWVzEjYuVGF2b3JSUEMuUHJpbWl0aXZlQ29uZmlndXJh",
            "dGlvbkNhdGVnb3JpZXNBcnJheU1lc3NhZ2UaFS5UYXZvclJQQy5Wb2lkTWVz",
            "c2FnZRJJCgxSdW5QcmltaXRpdmUSFy5UYXZvclJQQy5TdHJpbmdNZXNzYWdl",
            "GiAuVGF2b3JSUEMuT3BlcmF0aW9uUmVzdWx0TWVzc2FnZRJdCiZVcGRhdGVN",
            "YWludGVuYW5jZVNlcXVlbmNlQ29uZmlndXJhdGlvbhIcLlRhdm9yUlBDLlN0",
            "cmluZ0FycmF5TWVzc2FnZRoVLlRhdm9yUlBDLkJvb2xNZXNzYWdlYgZwcm90",
            "bzM="));
      // The two dependency descriptors let types named in the decoded data resolve against the
      // other files. The all-null GeneratedClrTypeInfo binds no CLR message or enum types to this
      // file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalleNo.SolvatoMessagesReflection.Descriptor, global::GalleNo.GrpcMessagesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion
  }
}

#endregion Designer generated code
