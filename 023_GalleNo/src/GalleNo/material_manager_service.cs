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
  public static class MaterialManagerServiceReflection
  {
    static FileDescriptor descriptor;
    public static FileDescriptor Descriptor
    {
      get { return descriptor; }
    }
    static MaterialManagerServiceReflection()
    {
      byte[] c = System.Convert.FromBase64String(
        "Ch5tYXRlcmlhbF9tYW5hZ2VyX3NlcnZpY2UucHJvdG8SCFRhdm9yUlBDGhR0YXZvcl9tZXNzYWdlcy5wcm90bxoTZ3JwY19tZXNzYWdlcy5wcm90bzKUAgoWTWF0ZXJpYWxNYW5hZ2VyU2VydmljZRJdChhQcm9wZXJ0eUNoYW5nZWRTdWJzY3JpYmUSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRooLlRhdm9yUlBDLlByb3BlcnR5Q2hhbmdlZFJlc3BvbnNlTWVzc2FnZTABElAKDEdldEFsbFZhbHVlcxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGikuVGF2b3JSUEMuTWF0ZXJpYWxNYW5hZ2VyQWxsVmFsdWVzTWVzc2FnZRJJChlVcGRhdGVDb21wYXRpYmxlTWF0ZXJpYWxzEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaFS5UYXZvclJQQy5Wb2lkTWVzc2FnZWIGcHJvdG8z"
        );
      descriptor = FileDescriptor.FromGeneratedCode(c,
          new FileDescriptor[] {
            SolvatoMessagesReflection.Descriptor,
            GrpcMessagesReflection.Descriptor, },
          new GeneratedClrTypeInfo(null, null, null));
    }
  }
  public static class MaterialManagerService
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
      get { return MaterialManagerServiceReflection.Descriptor.Services[0]; }
    }

    [GeneratedCode("grpc_csharp_plugin", null)]
    public static ServerServiceDefinition BindService(MaterialManagerService.MaterialManagerServiceBase serviceImpl)
    {
      return ServerServiceDefinition.CreateBuilder()
          .AddMethod(__Method_PropertyChangedSubscribe, serviceImpl.PropertyChangedSubscribe)
          .AddMethod(__Method_GetAllValues, serviceImpl.GetAllValues)
          .AddMethod(__Method_UpdateCompatibleMaterials, serviceImpl.UpdateCompatibleMaterials).Build();
    }

    [GeneratedCode("grpc_csharp_plugin", null)]
    public static void BindService(ServiceBinderBase serviceBinder, MaterialManagerService.MaterialManagerServiceBase serviceImpl)
    {
      serviceBinder.AddMethod(__Method_PropertyChangedSubscribe, serviceImpl == null ? null : new ServerStreamingServerMethod<VoidMessage, PropertyChangedResponseMessage>(serviceImpl.PropertyChangedSubscribe));
      serviceBinder.AddMethod(__Method_GetAllValues, serviceImpl == null ? null : new UnaryServerMethod<VoidMessage, MaterialManagerAllValuesMessage>(serviceImpl.GetAllValues));
      serviceBinder.AddMethod(__Method_UpdateCompatibleMaterials, serviceImpl == null ? null : new UnaryServerMethod<VoidMessage, VoidMessage>(serviceImpl.UpdateCompatibleMaterials));
    }

    static readonly string __ServiceName = "GalleNo.MaterialManagerService";

    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<VoidMessage> __Marshaller_GalleNo_VoidMessage = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, VoidMessage.Parser));
    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<PropertyChangedResponseMessage> __Marshaller_GalleNo_PropertyChangedResponseMessage = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, PropertyChangedResponseMessage.Parser));
    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Marshaller<MaterialManagerAllValuesMessage> __Marshaller_GalleNo_MaterialManagerAllValuesMessage = Marshallers.Create(__Helper_SerializeMessage, context => __Helper_DeserializeMessage(context, MaterialManagerAllValuesMessage.Parser));
    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Method<VoidMessage, PropertyChangedResponseMessage> __Method_PropertyChangedSubscribe = new Method<VoidMessage, PropertyChangedResponseMessage>(
        MethodType.ServerStreaming,
        __ServiceName,
        "PropertyChangedSubscribe",
        __Marshaller_GalleNo_VoidMessage,
        __Marshaller_GalleNo_PropertyChangedResponseMessage);
    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Method<VoidMessage, MaterialManagerAllValuesMessage> __Method_GetAllValues = new Method<VoidMessage, MaterialManagerAllValuesMessage>(
        MethodType.Unary,
        __ServiceName,
        "GetAllValues",
        __Marshaller_GalleNo_VoidMessage,
        __Marshaller_GalleNo_MaterialManagerAllValuesMessage);
    [GeneratedCode("grpc_csharp_plugin", null)]
    static readonly Method<VoidMessage, VoidMessage> __Method_UpdateCompatibleMaterials = new Method<VoidMessage, VoidMessage>(
        MethodType.Unary,
        __ServiceName,
        "UpdateCompatibleMaterials",
        __Marshaller_GalleNo_VoidMessage,
        __Marshaller_GalleNo_VoidMessage);

    [BindServiceMethod(typeof(MaterialManagerService), "BindService")]
    public abstract class MaterialManagerServiceBase
    {
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual Task PropertyChangedSubscribe(VoidMessage request, IServerStreamWriter<PropertyChangedResponseMessage> responseStream, ServerCallContext context)
      {
        throw new RpcException(new Status(StatusCode.Unimplemented, ""));
      }

      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual Task<MaterialManagerAllValuesMessage> GetAllValues(VoidMessage request, ServerCallContext context)
      {
        throw new RpcException(new Status(StatusCode.Unimplemented, ""));
      }

      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual Task<VoidMessage> UpdateCompatibleMaterials(VoidMessage request, ServerCallContext context)
      {
        throw new RpcException(new Status(StatusCode.Unimplemented, ""));
      }
    }
    public class MaterialManagerServiceClient : ClientBase<MaterialManagerServiceClient>
    {
      [GeneratedCode("grpc_csharp_plugin", null)]
      public MaterialManagerServiceClient(ChannelBase channel) : base(channel)
      {
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public MaterialManagerServiceClient(CallInvoker callInvoker) : base(callInvoker)
      {
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      protected MaterialManagerServiceClient() : base()
      {
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      protected MaterialManagerServiceClient(ClientBaseConfiguration configuration) : base(configuration)
      {
      }

      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncServerStreamingCall<PropertyChangedResponseMessage> PropertyChangedSubscribe(VoidMessage request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
      {
        return PropertyChangedSubscribe(request, new CallOptions(headers, deadline, cancellationToken));
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncServerStreamingCall<PropertyChangedResponseMessage> PropertyChangedSubscribe(VoidMessage request, CallOptions options)
      {
        return CallInvoker.AsyncServerStreamingCall(__Method_PropertyChangedSubscribe, null, options, request);
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual MaterialManagerAllValuesMessage GetAllValues(VoidMessage request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
      {
        return GetAllValues(request, new CallOptions(headers, deadline, cancellationToken));
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual MaterialManagerAllValuesMessage GetAllValues(VoidMessage request, CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_GetAllValues, null, options, request);
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<MaterialManagerAllValuesMessage> GetAllValuesAsync(VoidMessage request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
      {
        return GetAllValuesAsync(request, new CallOptions(headers, deadline, cancellationToken));
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<MaterialManagerAllValuesMessage> GetAllValuesAsync(VoidMessage request, CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_GetAllValues, null, options, request);
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual VoidMessage UpdateCompatibleMaterials(VoidMessage request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
      {
        return UpdateCompatibleMaterials(request, new CallOptions(headers, deadline, cancellationToken));
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual VoidMessage UpdateCompatibleMaterials(VoidMessage request, CallOptions options)
      {
        return CallInvoker.BlockingUnaryCall(__Method_UpdateCompatibleMaterials, null, options, request);
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<VoidMessage> UpdateCompatibleMaterialsAsync(VoidMessage request, Metadata headers = null, DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
      {
        return UpdateCompatibleMaterialsAsync(request, new CallOptions(headers, deadline, cancellationToken));
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      public virtual AsyncUnaryCall<VoidMessage> UpdateCompatibleMaterialsAsync(VoidMessage request, CallOptions options)
      {
        return CallInvoker.AsyncUnaryCall(__Method_UpdateCompatibleMaterials, null, options, request);
      }
      [GeneratedCode("grpc_csharp_plugin", null)]
      protected override MaterialManagerServiceClient NewInstance(ClientBaseConfiguration configuration)
      {
        return new MaterialManagerServiceClient(configuration);
      }
    }
  }
}
