/*
 * Builds the protobuf file descriptor for a gRPC service definition once per process and exposes
 * it through a read-only static property. The static constructor decodes an embedded serialized
 * descriptor and links it to the two message descriptors it depends on. Reading those
 * dependencies' Descriptor properties first runs their own static initializers.
 */
#pragma warning disable 0414, 1591
#region Designer generated code

using grpc = global::Grpc.Core;
using pbr = global::Google.Protobuf.Reflection;

namespace GalleNo {
  /// <summary>Holder for reflection information generated from printer_service.proto</summary>
  public static class PrinterServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for printer_service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // First access to the class runs the static constructor, so this getter returns the
      // already-built descriptor.
      get { return descriptor; }
    }
    private static pbr::FileDescriptor descriptor;

    static PrinterServiceReflection() {
      // The pieces are joined and then base64-decoded into the serialized descriptor bytes. A
      // malformed string would throw FormatException, which would surface as
      // TypeInitializationException on any use of this class.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVwcmludGVyX3NlcnZpY2UucHJvdG8SCFRhdm9yUlBDGhR0YXZvcl9tZXNz",
            "YWdlcy5wcm90bxoTZ3JwY19tZXNzYWdlcy5wcm90bzK7BQoOUHJpbnRlclNl",
            "cnZpY2USXQoYUHJvcGVydHlDaGFuZ2VkU3Vic2NyaWJlEhUuVGF2b3JSUEMu",
            "Vm9pZE1lc3NhZ2UaKC5UYXZvclJQQy5Qcm9wZXJ0eUNoYW5nZWRSZXNwb25z",
            "ZU1lc3NhZ2UwARJICgxHZXRBbGxWYWx1ZXMSFS5UYXZvclJQQy5Wb2lkTWVz",
            "c2FnZRohLlRhdm9yUlBDLlByaW50ZXJBbGxWYWx1ZXNNZXNzYWdlEkcKD0dl",
            "dFJnYkxlZFN0cmlwcxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGh0uVGF2b3JS",
            "UEMuUmdiTGVkU3RyaXBzTWVzc2FnZRI9Cg1VcGRhdGVWZXJzaW9uEhUuVGF2",
            "b3JSUEMuVm9pZE1lc3NhZ2UaFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRI7CgtV",
            "cGRhdGVVc2FnZRIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGhUuVGF2b3JSUEMu",
            "Vm9pZE1lc3NhZ2USQgoQRXhlY3V0ZVRjbFNjcmlwdBIXLlRhdm9yUlBDLlN0",
            "cmluZ01lc3NhZ2UaFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRJEChJFeGVjdXRl",
            "SnNvbkNvbW1hbmQSFy5UYXZvclJQQy5TdHJpbmdNZXNzYWdlGhUuVGF2b3JS",
            "UEMuVm9pZE1lc3NhZ2USOgoKU3lzdGVtSW5pdBIVLlRhdm9yUlBDLlZvaWRN",
            "ZXNzYWdlGhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2USNQoFUmVzZXQSFS5UYXZv",
            "clJQQy5Wb2lkTWVzc2FnZRoVLlRhdm9yUlBDLlZvaWRNZXNzYWdlEj4KDkFi",
            "b3J0VGNsU2NyaXB0EhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaFS5UYXZvclJQ",
            "Qy5Wb2lkTWVzc2FnZWIGcHJvdG8z"));
      // The all-null type info means this descriptor maps no CLR message, enum or extension types
      // of its own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalleNo.SolvatoMessagesReflection.Descriptor, global::GalleNo.GrpcMessagesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion

  }
}

#endregion Designer generated code
