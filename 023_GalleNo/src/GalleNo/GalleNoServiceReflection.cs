#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  /// <summary>Holder for reflection information generated from galleno_service.proto</summary>
  public static class GalleNoServiceReflection {

    #region Descriptor
    /// <summary>File descriptor for galleno_service.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Reading this property is what first triggers the static constructor, so the caller gets
      // the finished descriptor, and every call returns that same instance. If the constructor
      // threw, each read throws TypeInitializationException instead of returning null.
      get { return descriptor; }
    }
    /// <summary>
    /// Only the static constructor below assigns this private field, and nothing reassigns it
    /// afterwards. One descriptor instance is therefore shared by all readers for as long as the
    /// class stays loaded.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor at most once and locks around it, before any static member
    /// of the class is used, so concurrent first reads of Descriptor cannot see a half-built value.
    /// A failure is cached. A FormatException from bad base64 text, or a parse or resolution error
    /// from the protobuf library, leaves the class unusable for the rest of the run. The three null
    /// arguments to GeneratedClrTypeInfo supply no enum types, extensions or nested type
    /// information, so the descriptor is built without binding any of its contents to C# classes.
    /// </summary>
    static GalleNoServiceReflection() {
      // string.Concat joins the chunks in the order listed, so they must stay in sequence and
      // unchanged. Where the text is split does not matter, but a moved, dropped or edited chunk
      // changes the decoded bytes. The descriptor then either fails to parse or describes
      // something different. Convert.FromBase64String throws FormatException on a character
      // outside the base64 alphabet, or on input whose length, once whitespace is ignored, is not
      // a multiple of four.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Chd0YXZvcl9ycGNfc2VydmljZS5wcm90bxIIVGF2b3JSUEMaFHRhdm9yX21l",
            "c3NhZ2VzLnByb3RvMpQ/Cg9UYXZvclJQQ1NlcnZpY2USOQoJSGFuZHNoYWtl",
            "EhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaFS5UYXZvclJQQy5Wb2lkTWVzc2Fn",
            "ZRJBCgpDYW5FeGVjdXRlEhwuVGF2b3JSUEMuQ29tbWFuZFR5cGVNZXNzYWdl",
            "GhUuVGF2b3JSUEMuQm9vbE1lc3NhZ2USTwoVUHJlcGFyZUZvck1haW50ZW5h",
            "bmNlEhcuVGF2b3JSUEMuU3RyaW5nTWVzc2FnZRodLlRhdm9yUlBDLlJlc3Bv",
            "bnNlQ29kZU1lc3NhZ2USUQoRR2xvYmFsQnV0dG9uRXZlbnQSHS5UYXZvclJQ",
            "Qy5HbG9iYWxCdXR0b25NZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VDb2Rl",
            "TWVzc2FnZRI9CgVQYXVzZRIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGh0uVGF2",
            "b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJFCg1FbWVyZ2VuY3lTdG9wEhUu",
            "VGF2b3JSUEMuVm9pZE1lc3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVN",
            "ZXNzYWdlEj4KBkNhbmNlbBIVLlRhdm9yUlBDLkJvb2xNZXNzYWdlGh0uVGF2",
            "b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJACghDb250aW51ZRIVLlRhdm9y",
            "UlBDLlZvaWRNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2Fn",
            "ZRI7CgNZZXMSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRodLlRhdm9yUlBDLlJl",
            "c3BvbnNlQ29kZU1lc3NhZ2USOgoCTm8SFS5UYXZvclJQQy5Wb2lkTWVzc2Fn",
            "ZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USPAoEUGxheRIVLlRh",
            "dm9yUlBDLlZvaWRNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVz",
            "c2FnZRJICg5TZWxlY3RGcm9tTGlzdBIXLlRhdm9yUlBDLlN0cmluZ01lc3Nh",
            "Z2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlElMKEFVwZGF0ZVBh",
            "cmFtZXRlcnMSIC5UYXZvclJQQy5QYXJhbWV0ZXJWYWx1ZXNNZXNzYWdlGh0u",
            "VGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJRChBVcGRhdGVQcm9wZXJ0",
            "aWVzEh4uVGF2b3JSUEMuUHJvcGVydHlWYWx1ZU1lc3NhZ2UaHS5UYXZvclJQ",
            "Qy5SZXNwb25zZUNvZGVNZXNzYWdlEk4KFFNldFN1cGVyVXNlclBhc3N3b3Jk",
            "EhcuVGF2b3JSUEMuU3RyaW5nTWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNl",
            "Q29kZU1lc3NhZ2USUwoZVmFsaWRhdGVTdXBlclVzZXJQYXNzd29yZBIXLlRh",
            "dm9yUlBDLlN0cmluZ01lc3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVN",
            "ZXNzYWdlEkYKDFJlc2V0Q291bnRlchIXLlRhdm9yUlBDLlN0cmluZ01lc3Nh",
            "Z2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEkQKDEJlZ2luU2Vy",
            "dmljZRIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9u",
            "c2VDb2RlTWVzc2FnZRJCCgpFbmRTZXJ2aWNlEhUuVGF2b3JSUEMuVm9pZE1l",
            "c3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEkQKCE1vdmVB",
            "eGlzEhkuVGF2b3JSUEMuTW92ZUF4aXNNZXNzYWdlGh0uVGF2b3JSUEMuUmVz",
            "cG9uc2VDb2RlTWVzc2FnZRJECghTcGluQXhpcxIZLlRhdm9yUlBDLlNwaW5B",
            "eGlzTWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USRAoM",
            "U3RvcFNwaW5BeGlzEhUuVGF2b3JSUEMuQXhpc01lc3NhZ2UaHS5UYXZvclJQ",
            "Qy5SZXNwb25zZUNvZGVNZXNzYWdlEkUKDUFib3J0U3BpbkF4aXMSFS5UYXZv",
            "clJQQy5BeGlzTWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3Nh",
            "Z2USQAoIV2FpdEF4aXMSFS5UYXZvclJQQy5BeGlzTWVzc2FnZRodLlRhdm9y",
            "UlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USQAoISG9tZUF4aXMSFS5UYXZvclJQ",
            "Qy5BeGlzTWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2US",
            "QwoLRGlzYWJsZUF4aXMSFS5UYXZvclJQQy5BeGlzTWVzc2FnZRodLlRhdm9y",
            "UlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USPwoIRW5hYmxlVXYSFC5UYXZvclJQ",
            "Qy5JbnRNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJC",
            "CgpTZXRTU0xlZE9uEhUuVGF2b3JSUEMuQm9vbE1lc3NhZ2UaHS5UYXZvclJQ",
            "Qy5SZXNwb25zZUNvZGVNZXNzYWdlEkwKD0VuYWJsZVdhc3RlQ3VyZRIaLlRh",
            "dm9yUlBDLldhc3RlQ3VyZU1lc3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNv",
            "ZGVNZXNzYWdlElQKEE1vdmVNYXRlcmlhbFB1bXASIS5UYXZvclJQQy5Nb3Zl",
            "TWF0ZXJpYWxQdW1wTWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1l",
            "c3NhZ2USTgoNTW92ZVdhc3RlUHVtcBIeLlRhdm9yUlBDLk1vdmVXYXN0ZVB1",
            "bXBNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJKChBQ",
            "cmVzc3ZhY1B1bXBTcGluEhcuVGF2b3JSUEMuRG91YmxlTWVzc2FnZRodLlRh",
            "dm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USQwoPR2V0VmFsaWRQdW1wSWRz",
            "EhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaGS5UYXZvclJQQy5JbnRBcnJheU1l",
            "c3NhZ2USVAoQU2V0UHJlc3N2YWNWYWx2ZRIhLlRhdm9yUlBDLlNldFByZXNz",
            "dmFjVmFsdmVNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2Fn",
            "ZRJGCg5FbmFibGVQcmVzc1ZhYxIVLlRhdm9yUlBDLkJvb2xNZXNzYWdlGh0u",
            "VGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJGCglFbmFibGVGYW4SGi5U",
            "YXZvclJQQy5FbmFibGVGYW5NZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VD",
            "b2RlTWVzc2FnZRJHCg9FbmFibGVJbnRlcmxvY2sSFS5UYXZvclJQQy5Cb29s",
            "TWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USWAoSU2V0",
            "SGVhdGVyU2V0cG9pbnRzEiMuVGF2b3JSUEMuU2V0SGVhdGVyU2V0cG9pbnRz",
            "TWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USRgoJU2V0",
            "UmdiTGVkEhouVGF2b3JSUEMuU2V0UmdiTGVkTWVzc2FnZRodLlRhdm9yUlBD",
            "LlJlc3BvbnNlQ29kZU1lc3NhZ2USRAoKRXhwb3J0RGF0YRIXLlRhdm9yUlBD",
            "LlN0cmluZ01lc3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdl",
            "ElYKEU1pZ3JhdGVQYXJhbWV0ZXJzEiIuVGF2b3JSUEMuTWlncmF0ZVBhcmFt",
            "ZXRlcnNNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJF",
            "Cg1FcnJvclNodXRkb3duEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaHS5UYXZv",
            "clJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEkYKDkVycm9yUG93ZXJEb3duEhUu",
            "VGF2b3JSUEMuVm9pZE1lc3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVN",
            "ZXNzYWdlEkEKCVJlc3VtZUpvYhIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGh0u",
            "VGF2b3JSUEMuUmVzcG9uc2VDb2RlTWVzc2FnZRJJChFDbGVhblJlc3VtYWJs",
            "ZUpvYhIVLlRhdm9yUlBDLlVpbnRNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9u",
            "c2VDb2RlTWVzc2FnZRJCCgpDbGVhckFsZXJ0EhUuVGF2b3JSUEMuVWludE1l",
            "c3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEkYKDkNsZWFy",
            "QWxsQWxlcnRzEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaHS5UYXZvclJQQy5S",
            "ZXNwb25zZUNvZGVNZXNzYWdlEkwKFENsZWFySXNMYXN0T3BlcmF0aW9uEhUu",
            "VGF2b3JSUEMuVm9pZE1lc3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVN",
            "ZXNzYWdlEloKIkVuYWJsZURpc2FibGVUaGVybWlzdG9yQ29udHJvbExvb3AS",
            "FS5UYXZvclJQQy5Cb29sTWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29k",
            "ZU1lc3NhZ2USTQoQU2V0QmxvY2tBdXRvZmlsbBIaLlRhdm9yUlBDLkJvb2xB",
            "cnJheU1lc3NhZ2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEksK",
            "DlNlbGVjdENoYW5uZWxzEhouVGF2b3JSUEMuQm9vbEFycmF5TWVzc2FnZRod",
            "LlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2USSAoLU2VsZWN0SGVhZHMS",
            "Gi5UYXZvclJQQy5Cb29sQXJyYXlNZXNzYWdlGh0uVGF2b3JSUEMuUmVzcG9u",
            "c2VDb2RlTWVzc2FnZRJKChNTZWxlY3RTaW5nbGVDaGFubmVsEhQuVGF2b3JS",
            "UEMuSW50TWVzc2FnZRodLlRhdm9yUlBDLlJlc3BvbnNlQ29kZU1lc3NhZ2US",
            "RwoQU2VsZWN0U2luZ2xlSGVhZBIULlRhdm9yUlBDLkludE1lc3NhZ2UaHS5U",
            "YXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEl4KGFVwZGF0ZVByaW50SGVh",
            "ZFZwcFZhbHVlcxIjLlRhdm9yUlBDLlByaW50SGVhZFZwcFZhbHVlc01lc3Nh",
            "Z2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEksKDExvb3BGcm9t",
            "TGlzdBIcLlRhdm9yUlBDLlN0cmluZ0FycmF5TWVzc2FnZRodLlRhdm9yUlBD",
            "LlJlc3BvbnNlQ29kZU1lc3NhZ2USNQoEUG9sbBIVLlRhdm9yUlBDLlZvaWRN",
            "ZXNzYWdlGhYuVGF2b3JSUEMuUHJpbnRlclN0YXRlEmAKFEV2YWx1YXRlTXJ3",
            "U2VsZWN0aW9uEiIuVGF2b3JSUEMuRXZhbHVhdGVNcndTZWxlY3Rpb25EYXRh",
            "GiQuVGF2b3JSUEMuRXZhbHVhdGVNcndTZWxlY3Rpb25TdGF0dXMSVgoYR2V0",
            "SW5zdGFsbGVyVmVyc2lvbnNJbmZvEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2Ua",
            "Iy5UYXZvclJQQy5JbnN0YWxsZXJWZXJzaW9uSW5mb0FycmF5ElkKG0dldFVz",
            "Ykluc3RhbGxlclZlcnNpb25zSW5mbxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdl",
            "GiMuVGF2b3JSUEMuSW5zdGFsbGVyVmVyc2lvbkluZm9BcnJheRJJChBHZXRD",
            "b25maWd1cmF0aW9uEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaHi5UYXZvclJQ",
            "Qy5QcmludGVyQ29uZmlndXJhdGlvbhI+CgxHZXRQcmludGVySXASFS5UYXZv",
            "clJQQy5Wb2lkTWVzc2FnZRoXLlRhdm9yUlBDLlN0cmluZ01lc3NhZ2USRwoQ",
            "R2V0Q2FydHJpZGdlSW5mbxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGhwuVGF2",
            "b3JSUEMuQ2FydHJpZGdlSW5mb0FycmF5EkQKD0dldENoYW5uZWxzSW5mbxIV",
            "LlRhdm9yUlBDLlZvaWRNZXNzYWdlGhouVGF2b3JSUEMuQ2hhbm5lbEluZm9B",
            "cnJheRI9Cg9HZXRXZXRXYXN0ZUluZm8SFS5UYXZvclJQQy5Wb2lkTWVzc2Fn",
            "ZRoTLlRhdm9yUlBDLldhc3RlSW5mbxJOChVHZXRNYWludGVuYW5jZUhpc3Rv",
            "cnkSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRoeLlRhdm9yUlBDLk1haW50ZW5h",
            "bmNlSW5mb0FycmF5EkwKFUdldFNlcnZpY2VDb250cm9sRGF0YRIVLlRhdm9y",
            "UlBDLlZvaWRNZXNzYWdlGhwuVGF2b3JSUEMuU2VydmljZUNvbnRyb2xEYXRh",
            "EksKGUdldFN1cGVyVXNlclBhc3N3b3JkVG9rZW4SFS5UYXZvclJQQy5Wb2lk",
            "TWVzc2FnZRoXLlRhdm9yUlBDLlN0cmluZ01lc3NhZ2USSAoMR2V0UGFyYW1l",
            "dGVyEhwuVGF2b3JSUEMuUGFyYW1ldGVySURNZXNzYWdlGhouVGF2b3JSUEMu",
            "UGFyYW1ldGVyTWVzc2FnZRJSChFHZXRQYXJhbWV0ZXJWYWx1ZRIcLlRhdm9y",
            "UlBDLlBhcmFtZXRlcklETWVzc2FnZRofLlRhdm9yUlBDLlBhcmFtZXRlclZh",
            "bHVlTWVzc2FnZRJDCg1HZXRQYXJhbWV0ZXJzEhUuVGF2b3JSUEMuVm9pZE1l",
            "c3NhZ2UaGy5UYXZvclJQQy5QYXJhbWV0ZXJzTWVzc2FnZRJICgtHZXRDb3Vu",
            "dGVycxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGiIuVGF2b3JSUEMuTWFpbnRl",
            "bmFuY2VDb3VudGVyc0FycmF5Ek4KFEdldENhbGlicmF0aW9uVmFsdWVzEhUu",
            "VGF2b3JSUEMuVm9pZE1lc3NhZ2UaHy5UYXZvclJQQy5DYWxpYnJhdGlvblZh",
            "bHVlQXJyYXkSTQoSR2V0UGFyYW1ldGVyVmFsdWVzEhUuVGF2b3JSUEMuVm9p",
            "ZE1lc3NhZ2UaIC5UYXZvclJQQy5QYXJhbWV0ZXJWYWx1ZXNNZXNzYWdlElEK",
            "F0dldFBhcmFtZXRlcnNCeUNhdGVnb3J5EhkuVGF2b3JSUEMuQ2F0ZWdvcnlN",
            "ZXNzYWdlGhsuVGF2b3JSUEMuUGFyYW1ldGVyc01lc3NhZ2USWwocR2V0UGFy",
            "YW1ldGVyVmFsdWVzQnlDYXRlZ29yeRIZLlRhdm9yUlBDLkNhdGVnb3J5TWVz",
            "c2FnZRogLlRhdm9yUlBDLlBhcmFtZXRlclZhbHVlc01lc3NhZ2USVAoaR2V0",
            "UGFyYW1ldGVyc0J5U3ViY2F0ZWdvcnkSGS5UYXZvclJQQy5DYXRlZ29yeU1l",
            "c3NhZ2UaGy5UYXZvclJQQy5QYXJhbWV0ZXJzTWVzc2FnZRJeCh9HZXRQYXJh",
            "bWV0ZXJWYWx1ZXNCeVN1YmNhdGVnb3J5EhkuVGF2b3JSUEMuQ2F0ZWdvcnlN",
            "ZXNzYWdlGiAuVGF2b3JSUEMuUGFyYW1ldGVyVmFsdWVzTWVzc2FnZRJFCg9H",
            "ZXRBbGVydEFjdGlvbnMSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRobLlRhdm9y",
            "UlBDLkFsZXJ0QWN0aW9uc0FycmF5ElAKF0dldE1hY2hpbmVDb25maWd1cmF0",
            "aW9uEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaHi5UYXZvclJQQy5NYWNoaW5l",
            "Q29uZmlndXJhdGlvbhJLChlHZXRTZXJ2ZXJJbnN0YWxsZWRWZXJzaW9uEhUu",
            "VGF2b3JSUEMuVm9pZE1lc3NhZ2UaFy5UYXZvclJQQy5TdHJpbmdNZXNzYWdl",
            "Ek8KE0dldENvbm5lY3Rpdml0eUluZm8SFS5UYXZvclJQQy5Wb2lkTWVzc2Fn",
            "ZRohLlRhdm9yUlBDLkNvbm5lY3Rpdml0eURhdGFNZXNzYWdlEj8KCUpvYk1v",
            "dmVVcBIVLlRhdm9yUlBDLlVpbnRNZXNzYWdlGhsuVGF2b3JSUEMuZUVycm9y",
            "Q29kZU1lc3NhZ2USQQoLSm9iTW92ZURvd24SFS5UYXZvclJQQy5VaW50TWVz",
            "c2FnZRobLlRhdm9yUlBDLmVFcnJvckNvZGVNZXNzYWdlEj8KCUpvYlJlc3Vt",
            "ZRIVLlRhdm9yUlBDLlVpbnRNZXNzYWdlGhsuVGF2b3JSUEMuZUVycm9yQ29k",
            "ZU1lc3NhZ2USQAoKSm9iUmVzdGFydBIVLlRhdm9yUlBDLlVpbnRNZXNzYWdl",
            "GhsuVGF2b3JSUEMuZUVycm9yQ29kZU1lc3NhZ2USPwoJSm9iRGVsZXRlEhUu",
            "VGF2b3JSUEMuVWludE1lc3NhZ2UaGy5UYXZvclJQQy5lRXJyb3JDb2RlTWVz",
            "c2FnZRI9CgdKb2JTdG9wEhUuVGF2b3JSUEMuVWludE1lc3NhZ2UaGy5UYXZv",
            "clJQQy5lRXJyb3JDb2RlTWVzc2FnZRJDCgxHZXRKb2JTdGF0dXMSFy5UYXZv",
            "clJQQy5TdHJpbmdNZXNzYWdlGhouVGF2b3JSUEMuSm9iU3RhdHVzTWVzc2Fn",
            "ZRJGCg1wcmludEZyb21GaWxlEh4uVGF2b3JSUEMucHJpbnRGcm9tRmlsZU1l",
            "c3NhZ2UaFS5UYXZvclJQQy5Cb29sTWVzc2FnZRJHCg5HZXRKb2JTbmFwc2hv",
            "dBIXLlRhdm9yUlBDLlN0cmluZ01lc3NhZ2UaHC5UYXZvclJQQy5qb2JTbmFw",
            "c2hvdE1lc3NhZ2USQAoKR2V0Sm9iTGlzdBIVLlRhdm9yUlBDLkJvb2xNZXNz",
            "YWdlGhsuVGF2b3JSUEMuZ2V0Sm9iTGlzdE1lc3NhZ2USPAoNR2V0Q3VycmVu",
            "dEpvYhIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGhQuVGF2b3JSUEMuQ3VycmVu",
            "dEpvYhJAChBVcGRhdGVDdXJyZW50Sm9iEhUuVGF2b3JSUEMuQm9vbE1lc3Nh",
            "Z2UaFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRJOChJHZXRKb2JTdGF0dXNBY3Rp",
            "b24SFS5UYXZvclJQQy5Cb29sTWVzc2FnZRohLlRhdm9yUlBDLkpvYlN0YXR1",
            "c0J1dHRvbnNNZXNzYWdlEkgKEEdldEpvYkluZm9BY3Rpb24SHi5UYXZvclJQ",
            "Qy5Kb2JJbmZvQnV0dG9uTWVzc2FnZRoULlRhdm9yUlBDLkludE1lc3NhZ2US",
            "QAoQR2V0SXNHY0Nvbm5lY3RlZBIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGhUu",
            "VGF2b3JSUEMuQm9vbE1lc3NhZ2USaQofR2V0UmVtb3RlU2Vzc2lvblJlcHJl",
            "c2VudGF0aXZlcxIVLlRhdm9yUlBDLlZvaWRNZXNzYWdlGi8uVGF2b3JSUEMu",
            "UmVtb3RlU2Vzc2lvbkFsbEFjdGl2ZVJlcHJlc2VudGF0aXZlcxJZChJTdGFy",
            "dFJlbW90ZVNlc3Npb24SFy5UYXZvclJQQy5TdHJpbmdNZXNzYWdlGiouVGF2",
            "b3JSUEMuUmVtb3RlU2Vzc2lvblJlc3BvbnNlQ29kZU1lc3NhZ2USZgofU3Rh",
            "cnRSZW1vdGVTZXNzaW9uRm9yU2Vzc2lvbktleRIXLlRhdm9yUlBDLlN0cmlu",
            "Z01lc3NhZ2UaKi5UYXZvclJQQy5SZW1vdGVTZXNzaW9uUmVzcG9uc2VDb2Rl",
            "TWVzc2FnZRJIChhJc1JlbW90ZVNlc3Npb25BdmFpbGFibGUSFS5UYXZvclJQ",
            "Qy5Wb2lkTWVzc2FnZRoVLlRhdm9yUlBDLkJvb2xNZXNzYWdlEkAKDkdldEJp",
            "dERhdGFMaXN0EhcuVGF2b3JSUEMuU3RyaW5nTWVzc2FnZRoVLlRhdm9yUlBD",
            "LkJpdERhdGFMaXN0ElMKFlNldFNlbGVjdGVkQml0RGF0YUxpc3QSGi5UYXZv",
            "clJQQy5HbG9iYWxUZXN0SWRMaXN0Gh0uVGF2b3JSUEMuUmVzcG9uc2VDb2Rl",
            "TWVzc2FnZRJFCg1TdGFydEJpdFJvdW5kEhUuVGF2b3JSUEMuVm9pZE1lc3Nh",
            "Z2UaHS5UYXZvclJQQy5SZXNwb25zZUNvZGVNZXNzYWdlEkUKDUFib3J0Qml0",
            "Um91bmQSFS5UYXZvclJQQy5Wb2lkTWVzc2FnZRodLlRhdm9yUlBDLlJlc3Bv",
            "bnNlQ29kZU1lc3NhZ2USRQoOR2V0Qml0UHJvZ3Jlc3MSFS5UYXZvclJQQy5W",
            "b2lkTWVzc2FnZRocLlRhdm9yUlBDLkJpdFByb2dyZXNzTWVzc2FnZRI/Cg1H",
            "ZXRCaXRSZXN1bHRzEhUuVGF2b3JSUEMuVm9pZE1lc3NhZ2UaFy5UYXZvclJQ",
            "Qy5CaXRSZXN1bHRMaXN0EkgKE0dldEJpdFByZWNvbmRpdGlvbnMSFS5UYXZv",
            "clJQQy5Wb2lkTWVzc2FnZRoaLlRhdm9yUlBDLkJpdFByZWNvbmRpdGlvbnNC",
            "AkgBYgZwcm90bzM="));
      // The dependency array must list every file this descriptor imports, in import order;
      // building fails if the message types it refers to cannot be resolved from these
      // descriptors. SolvatoMessagesReflection.Descriptor is read here, so its own static
      // constructor runs first, and the message file is always built before the service file.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { global::GalleNo.SolvatoMessagesReflection.Descriptor, },
          new pbr::GeneratedClrTypeInfo(null, null, null));
    }
    #endregion
  }
}

#endregion Designer generated code
