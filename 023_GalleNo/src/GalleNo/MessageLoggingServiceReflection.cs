/*
 * Builds a protobuf FileDescriptor once from embedded serialized bytes and exposes it read-only,
 * linking it to two other descriptors it depends on.
 */
using Grpc.Core;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Type = System.Type;
using System;
using System.CodeDom.Compiler;
using Grpc.Core.Interceptors;
using Google.Protobuf.WellKnownTypes;
using Google.Protobuf.Collections;

namespace GalleNo
{
  public static class MessageLoggingServiceReflection
  {
    static FileDescriptor descriptor;
    public static FileDescriptor Descriptor
    {
      get { return descriptor; }
    }
    /// <summary>
    /// The runtime runs this static constructor once, before the first read of Descriptor, so the
    /// getter never returns the unset field.
    /// </summary>
    static MessageLoggingServiceReflection()
    {
      byte[] c = System.Convert.FromBase64String("Ch1tZXNzYWdlX2xvZ2dpbmdfc2VydmljZS5wcm90bxIIVGF2b3JSUEMaFHRhdm9yX21lc3NhZ2VzLnByb3RvGhNncnBjX21lc3NhZ2VzLnByb3RvMuQBChVNZXNzYWdlTG9nZ2luZ1NlcnZpY2USOQoJSGFuZHNoYWtlEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRJOChVNZXNzYWdlUmVhZHlTdWJzY3JpYmUSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRocLlRhdm9yUlBDLkxvZ1Jlc3BvbnNlTWVzc2FnZTABEkAKC0dldExvZ1R5cGVzEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaGi5UYXZvclJQQy5VaW50QXJyYXlNZXNzYWdlYgZwcm90bzM=");
      // Reading each dependency's Descriptor first runs that class's own initialization. The
      // all-null type info declares no CLR message or enum types here.
      descriptor = FileDescriptor.FromGeneratedCode(c,
          new FileDescriptor[] {
            SolvatoMessagesReflection.Descriptor,
            GrpcMessagesReflection.Descriptor, },
          new GeneratedClrTypeInfo(null, null, null));
    }
  }
}
