using Grpc.Core;
using System.Threading.Tasks;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Type = System.Type;
using System;
using System.Reflection;
using System.CodeDom.Compiler;
using Grpc.Core.Interceptors;
using Google.Protobuf.WellKnownTypes;
using Google.Protobuf.Collections;

namespace GalleNo
{
  public static class MaterialsLicenseApiWrapperServiceReflection
  {
    static FileDescriptor descriptor;
    public static FileDescriptor Descriptor
    {
      get { return descriptor; }
    }
    static MaterialsLicenseApiWrapperServiceReflection()
    {
      byte[] c = System.Convert.FromBase64String("CittYXRlcmlhbHNfbGljZW5zZV9hcGlfd3JhcHBlcl9zZXJ2aWNlLnByb3RvEghUYXZvclJQQxoUdGF2b3JfbWVzc2FnZXMucHJvdG8aE2dycGNfbWVzc2FnZXMucHJvdG8ydgohTWF0ZXJpYWxzTGljZW5zZUFwaVdyYXBwZXJTZXJ2aWNlElEKDEdldEFsbFZhbHVlcxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGiouVGF2b3JSUEMuTWF0ZXJpYWxzTGljZW5zZUFsbFZhbHVlc01lc3NhZ2ViBnByb3RvMw==");
      descriptor = FileDescriptor.FromGeneratedCode(c,
          new FileDescriptor[] {
            SolvatoMessagesReflection.Descriptor,
            GrpcMessagesReflection.Descriptor, },
          new GeneratedClrTypeInfo(null, null, null));
    }
  }
  public static class MaterialsLicenseApiWrapperService
  {
    [GeneratedCode("grpc_csharp_plugin", null)]
    static void __Helper_SerializeMessage(IMessage message, Grpc.Core.SerializationContext context)
    {
      if (message is IBufferMessage)
      {
        context.SetPayloadLength(message.CalculateSize());
        message.WriteTo(context.GetBufferWriter());
        context.Complete();
      }
      else
      {
        context.Complete(message.ToByteArray());
      }
    }
    [GeneratedCode("grpc_csharp_plugin", null)]
    static T __Helper_DeserializeMessage<T>(DeserializationContext context, MessageParser<T> parser) where T : IMessage<T>
    {
      if (__Helper_MessageCache<T>.IsBufferMessage)
      {
        return parser.ParseFrom(context.PayloadAsReadOnlySequence());
      }
      return parser.ParseFrom(context.PayloadAsNewBuffer());
    }
    [GeneratedCode("grpc_csharp_plugin", null)]
    static class __Helper_MessageCache<T>
    {
      public static readonly bool IsBufferMessage = System.Reflection.IntrospectionExtensions.GetTypeInfo(typeof(IBufferMessage)).IsAssignableFrom(typeof(T));
    }

    public static ServiceDescriptor Descriptor
    {
      get { return MaterialsLicenseApiWrapperServiceReflection.Descriptor.Services[0]; }
    }

    [GeneratedCode("grpc_csharp_plugin", null)]
    public static ServerServiceDefinition BindService(MaterialsLicenseApiWrapperService.MaterialsLicenseApiWrapperServiceBase serviceImpl)
    {
      return ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_GetAllValues, serviceImpl.GetAllValues).Build();
    }

    [GeneratedCode("grpc_csharp_plugin", null)]
    public static void BindService(ServiceBinderBase serviceBinder, MaterialsLicenseApiWrapperService.MaterialsLicenseApiWrapperServiceBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_GetAllValues, serviceImpl == null ? null : new UnaryServerMethod<VoidMessage, MaterialsLicenseAllValuesMessage>(serviceImpl.GetAllValues));
    }

    static readonly string __ServiceName = "GalleNo.MaterialsLicenseApiWrapperService";

    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<VoidMessage> __Marshaller_GalleNo_VoidMessage = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, VoidMessage.Parser));
    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<MaterialsLicenseAllValuesMessage> __Marshaller_GalleNo_MaterialsLicenseAllValuesMessage = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, MaterialsLicenseAllValuesMessage.Parser));
    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Method<VoidMessage, MaterialsLicenseAllValuesMessage> __Method_GetAllValues = new Method<VoidMessage, MaterialsLicenseAllValuesMessage>(
        MethodType.Unary,
        __ServiceName,
        "GetAllValues",
        __Marshaller_GalleNo_VoidMessage,
        __Marshaller_GalleNo_MaterialsLicenseAllValuesMessage);

    [BindServiceMethod(typeof(MaterialsLicenseApiWrapperService), "BindService")]
    public abstract class MaterialsLicenseApiWrapperServiceBase
    {
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual Task<MaterialsLicenseAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
      {
        throw new RpcException(new Status(StatusCode.Unimplemented, ""));
      }
    }
    public class MaterialsLicenseApiWrapperServiceClient : ClientBase<MaterialsLicenseApiWrapperServiceClient>
    {
      [GeneratedCode("grpc_csharp_plugin", null)]
      public MaterialsLicenseApiWrapperServiceClient(ChannelBase channel) : base(channel)
      {
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public MaterialsLicenseApiWrapperServiceClient(CallInvoker callInvoker) : base(callInvoker)
      {
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      protected MaterialsLicenseApiWrapperServiceClient() : base()
      {
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      protected MaterialsLicenseApiWrapperServiceClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual MaterialsLicenseAllValuesMessage GetAllValues(VoidMessage request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
      {
        return GetAllValues(request, new CallOptions(headers, deadline, cancellationToken));
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual MaterialsLicenseAllValuesMessage GetAllValues(VoidMessage request, CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetAllValues, null, options, request);
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<MaterialsLicenseAllValuesMessage> GetAllValuesAsync(VoidMessage request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
      {
        return GetAllValuesAsync(request, new CallOptions(headers, deadline, cancellationToken));
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<MaterialsLicenseAllValuesMessage> GetAllValuesAsync(VoidMessage request, CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetAllValues, null, options, request);
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      protected override MaterialsLicenseApiWrapperServiceClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new MaterialsLicenseApiWrapperServiceClient(configuration);
      }
    }
  }
}
