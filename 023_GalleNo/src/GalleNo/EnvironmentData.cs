/*
 * Carries two chamber temperatures as doubles and moves them to and from the protocol buffers wire
 * format. Parser and MergeFrom(CodedInputStream) feed InternalMergeFrom, while WriteTo reaches
 * InternalWriteTo and CalculateSize gives the matching byte count. A temperature equal to zero is
 * treated as unset: it is not written, hashed or merged. Equality compares bit patterns rather
 * than using the == operator. Unrecognised tags are held in _unknownFields and travel with the
 * message.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  /// <summary>
  /// EnvironmentData vended from CAN bus
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class EnvironmentData : pb::IMessage<EnvironmentData>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser shared by all callers; each parse starts from a new empty instance.
    /// </summary>
    private static readonly pb::MessageParser<EnvironmentData> _parser = new pb::MessageParser<EnvironmentData>(() => new EnvironmentData());
    /// <summary>
    /// Null until an unrecognised tag is parsed or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<EnvironmentData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up the schema at index 59 among the message types of the SolvatoMessagesReflection
      // descriptor on every access.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[59]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnvironmentData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnvironmentData(EnvironmentData other) : this() {
      // Both temperatures are plain doubles and copy by value; only the unknown-field set needs
      // its own clone.
      upperChamberDegC_ = other.upperChamberDegC_;
      buildChamberDegC_ = other.buildChamberDegC_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public EnvironmentData Clone() {
      // Returns an independent copy, so later changes to either message do not reach the other.
      return new EnvironmentData(this);
    }

    /// <summary>Field number for the "upper_chamber_deg_c" field.</summary>
    public const int UpperChamberDegCFieldNumber = 1;
    private double upperChamberDegC_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double UpperChamberDegC {
      get { return upperChamberDegC_; }
      set {
        upperChamberDegC_ = value;
      }
    }

    /// <summary>Field number for the "build_chamber_deg_c" field.</summary>
    public const int BuildChamberDegCFieldNumber = 2;
    private double buildChamberDegC_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public double BuildChamberDegC {
      get { return buildChamberDegC_; }
      set {
        buildChamberDegC_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Any argument that is not an EnvironmentData casts to null and yields false.
      return Equals(other as EnvironmentData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(EnvironmentData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares raw bit patterns: two NaN readings with the same bits are equal, while 0.0 and
      // -0.0 are not, unlike with the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(UpperChamberDegC, other.UpperChamberDegC)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(BuildChamberDegC, other.BuildChamberDegC)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // XORs from a seed of 1 and leaves out temperatures equal to 0D, which also leaves out -0.0
      // because it compares equal to zero.
      int hash = 1;
      if (UpperChamberDegC != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(UpperChamberDegC);
      if (BuildChamberDegC != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(BuildChamberDegC);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 9 is field 1 with wire type 1 (1 << 3 | 1), an 8-byte little-endian double; tag 17 is
      // field 2. A zero reading is not written, so it arrives as the default, and -0.0 is skipped
      // the same way because it compares equal to 0D.
      if (UpperChamberDegC != 0D) {
        output.WriteRawTag(9);
        output.WriteDouble(UpperChamberDegC);
      }
      if (BuildChamberDegC != 0D) {
        output.WriteRawTag(17);
        output.WriteDouble(BuildChamberDegC);
      }
      // Unknown fields follow the known ones, so they are written back out.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Each non-zero temperature costs 9 bytes, one tag byte and eight for the double, so a
      // message with both set and no unknown fields is 18 bytes; NaN counts as non-zero.
      if (UpperChamberDegC != 0D) {
        size += 1 + 8;
      }
      if (BuildChamberDegC != 0D) {
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(EnvironmentData other) {
      if (other == null) {
        return;
      }
      // Only non-zero temperatures overwrite: merging a message whose reading is 0.0 keeps the
      // current value, so 21.5 stays 21.5.
      if (other.UpperChamberDegC != 0D) {
        UpperChamberDegC = other.UpperChamberDegC;
      }
      if (other.BuildChamberDegC != 0D) {
        BuildChamberDegC = other.BuildChamberDegC;
      }
      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to the buffer-based reader, which drives InternalMergeFrom.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the input; a tag seen twice overwrites the
      // earlier value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any other tag, including field 1 sent with a different wire type, is kept as an
          // unknown field instead of failing.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 9: {
            UpperChamberDegC = input.ReadDouble();
            break;
          }
          case 17: {
            BuildChamberDegC = input.ReadDouble();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
