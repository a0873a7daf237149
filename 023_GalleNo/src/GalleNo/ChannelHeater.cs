/*
 * Holds one channel number paired with an optional heater reading, and converts that pair to and
 * from the Protocol Buffers binary format. Reading goes through MergeFrom(CodedInputStream), which
 * hands control back to InternalMergeFrom through the library; writing goes through WriteTo into
 * InternalWriteTo, and CalculateSize must agree byte-for-byte with what InternalWriteTo emits. The
 * nested heater is a HeaterMessage owned by this object: cloning and merging recurse into it
 * rather than sharing the reference. Fields left at their defaults (channel 0, heater null) are
 * skipped on the wire and in the hash.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  public sealed class ChannelHeater : pb::IMessage<ChannelHeater>
      , pb::IBufferMessage
      {
    /// <summary>
    /// One shared parser for all instances; its factory makes an empty ChannelHeater that parsing
    /// then fills through InternalMergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<ChannelHeater> _parser = new pb::MessageParser<ChannelHeater>(() => new ChannelHeater());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ChannelHeater> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 29 selects this message's entry in the reflection descriptor's message list, so it
      // must stay in step with the order of messages in that descriptor.
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[29]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ChannelHeater() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ChannelHeater(ChannelHeater other) : this() {
      // Deep copy: the int is copied by value, while the heater is cloned so later edits to either
      // object's heater cannot reach the other.
      channel_ = other.channel_;
      heater_ = other.heater_ != null ? other.heater_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ChannelHeater Clone() {
      return new ChannelHeater(this);
    }

    /// <summary>Field number for the "Channel" field.</summary>
    public const int ChannelFieldNumber = 1;
    /// <summary>
    /// Zero is both the default and the "not set" state; a channel of 0 is never written to the
    /// wire.
    /// </summary>
    private int channel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int Channel {
      get { return channel_; }
      set {
        channel_ = value;
      }
    }

    /// <summary>Field number for the "Heater" field.</summary>
    public const int HeaterFieldNumber = 2;
    /// <summary>
    /// Null means the heater field is absent; InternalWriteTo, CalculateSize and GetHashCode all
    /// test this field directly instead of going through the property.
    /// </summary>
    private global::GalleNo.HeaterMessage heater_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.HeaterMessage Heater {
      get { return heater_; }
      set {
        heater_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as ChannelHeater);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ChannelHeater other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Heater comparison uses object.Equals, so two null heaters match and a null against a set
      // heater does not; the nested comparison is HeaterMessage.Equals.
      if (Channel != other.Channel) return false;
      if (!object.Equals(Heater, other.Heater)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Only non-default fields are XORed into the starting value 1, so an empty message hashes to
      // 1 and equal messages hash alike.
      if (Channel != 0) hash ^= Channel.GetHashCode();
      if (heater_ != null) hash ^= Heater.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Channel != 0) {
        // Tag 8 is field 1 with varint wire type (1 << 3 | 0).
        output.WriteRawTag(8);
        output.WriteInt32(Channel);
      }
      if (heater_ != null) {
        // Tag 18 is field 2 with length-delimited wire type (2 << 3 | 2); WriteMessage writes the
        // heater's size prefix before its bytes.
        output.WriteRawTag(18);
        output.WriteMessage(Heater);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Channel != 0) {
        // One byte for the tag plus the varint length of the value: channel 3 gives 1 + 1 = 2
        // bytes, channel 300 gives 1 + 2 = 3, and any negative channel takes 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Channel);
      }
      if (heater_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Heater);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ChannelHeater other) {
      if (other == null) {
        return;
      }
      // A zero channel in other cannot overwrite a set channel here, because zero is
      // indistinguishable from "not set".
      if (other.Channel != 0) {
        Channel = other.Channel;
      }
      if (other.heater_ != null) {
        // The heater is created only when missing, so an existing heater is merged field by field
        // instead of being replaced.
        if (heater_ == null) {
          Heater = new global::GalleNo.HeaterMessage();
        }
        Heater.MergeFrom(other.Heater);
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a repeated tag 8 leaves
      // the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags this type does not know are kept in _unknownFields, so they survive a later
            // WriteTo unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Channel = input.ReadInt32();
            break;
          }
          case 18: {
            // A second heater entry in the same input merges into the first one instead of
            // discarding it.
            if (heater_ == null) {
              Heater = new global::GalleNo.HeaterMessage();
            }
            input.ReadMessage(Heater);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
