using Google.Protobuf;
using Grpc.Core;

namespace GalleNo
{
    public static partial class GalleNoService
    {
        public partial class GalleNoServiceClient : ClientBase<GalleNoServiceClient>
        {
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual BitDataList GetBitDataList(StringMessage request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_GetBitDataList, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitDataList> GetBitDataListAsync(StringMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return GetBitDataListAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitDataList> GetBitDataListAsync(StringMessage request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_GetBitDataList, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual ResponseCodeMessage SetSelectedBitDataList(GlobalTestIdList request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return SetSelectedBitDataList(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual ResponseCodeMessage SetSelectedBitDataList(GlobalTestIdList request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_SetSelectedBitDataList, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<ResponseCodeMessage> SetSelectedBitDataListAsync(GlobalTestIdList request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return SetSelectedBitDataListAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<ResponseCodeMessage> SetSelectedBitDataListAsync(GlobalTestIdList request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_SetSelectedBitDataList, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual ResponseCodeMessage StartBitRound(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return StartBitRound(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual ResponseCodeMessage StartBitRound(VoidMessage request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_StartBitRound, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<ResponseCodeMessage> StartBitRoundAsync(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return StartBitRoundAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<ResponseCodeMessage> StartBitRoundAsync(VoidMessage request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_StartBitRound, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual ResponseCodeMessage AbortBitRound(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return AbortBitRound(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual ResponseCodeMessage AbortBitRound(VoidMessage request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_AbortBitRound, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<ResponseCodeMessage> AbortBitRoundAsync(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return AbortBitRoundAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<ResponseCodeMessage> AbortBitRoundAsync(VoidMessage request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_AbortBitRound, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual BitProgressMessage GetBitProgress(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return GetBitProgress(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual BitProgressMessage GetBitProgress(VoidMessage request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_GetBitProgress, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitProgressMessage> GetBitProgressAsync(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return GetBitProgressAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitProgressMessage> GetBitProgressAsync(VoidMessage request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_GetBitProgress, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual BitResultList GetBitResults(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return GetBitResults(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual BitResultList GetBitResults(VoidMessage request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_GetBitResults, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitResultList> GetBitResultsAsync(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return GetBitResultsAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitResultList> GetBitResultsAsync(VoidMessage request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_GetBitResults, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual BitPreconditions GetBitPreconditions(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return GetBitPreconditions(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual BitPreconditions GetBitPreconditions(VoidMessage request, CallOptions options)
            {
                return CallInvoker.BlockingUnaryCall(__Method_GetBitPreconditions, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitPreconditions> GetBitPreconditionsAsync(VoidMessage request, Metadata headers = null, System.DateTime? deadline = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
            {
                return GetBitPreconditionsAsync(request, new CallOptions(headers, deadline, cancellationToken));
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            public virtual AsyncUnaryCall<BitPreconditions> GetBitPreconditionsAsync(VoidMessage request, CallOptions options)
            {
                return CallInvoker.AsyncUnaryCall(__Method_GetBitPreconditions, null, options, request);
            }
            [System.CodeDom.Compiler.GeneratedCode("grpc_csharp_plugin", null)]
            protected override GalleNoServiceClient NewInstance(ClientBaseConfiguration configuration)
            {
                return new GalleNoServiceClient(configuration);
            }
        }
    }
}
