/*
 * Carries one operation result code and converts it to and from the Protocol Buffers binary
 * format. The code defaults to Success (0), and Success is treated as unset: it is not written,
 * sized, hashed or merged over. Writing goes from WriteTo to InternalWriteTo, and CalculateSize
 * follows the same branches. Reading goes from Parser or MergeFrom to InternalMergeFrom, and tags
 * the parser does not recognise are kept in _unknownFields so that they are written back out.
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
  public sealed class ResponseCodeMessage : pb::IMessage<ResponseCodeMessage>, pb::IBufferMessage /* @@protoc_insertion_point(class_annotations:QuavaVio.ResponseCodeMessage) */ {
    /// <summary>
    /// Shared static parser that creates an empty message, with ResponseCode already Success, for
    /// each parse.
    /// </summary>
    private static readonly pb::MessageParser<ResponseCodeMessage> _parser = new pb::MessageParser<ResponseCodeMessage>(() => new ResponseCodeMessage());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ResponseCodeMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Reads index 9 of the file-level descriptor list. The neighbouring messages here use 10 and
      // 11.
      get { return global::QuavaVio.QuavaVioMessagesReflection.Descriptor.MessageTypes[9]; }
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
    public ResponseCodeMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ResponseCodeMessage(ResponseCodeMessage other) : this() {
      // An enum and an unknown-field clone are all that need copying, so the copy shares no
      // mutable state with the original.
      responseCode_ = other.responseCode_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ResponseCodeMessage Clone() {
      return new ResponseCodeMessage(this);
    }

    /// <summary>Field number for the "responseCode" field.</summary>
    public const int ResponseCodeFieldNumber = 1;
    /// <summary>
    /// Starts at Success, the zero value, so a new message and one parsed from empty input both
    /// report Success.
    /// </summary>
    private global::QuavaVio.ResponseCodeMessage.Types.ResponseCode responseCode_ = global::QuavaVio.ResponseCodeMessage.Types.ResponseCode.Success;
    /// <summary>
    ///The default Response code is success
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuavaVio.ResponseCodeMessage.Types.ResponseCode ResponseCode {
      get { return responseCode_; }
      set {
        responseCode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ResponseCodeMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ResponseCodeMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the raw enum values, so two unnamed numbers are equal only if they are the same
      // integer.
      if (ResponseCode != other.ResponseCode) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Success adds nothing to the hash, matching the fact that it is never written, so equal
      // messages hash alike.
      if (ResponseCode != global::QuavaVio.ResponseCodeMessage.Types.ResponseCode.Success) hash ^= ResponseCode.GetHashCode();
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
      // Only a non-Success code is written. The failure codes are negative, and WriteEnum
      // sign-extends negatives to a 10-byte varint, so NotValid (-1) costs 1 tag byte plus 10
      // value bytes, 11 in total.
      if (ResponseCode != global::QuavaVio.ResponseCodeMessage.Types.ResponseCode.Success) {
        output.WriteRawTag(8);
        output.WriteEnum((int) ResponseCode);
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
      if (ResponseCode != global::QuavaVio.ResponseCodeMessage.Types.ResponseCode.Success) {
        // Must agree with InternalWriteTo. ComputeEnumSize gives 10 for any negative code, so each
        // of the three failure codes sizes to 11 bytes, and Success sizes to 0.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ResponseCode);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ResponseCodeMessage other) {
      if (other == null) {
        return;
      }
      // A Success in other cannot be told apart from unset, so merging it never overwrites an
      // error code already held here.
      if (other.ResponseCode != global::QuavaVio.ResponseCodeMessage.Types.ResponseCode.Success) {
        ResponseCode = other.ResponseCode;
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
      // A zero tag from ReadTag marks the end of input. Any tag other than 8 is stored as an
      // unknown field.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // The cast keeps whatever integer was read, so a number outside the four named codes
            // is stored as it is rather than rejected. If the tag repeats, the last value wins.
            ResponseCode = (global::QuavaVio.ResponseCodeMessage.Types.ResponseCode) input.ReadEnum();
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the ResponseCodeMessage message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static class Types {
      /// <summary>
      /// Success is the only non-negative code. The failure codes count down from -1 to -3, so each
      /// named failure is below zero.
      /// </summary>
      public enum ResponseCode {
        /// <summary>
        ///Operation finished successfully
        /// </summary>
        [pbr::OriginalName("Success")] Success = 0,
        /// <summary>
        ///Parameters failed a non-critical test
        /// </summary>
        [pbr::OriginalName("NotValid")] NotValid = -1,
        /// <summary>
        ///Operation encountered an error
        /// </summary>
        [pbr::OriginalName("Error")] Error = -2,
        /// <summary>
        ///Request input parameters had invalid type
        /// </summary>
        [pbr::OriginalName("InvalidInput")] InvalidInput = -3,
      }

    }
    #endregion

  }

  #endregion Designer generated code
}
