/*
 * Builds one protobuf file descriptor from serialized bytes embedded as Base64 text and exposes it
 * through a read-only property. The static constructor decodes the text, then hands the bytes and
 * two dependency descriptors to FileDescriptor.FromGeneratedCode, which links them into a single
 * descriptor. The result is cached in a static field, and the property only reads that field.
 */
#pragma warning disable 0414, 1591
#region Designer generated code

using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace GalleNo {
  public static class ParameterManagerServiceReflection
  {
    /// <summary>
    /// Assigned only in the static constructor and never reassigned here, so every caller shares
    /// one descriptor instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Reading this property first runs the static constructor if it has not run yet, so callers
    /// never see the field before it is set.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }

    /// <summary>
    /// Runs at most once per application domain; if decoding or linking throws, the type
    /// initialization fails and every later access rethrows a TypeInitializationException.
    /// </summary>
    static ParameterManagerServiceReflection() {
      // The pieces are concatenated into one Base64 text before decoding; an invalid character or
      // bad length makes FromBase64String throw a FormatException.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Ch9wYXJhbWV0ZXJfbWFuYWdlcl9zZXJ2aWNlLnByb3RvEghUYXZvclJQQxoU",
            "dGF2b3JfbWVzc2FnZXMucHJvdG8aE2dycGNfbWVzc2FnZXMucHJvdG8yyQoK",
            "F1BhcmFtZXRlck1hbmFnZXJTZXJ2aWNlEloKDVNldFBhcmFtZXRlcnMSKi5U",
            "YXZvclJQQy5QYXJhbWV0ZXJzV2l0aEJ5cGFzc0NhY2hlTWVzc2FnZRodLlRh",
            "dm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USQwoNR2V0UGFyYW1ldGVycxIV",
            "LlRhdm9yUlBDLlZvaWRNZXNzYWdlGhsuVGF2b3JSUEMuUGFyYW1ldGVyc01l",
            "c3NhZ2USYAoXR2V0UGFyYW1ldGVyc0J5Q2F0ZWdvcnkSKC5UYXZvclJQQy5D",
            "YXRlZ29yeVdpdGhCeXBhc3NDYWNoZU1lc3NhZ2UaGy5UYXZvclJQQy5QYXJh",
            "bWV0ZXJzTWVzc2FnZRJjChpHZXRQYXJhbWV0ZXJzQnlTdWJjYXRlZ29yeRIo",
            "LlRhdm9yUlBDLkNhdGVnb3J5V2l0aEJ5cGFzc0NhY2hlTWVzc2FnZRobLlRh",
            "dm9yUlBDLlBhcmFtZXRlcnNNZXNzYWdlEkgKDEdldFBhcmFtZXRlchIcLlRh",
            "dm9yUlBDLlBhcmFtZXRlcklETWVzc2FnZRoaLlRhdm9yUlBDLlBhcmFtZXRl",
            "ck1lc3NhZ2USRQoPR2V0SW50ZWdlclZhbHVlEhwuVGF2b3JSUEMuUGFyYW1l",
            "dGVySURNZXNzYWdlGhQuVGF2b3JSUEMuSW50TWVzc2FnZRJhChFHZXRQYXJh",
            "bWV0ZXJWYWx1ZRIrLlRhdm9yUlBDLlBhcmFtZXRlcklEV2l0aEJ5cGFzc0Nh",
            "Y2hlTWVzc2FnZRofLlRhdm9yUlBDLlBhcmFtZXRlclZhbHVlTWVzc2FnZRJT",
            "CgpHZXRIaXN0b3J5EhwuVGF2b3JSUEMuUGFyYW1ldGVySURNZXNzYWdlGicu",
            "VGF2b3JSUEMuUGFyYW1ldGVyc0hpc3RvcnlBcnJheU1lc3NhZ2USUAoLU2V0",
            "Q291bnRlcnMSIi5UYXZvclJQQy5NYWludGVuYW5jZUNvdW50ZXJzQXJyYXka",
            "HS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEkgKC0dldENvdW50ZXJz",
            "EhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaIi5UYXZvclJQQy5NYWludGVuYW5j",
            "ZUNvdW50ZXJzQXJyYXkSQAoKR2V0Q291bnRlchIULlRhdm9yUlBDLkludE1l",
            "c3NhZ2UaHC5UYXZvclJQQy5NYWludGVuYW5jZUNvdW50ZXISWwoWUmVzZXRD",
            "b3VudGVyQ2xlYXJBbGVydBIiLlRhdm9yUlBDLk1haW50ZW5hbmNlQ291bnRl",
            "cnNBcnJheRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USXwoUQWRk",
            "VXBkYXRlQ2FsaWJyYXRpb24SMS5UYXZvclJQQy5DYWxpYnJhdGlvblZhbHVl",
            "c1dpdGhCeXBhc3NDYWNoZU1lc3NhZ2UaFC5UYXZvclJQQy5JbnRNZXNzYWdl",
            "ElIKEURlbGV0ZUNhbGlicmF0aW9uEiYuVGF2b3JSUEMuU3RyaW5nV2l0aEJ5",
            "cGFzc0NhY2hlTWVzc2FnZRoVLlRhdm9yUlBDLlZvaWRNZXNzYWdlEk4KFEdl",
            "dENhbGlicmF0aW9uVmFsdWVzEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaHy5U",
            "YXZvclJQQy5DYWxpYnJhdGlvblZhbHVlQXJyYXkSPQoNQ2xlYXJEYXRhYmFz",
            "ZRIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGhUuVGF2b3JSUEMuVm9pZE1lc3Nh",
            "Z2ViBnByb3RvMw=="));
      // Reading each dependency's Descriptor runs that class's static constructor first, so both
      // are built before this one. The null arguments register no generated enums, extensions or
      // message types for this file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalleNo.SolvatoMessagesReflection.Descriptor, global::GalleNo.GrpcMessagesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }

  }
}
#endregion
