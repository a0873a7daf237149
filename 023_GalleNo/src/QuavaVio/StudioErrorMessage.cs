/*
 * Carries one error code from the StudioError list and converts it to and from the Protocol
 * Buffers binary format. NoErrorErrorId (0) is the default and counts as unset: it is not written,
 * sized, hashed or merged over. Writing goes from WriteTo to InternalWriteTo, and CalculateSize
 * follows the same branch. Reading goes from Parser or MergeFrom to InternalMergeFrom, and tags
 * the parser does not recognise are kept in _unknownFields and re-emitted. Every named error is a
 * large negative number, which makes each encoded code noticeably longer than its magnitude
 * suggests.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuavaVio {

  /// <summary>
  ///Response code
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class StudioErrorMessage : pb::IMessage<StudioErrorMessage>, pb::IBufferMessage /* @@protoc_insertion_point(class_annotations:QuavaVio.StudioErrorMessage) */ {
    /// <summary>
    /// Shared static parser that creates an empty message, with the code already NoErrorErrorId,
    /// for each parse.
    /// </summary>
    private static readonly pb::MessageParser<StudioErrorMessage> _parser = new pb::MessageParser<StudioErrorMessage>(() => new StudioErrorMessage());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<StudioErrorMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Reads index 10 of the file-level descriptor list. The neighbouring messages here read 9
      // and 11.
      get { return global::QuavaVio.QuavaVioMessagesReflection.Descriptor.MessageTypes[10]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StudioErrorMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StudioErrorMessage(StudioErrorMessage other) : this() {
      // Only the enum value and the unknown fields need copying, so the copy and the original stay
      // independent.
      studioErrorCode_ = other.studioErrorCode_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StudioErrorMessage Clone() {
      return new StudioErrorMessage(this);
    }

    /// <summary>Field number for the "studioErrorCode" field.</summary>
    public const int StudioErrorCodeFieldNumber = 1;
    /// <summary>
    /// Starts at NoErrorErrorId, the zero value, so an empty input parses to "no error".
    /// </summary>
    private global::QuavaVio.StudioErrorMessage.Types.StudioError studioErrorCode_ = global::QuavaVio.StudioErrorMessage.Types.StudioError.NoErrorErrorId;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuavaVio.StudioErrorMessage.Types.StudioError StudioErrorCode {
      get { return studioErrorCode_; }
      set {
        studioErrorCode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as StudioErrorMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(StudioErrorMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares integer values, so InternalError and FatalErrorErrorId, which share -10062, count
      // as the same code.
      if (StudioErrorCode != other.StudioErrorCode) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The zero code adds nothing to the hash, in step with it never being written, so equal
      // messages hash alike.
      if (StudioErrorCode != global::QuavaVio.StudioErrorMessage.Types.StudioError.NoErrorErrorId) hash ^= StudioErrorCode.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to the buffer-based writer, which calls InternalWriteTo.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Only a non-zero code is written, under tag 8 (field 1, varint).
      if (StudioErrorCode != global::QuavaVio.StudioErrorMessage.Types.StudioError.NoErrorErrorId) {
        output.WriteRawTag(8);
        // Every named error is negative, so WriteEnum writes it as a 10-byte sign-extended varint.
        // HostResponseErrorId (-10001) therefore takes 1 tag byte plus 10 value bytes, 11 in
        // total, not the 2 value bytes its magnitude alone would need.
        output.WriteEnum((int) StudioErrorCode);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (StudioErrorCode != global::QuavaVio.StudioErrorMessage.Types.StudioError.NoErrorErrorId) {
        // Must agree with InternalWriteTo: each named error sizes to 1 + 10 = 11 bytes, and
        // NoErrorErrorId sizes to 0.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) StudioErrorCode);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(StudioErrorMessage other) {
      if (other == null) {
        return;
      }
      // A zero code in other looks the same as unset, so merging it never clears an error already
      // recorded here.
      if (other.StudioErrorCode != global::QuavaVio.StudioErrorMessage.Types.StudioError.NoErrorErrorId) {
        StudioErrorCode = other.StudioErrorCode;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Delegates to the buffer-based reader, which calls InternalMergeFrom.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input. Each tag 8 overwrites the code, so the
      // last one wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The cast accepts any integer, so a code not in the StudioError list is kept as its
            // raw number rather than rejected.
            StudioErrorCode = (global::QuavaVio.StudioErrorMessage.Types.StudioError) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the StudioErrorMessage message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static class Types {
      /// <summary>
      ///Studio Error Codes
      /// </summary>
      public enum StudioError {
        /// <summary>
        ///No Error
        /// </summary>
        [pbr::OriginalName("NoErrorErrorId")] NoErrorErrorId = 0,
        /// <summary>
        ///The machine did not respond to a command.
        /// </summary>
        [pbr::OriginalName("HostResponseErrorId")] HostResponseErrorId = -10001,
        /// <summary>
        ///Process stopped by user request during one of the stages of building.
        /// </summary>
        [pbr::OriginalName("PrintAbortedByUserErrorId")] PrintAbortedByUserErrorId = -10009,
        /// <summary>
        ///Error communicating with the machine.
        /// </summary>
        [pbr::OriginalName("HostTcpErrorErrorId")] HostTcpErrorErrorId = -10010,
        /// <summary>
        ///Unrecognized error occurred during a building, or while in another machine state
        /// </summary>
        [pbr::OriginalName("FatalErrorErrorId")] FatalErrorErrorId = -10062,
        /// <summary>
        ///Cannot start print from this status.
        /// </summary>
        [pbr::OriginalName("CantPrintFromThisStateErrorId")] CantPrintFromThisStateErrorId = -10188,
        /// <summary>
        ///The machine did not send End Build message after 5 minutes following the last slice.
        /// </summary>
        [pbr::OriginalName("TimeoutWaitingEndOfModelErrorId")] TimeoutWaitingEndOfModelErrorId = -10195,
        /// <summary>
        ///Input parameters are causing machine to stop.
        /// </summary>
        [pbr::OriginalName("ParamIllegalValueErrorId")] ParamIllegalValueErrorId = -10200,
        /// <summary>
        ///License is not valid
        /// </summary>
        [pbr::OriginalName("HaspLicenseNotValidErrorId")] HaspLicenseNotValidErrorId = -10201,
        /// <summary>
        /// InternalError has the same number as FatalErrorErrorId (-10062). In C# the two names are
        /// therefore the same value, and a parsed -10062 compares equal to both. PreferredAlias =
        /// false marks this name as not the preferred one for that shared value.
        /// </summary>
        [pbr::OriginalName("InternalError", PreferredAlias = false)] InternalError = -10062,
      }

    }
    #endregion

  }

  #endregion Designer generated code
}
