/*
 * Defines a protobuf message that carries a repeated list of RemoteSessionRepresentativeInfo
 * entries as field 1, an optional RemoteSessionResponseCodeMessage as field 2, and any
 * unrecognised fields read from the wire. Parsing goes through Parser or
 * MergeFrom(CodedInputStream), both of which end in InternalMergeFrom. Writing goes through
 * WriteTo into InternalWriteTo. CalculateSize must count exactly the bytes that InternalWriteTo
 * emits, so any change to one must be mirrored in the other. The list and the response code are
 * handed out by reference, so callers who change them change this message directly.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class RemoteSessionAllActiveRepresentatives : pb::IMessage<RemoteSessionAllActiveRepresentatives>
      , pb::IBufferMessage
  {
    /// <summary>
    /// The factory yields a fresh empty instance for every parse, so parsed messages never share
    /// state.
    /// </summary>
    private static readonly pb::MessageParser<RemoteSessionAllActiveRepresentatives> _parser = new pb::MessageParser<RemoteSessionAllActiveRepresentatives>(() => new RemoteSessionAllActiveRepresentatives());
    /// <summary>
    /// This stays null until an unrecognised tag is read or merged in. Hashing, writing and sizing
    /// all test it for null first.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<RemoteSessionAllActiveRepresentatives> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is found by its position in the generated file descriptor's message list,
      // so this index must follow the declaration order in the schema.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[147]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public RemoteSessionAllActiveRepresentatives() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public RemoteSessionAllActiveRepresentatives(RemoteSessionAllActiveRepresentatives other) : this() {
      // The clone gets its own list, so adding to or removing from it leaves the source list
      // untouched.
      remoteSessionRepresentativeInfoArray_ = other.remoteSessionRepresentativeInfoArray_.Clone();
      // An absent response code stays absent in the copy rather than becoming an empty message.
      responseCode_ = other.responseCode_ != null ? other.responseCode_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public RemoteSessionAllActiveRepresentatives Clone() {
      return new RemoteSessionAllActiveRepresentatives(this);
    }

    /// <summary>Field number for the "RemoteSessionRepresentativeInfoArray" field.</summary>
    public const int RemoteSessionRepresentativeInfoArrayFieldNumber = 1;
    /// <summary>
    /// The tag is (field 1 &lt;&lt; 3) | wire type 2 (length-delimited) = 8 + 2 = 10, which matches
    /// case 10 in InternalMergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::GalleNo.RemoteSessionRepresentativeInfo> _repeated_remoteSessionRepresentativeInfoArray_codec
        = pb::FieldCodec.ForMessage(10, global::GalleNo.RemoteSessionRepresentativeInfo.Parser);
    /// <summary>
    /// The list is readonly and never null, so no null checks are needed. An empty list contributes
    /// no bytes to the output.
    /// </summary>
    private readonly pbc::RepeatedField<global::GalleNo.RemoteSessionRepresentativeInfo> remoteSessionRepresentativeInfoArray_ = new pbc::RepeatedField<global::GalleNo.RemoteSessionRepresentativeInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public pbc::RepeatedField<global::GalleNo.RemoteSessionRepresentativeInfo> RemoteSessionRepresentativeInfoArray {
      get { return remoteSessionRepresentativeInfoArray_; }
    }

    /// <summary>Field number for the "ResponseCode" field.</summary>
    public const int ResponseCodeFieldNumber = 2;
    private global::GalleNo.RemoteSessionResponseCodeMessage responseCode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::GalleNo.RemoteSessionResponseCodeMessage ResponseCode {
      get { return responseCode_; }
      set {
        // Setting null clears the field, and the field is then left out of the size, the hash and
        // the output.
        responseCode_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as RemoteSessionAllActiveRepresentatives);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(RemoteSessionAllActiveRepresentatives other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // The comparison is element by element and in order, so the same entries in a different
      // order count as unequal.
      if(!remoteSessionRepresentativeInfoArray_.Equals(other.remoteSessionRepresentativeInfoArray_)) return false;
      // object.Equals treats two null response codes as equal and a null against a non-null one as
      // unequal.
      if (!object.Equals(ResponseCode, other.ResponseCode)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Each present part is XORed into a seed of 1. An absent response code or unknown-field set
      // adds nothing.
      int hash = 1;
      hash ^= remoteSessionRepresentativeInfoArray_.GetHashCode();
      if (responseCode_ != null) hash ^= ResponseCode.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each element is written as tag 10 followed by a length-prefixed body, and an empty list
      // writes nothing.
      remoteSessionRepresentativeInfoArray_.WriteTo(ref output, _repeated_remoteSessionRepresentativeInfoArray_codec);
      if (responseCode_ != null) {
        // Tag 18 is (field 2 << 3) | wire type 2 = 16 + 2.
        output.WriteRawTag(18);
        output.WriteMessage(ResponseCode);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      size += remoteSessionRepresentativeInfoArray_.CalculateSize(_repeated_remoteSessionRepresentativeInfoArray_codec);
      if (responseCode_ != null) {
        // The extra 1 counts the single-byte tag 18. ComputeMessageSize covers the length prefix
        // plus the body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ResponseCode);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(RemoteSessionAllActiveRepresentatives other) {
      if (other == null) {
        return;
      }
      // Merging appends the other message's entries after the existing ones instead of replacing
      // them.
      remoteSessionRepresentativeInfoArray_.Add(other.remoteSessionRepresentativeInfoArray_);
      if (other.responseCode_ != null) {
        // An existing response code is merged field by field rather than overwritten, and one is
        // created only when this side has none.
        if (responseCode_ == null) {
          ResponseCode = new global::GalleNo.RemoteSessionResponseCodeMessage();
        }
        ResponseCode.MergeFrom(other.ResponseCode);
      }
      // Unknown fields from both messages are combined, so fields that neither side recognises
      // survive the merge.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are kept rather than dropped, so writing the message back out
            // reproduces them.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            remoteSessionRepresentativeInfoArray_.AddEntriesFrom(ref input, _repeated_remoteSessionRepresentativeInfoArray_codec);
            break;
          }
          case 18: {
            // If field 2 appears more than once, each later occurrence merges into the same
            // instance instead of replacing it.
            if (responseCode_ == null) {
              ResponseCode = new global::GalleNo.RemoteSessionResponseCodeMessage();
            }
            input.ReadMessage(ResponseCode);
            break;
          }
        }
      }
    }
  }

}

#endregion Designer generated code
