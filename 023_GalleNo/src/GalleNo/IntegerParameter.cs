/*
 * Stores an integer setting as a protobuf message: a nested ParameterBase plus Value, Min, Max and
 * Default, each encoded as a ZigZag sint32. Writing goes through WriteTo, which the runtime routes
 * into InternalWriteTo, and CalculateSize must report the same byte count that method produces.
 * Parsing runs the other way, from MergeFrom(CodedInputStream) into InternalMergeFrom. A field
 * holding zero, or a null ParameterBase, is skipped on write, left out of hashing and size, and
 * ignored when merging from another instance. Tags the switch does not handle are kept in
 * _unknownFields and written back out, so a round trip preserves them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

#region Messages
public sealed partial class IntegerParameter : pb::IMessage<IntegerParameter>
    , pb::IBufferMessage
{
  /// <summary>
  /// One parser shared by all callers; its factory supplies the empty instance that parsing then
  /// fills through MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<IntegerParameter> _parser = new pb::MessageParser<IntegerParameter>(() => new IntegerParameter());
  /// <summary>
  /// Holds wire fields whose tags this type does not handle. It stays null until the first such
  /// field arrives and is carried through the copy constructor, Equals, hashing, size and writing.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<IntegerParameter> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 41 in the message list of the reflection descriptor. It must match this type's
    // position there, or reflection and JSON formatting would describe a different message.
    get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[41]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public IntegerParameter() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public IntegerParameter(IntegerParameter other) : this() {
    // ParameterBase is deep-copied with Clone, so the copy and the source do not share a mutable
    // nested message. The int fields are values and copy directly.
    parameterBase_ = other.parameterBase_ != null ? other.parameterBase_.Clone() : null;
    value_ = other.value_;
    min_ = other.min_;
    max_ = other.max_;
    default_ = other.default_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public IntegerParameter Clone() {
    return new IntegerParameter(this);
  }

  /// <summary>Field number for the "ParameterBase" field.</summary>
  public const int ParameterBaseFieldNumber = 1;
  private global::GalleNo.ParameterBase parameterBase_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::GalleNo.ParameterBase ParameterBase {
    get { return parameterBase_; }
    set {
      parameterBase_ = value;
    }
  }

  /// <summary>Field number for the "Value" field.</summary>
  public const int ValueFieldNumber = 9;
  /// <summary>
  /// The setters for Value, Min, Max and Default store any int; no relation among the four is
  /// enforced in this type.
  /// </summary>
  private int value_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int Value {
    get { return value_; }
    set {
      value_ = value;
    }
  }

  /// <summary>Field number for the "Min" field.</summary>
  public const int MinFieldNumber = 10;
  private int min_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int Min {
    get { return min_; }
    set {
      min_ = value;
    }
  }

  /// <summary>Field number for the "Max" field.</summary>
  public const int MaxFieldNumber = 11;
  private int max_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int Max {
    get { return max_; }
    set {
      max_ = value;
    }
  }

  /// <summary>Field number for the "Default" field.</summary>
  public const int DefaultFieldNumber = 12;
  private int default_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int Default {
    get { return default_; }
    set {
      default_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as IntegerParameter);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(IntegerParameter other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // object.Equals handles a null ParameterBase on either side. Two nulls compare equal; one null
    // against a present message does not.
    if (!object.Equals(ParameterBase, other.ParameterBase)) return false;
    if (Value != other.Value) return false;
    if (Min != other.Min) return false;
    if (Max != other.Max) return false;
    if (Default != other.Default) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    // Zero fields and a null ParameterBase are left out of the XOR, so an instance with all
    // defaults hashes to 1. Because XOR ignores order, Min=3, Max=5 and Min=5, Max=3 give the same
    // hash (3^5 == 5^3); Equals still tells them apart.
    if (parameterBase_ != null) hash ^= ParameterBase.GetHashCode();
    if (Value != 0) hash ^= Value.GetHashCode();
    if (Min != 0) hash ^= Min.GetHashCode();
    if (Max != 0) hash ^= Max.GetHashCode();
    if (Default != 0) hash ^= Default.GetHashCode();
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
    // WriteRawMessage takes the IBufferMessage path, which calls InternalWriteTo below.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Each tag is the field number shifted left three bits, ORed with the wire type: 10 = 1<<3|2
    // for the length-delimited ParameterBase, and 72 = 9<<3|0 for the varint Value. Min, Max and
    // Default follow as 80, 88 and 96 for fields 10, 11 and 12.
    if (parameterBase_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(ParameterBase);
    }
    if (Value != 0) {
      output.WriteRawTag(72);
      // sint32 applies ZigZag before the varint, so -1 becomes 1 and takes one byte instead of the
      // ten bytes a negative plain int32 would take.
      output.WriteSInt32(Value);
    }
    if (Min != 0) {
      output.WriteRawTag(80);
      output.WriteSInt32(Min);
    }
    if (Max != 0) {
      output.WriteRawTag(88);
      output.WriteSInt32(Max);
    }
    if (Default != 0) {
      output.WriteRawTag(96);
      output.WriteSInt32(Default);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Each present field adds one tag byte, since every tag here is below 128, plus its encoded
    // length. For Value = -1 alone the total is 1 + 1 = 2 bytes.
    int size = 0;
    if (parameterBase_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ParameterBase);
    }
    if (Value != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Value);
    }
    if (Min != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Min);
    }
    if (Max != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Max);
    }
    if (Default != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Default);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(IntegerParameter other) {
    if (other == null) {
      return;
    }
    // An existing nested ParameterBase is merged into field by field rather than replaced. A new
    // one is created first only when this side has none.
    if (other.parameterBase_ != null) {
      if (parameterBase_ == null) {
        ParameterBase = new global::GalleNo.ParameterBase();
      }
      ParameterBase.MergeFrom(other.ParameterBase);
    }
    // Zero in the source counts as unset, so a merge can never reset a nonzero Value, Min, Max or
    // Default back to 0.
    if (other.Value != 0) {
      Value = other.Value;
    }
    if (other.Min != 0) {
      Min = other.Min;
    }
    if (other.Max != 0) {
      Max = other.Max;
    }
    if (other.Default != 0) {
      Default = other.Default;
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
    // ReadTag returns 0 at the end of this message's bytes, which ends the loop. A scalar field
    // repeated in the input overwrites the earlier value, while repeated ParameterBase entries
    // merge into the same object.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // An unrecognized tag, including field 9 arriving with a wire type other than varint, is
          // stored rather than rejected, and InternalWriteTo emits it again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          if (parameterBase_ == null) {
            ParameterBase = new global::GalleNo.ParameterBase();
          }
          input.ReadMessage(ParameterBase);
          break;
        }
        case 72: {
          Value = input.ReadSInt32();
          break;
        }
        case 80: {
          Min = input.ReadSInt32();
          break;
        }
        case 88: {
          Max = input.ReadSInt32();
          break;
        }
        case 96: {
          Default = input.ReadSInt32();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
