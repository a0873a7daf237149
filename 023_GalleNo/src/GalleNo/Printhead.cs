/*
 * Describes a printhead as a channel number, a presence status, a ChannelHeater and a material
 * reservoir status, and converts it to and from the Protocol Buffers binary format. Two of the
 * four fields are nested messages that this object owns: cloning, merging and parsing recurse into
 * them, creating each one on first use. The nesting runs Printhead, then ChannelHeater, then
 * HeaterMessage, and both Printhead and ChannelHeater carry their own channel number that nothing
 * here keeps in step. MergeFrom(CodedInputStream) leads to InternalMergeFrom and WriteTo leads to
 * InternalWriteTo, with CalculateSize matching its output.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  public sealed class Printhead : pb::IMessage<Printhead>
      , pb::IBufferMessage
      {
    /// <summary>
    /// Shared parser whose factory supplies the empty Printhead that each parse fills.
    /// </summary>
    private static readonly pb::MessageParser<Printhead> _parser = new pb::MessageParser<Printhead>(() => new Printhead());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<Printhead> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 28 selects this message's entry in the reflection descriptor's message list and has
      // to match that descriptor's ordering.
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[28]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Printhead() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Printhead(Printhead other) : this() {
      // Channel and status are value types and copy directly, while both nested messages are
      // cloned so the copy shares no mutable state with the source.
      channel_ = other.channel_;
      eStatus_ = other.eStatus_;
      heater_ = other.heater_ != null ? other.heater_.Clone() : null;
      materialReservoirStatus_ = other.materialReservoirStatus_ != null ? other.materialReservoirStatus_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public Printhead Clone() {
      return new Printhead(this);
    }

    /// <summary>Field number for the "Channel" field.</summary>
    public const int ChannelFieldNumber = 1;
    private int channel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int Channel {
      get { return channel_; }
      set {
        channel_ = value;
      }
    }

    /// <summary>Field number for the "EStatus" field.</summary>
    public const int EStatusFieldNumber = 2;
    /// <summary>
    /// Starts at Unknown, the enum's zero value, which counts as "not set" and is never serialised.
    /// </summary>
    private global::GalleNo.Printhead.Types.ePrintheadStatus eStatus_ = global::GalleNo.Printhead.Types.ePrintheadStatus.Unknown;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.Printhead.Types.ePrintheadStatus EStatus {
      get { return eStatus_; }
      set {
        eStatus_ = value;
      }
    }

    /// <summary>Field number for the "Heater" field.</summary>
    public const int HeaterFieldNumber = 3;
    /// <summary>
    /// Holds a ChannelHeater, not a bare HeaterMessage, so a printhead's heater reading carries its
    /// own channel number separate from Channel above.
    /// </summary>
    private global::GalleNo.ChannelHeater heater_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelHeater Heater {
      get { return heater_; }
      set {
        heater_ = value;
      }
    }

    /// <summary>Field number for the "MaterialReservoirStatus" field.</summary>
    public const int MaterialReservoirStatusFieldNumber = 4;
    /// <summary>
    /// Null marks the field as absent; the size, write and hash code test this field directly.
    /// </summary>
    private global::GalleNo.ChannelMaterialReservoirStatus materialReservoirStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelMaterialReservoirStatus MaterialReservoirStatus {
      get { return materialReservoirStatus_; }
      set {
        materialReservoirStatus_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as Printhead);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(Printhead other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Channel != other.Channel) return false;
      // Status values compare as enums, so unnamed numeric values read from the wire still compare
      // by their number.
      if (EStatus != other.EStatus) return false;
      if (!object.Equals(Heater, other.Heater)) return false;
      // object.Equals treats two null reservoir statuses as equal and defers to the nested type's
      // Equals otherwise.
      if (!object.Equals(MaterialReservoirStatus, other.MaterialReservoirStatus)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Channel != 0) hash ^= Channel.GetHashCode();
      // Unknown adds nothing to the hash, in the same way 0 and null add nothing for the other
      // fields.
      if (EStatus != global::GalleNo.Printhead.Types.ePrintheadStatus.Unknown) hash ^= EStatus.GetHashCode();
      if (heater_ != null) hash ^= Heater.GetHashCode();
      if (materialReservoirStatus_ != null) hash ^= MaterialReservoirStatus.GetHashCode();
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
        output.WriteRawTag(8);
        output.WriteInt32(Channel);
      }
      if (EStatus != global::GalleNo.Printhead.Types.ePrintheadStatus.Unknown) {
        // Tag 16 is field 2 with varint wire type (2 << 3 | 0); the enum goes out as its integer
        // value.
        output.WriteRawTag(16);
        output.WriteEnum((int) EStatus);
      }
      if (heater_ != null) {
        // Tag 26 is field 3, length-delimited (3 << 3 | 2); the nested heater is preceded by its
        // byte length.
        output.WriteRawTag(26);
        output.WriteMessage(Heater);
      }
      if (materialReservoirStatus_ != null) {
        // Tag 34 is field 4, length-delimited (4 << 3 | 2).
        output.WriteRawTag(34);
        output.WriteMessage(MaterialReservoirStatus);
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
        // Same rule as for ints: for example, channel 5 costs 1 + 1 = 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Channel);
      }
      if (EStatus != global::GalleNo.Printhead.Types.ePrintheadStatus.Unknown) {
        // Present (2) costs 1 + 1 = 2 bytes; Unknown is left out entirely.
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) EStatus);
      }
      if (heater_ != null) {
        // ComputeMessageSize counts the length prefix as well as the heater's own bytes, so the 1
        // here is only the tag.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Heater);
      }
      if (materialReservoirStatus_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MaterialReservoirStatus);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(Printhead other) {
      if (other == null) {
        return;
      }
      if (other.Channel != 0) {
        Channel = other.Channel;
      }
      // A status of Unknown in other cannot reset a known status here.
      if (other.EStatus != global::GalleNo.Printhead.Types.ePrintheadStatus.Unknown) {
        EStatus = other.EStatus;
      }
      if (other.heater_ != null) {
        // Created only when absent, so a heater that is already set has other's non-default fields
        // merged into it rather than being swapped out.
        if (heater_ == null) {
          Heater = new global::GalleNo.ChannelHeater();
        }
        Heater.MergeFrom(other.Heater);
      }
      if (other.materialReservoirStatus_ != null) {
        // The same create-then-merge rule applies to the reservoir status.
        if (materialReservoirStatus_ == null) {
          MaterialReservoirStatus = new global::GalleNo.ChannelMaterialReservoirStatus();
        }
        MaterialReservoirStatus.MergeFrom(other.MaterialReservoirStatus);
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
      // Loops until ReadTag returns 0 at the end of the input; unrecognised tags fall to the
      // default case and are preserved.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Channel = input.ReadInt32();
            break;
          }
          case 16: {
            // The cast keeps any integer read, so values beyond the three named members survive as
            // plain numbers instead of being rejected.
            EStatus = (global::GalleNo.Printhead.Types.ePrintheadStatus) input.ReadEnum();
            break;
          }
          case 26: {
            // Repeated heater entries in one input merge into the same ChannelHeater instance.
            if (heater_ == null) {
              Heater = new global::GalleNo.ChannelHeater();
            }
            input.ReadMessage(Heater);
            break;
          }
          case 34: {
            // The reservoir status follows the same rule: built on its first occurrence, then
            // merged into by any later ones.
            if (materialReservoirStatus_ == null) {
              MaterialReservoirStatus = new global::GalleNo.ChannelMaterialReservoirStatus();
            }
            input.ReadMessage(MaterialReservoirStatus);
            break;
          }
        }
      }
    }

    #region Nested types
    /// <summary>Container for nested types declared in the Printhead message type.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static class Types {
      /// <summary>
      /// Unknown must stay 0 because it is the default that InternalWriteTo, CalculateSize,
      /// GetHashCode and MergeFrom all treat as "not set".
      /// </summary>
      public enum ePrintheadStatus {
        [pbr::OriginalName("Unknown")] Unknown = 0,
        [pbr::OriginalName("Missing")] Missing = 1,
        [pbr::OriginalName("Present")] Present = 2,
      }

    }
    #endregion

  }

}

#endregion Designer generated code
