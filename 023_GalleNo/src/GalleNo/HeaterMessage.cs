/*
 * Carries one heater's state, three floats (current temperature, set temperature, PWM) and two
 * flags (at temperature, overheated), and converts it to and from the Protocol Buffers binary
 * format. Parsing enters at MergeFrom(CodedInputStream) and reaches InternalMergeFrom through the
 * library; serialising enters at WriteTo and reaches InternalWriteTo, whose output length
 * CalculateSize predicts. Each field is written, hashed and merged only when it differs from 0 or
 * false. Floats are compared and hashed by their bit patterns instead of with the == operator.
 * Unknown tags are kept and written back out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  public sealed class HeaterMessage : pb::IMessage<HeaterMessage>
      , pb::IBufferMessage
      {
    /// <summary>
    /// One shared parser; each parse starts from the empty instance this factory returns.
    /// </summary>
    private static readonly pb::MessageParser<HeaterMessage> _parser = new pb::MessageParser<HeaterMessage>(() => new HeaterMessage());
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<HeaterMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Index 27 selects this message's entry in the reflection descriptor's message list and must
      // match the position of that message in the descriptor.
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[27]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public HeaterMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public HeaterMessage(HeaterMessage other) : this() {
      // The type has only value fields, so a field-by-field copy already gives an independent
      // object; only the unknown-field set needs its own clone.
      currentTemperature_ = other.currentTemperature_;
      setTemperature_ = other.setTemperature_;
      pwm_ = other.pwm_;
      atTemperature_ = other.atTemperature_;
      overHeated_ = other.overHeated_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public HeaterMessage Clone() {
      return new HeaterMessage(this);
    }

    /// <summary>Field number for the "CurrentTemperature" field.</summary>
    public const int CurrentTemperatureFieldNumber = 1;
    /// <summary>
    /// 0F doubles as the default and the "not set" state; a temperature of exactly zero is never
    /// put on the wire.
    /// </summary>
    private float currentTemperature_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float CurrentTemperature {
      get { return currentTemperature_; }
      set {
        currentTemperature_ = value;
      }
    }

    /// <summary>Field number for the "SetTemperature" field.</summary>
    public const int SetTemperatureFieldNumber = 2;
    private float setTemperature_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float SetTemperature {
      get { return setTemperature_; }
      set {
        setTemperature_ = value;
      }
    }

    /// <summary>Field number for the "Pwm" field.</summary>
    public const int PwmFieldNumber = 3;
    private float pwm_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float Pwm {
      get { return pwm_; }
      set {
        pwm_ = value;
      }
    }

    /// <summary>Field number for the "AtTemperature" field.</summary>
    public const int AtTemperatureFieldNumber = 4;
    /// <summary>
    /// False is the default, so a false flag is omitted from the output and cannot be told apart
    /// from an absent one.
    /// </summary>
    private bool atTemperature_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool AtTemperature {
      get { return atTemperature_; }
      set {
        atTemperature_ = value;
      }
    }

    /// <summary>Field number for the "OverHeated" field.</summary>
    public const int OverHeatedFieldNumber = 5;
    private bool overHeated_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool OverHeated {
      get { return overHeated_; }
      set {
        overHeated_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as HeaterMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(HeaterMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Bitwise comparison makes two NaN values equal and keeps 0.0 and -0.0 apart, unlike the ==
      // operator on float.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(CurrentTemperature, other.CurrentTemperature)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(SetTemperature, other.SetTemperature)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(Pwm, other.Pwm)) return false;
      if (AtTemperature != other.AtTemperature) return false;
      if (OverHeated != other.OverHeated) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Hashing uses the same bitwise comparer as Equals, so any two messages that Equals treats
      // as equal also hash the same.
      if (CurrentTemperature != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(CurrentTemperature);
      if (SetTemperature != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(SetTemperature);
      if (Pwm != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(Pwm);
      if (AtTemperature != false) hash ^= AtTemperature.GetHashCode();
      if (OverHeated != false) hash ^= OverHeated.GetHashCode();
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
      if (CurrentTemperature != 0F) {
        // Tag 13 is field 1 with 32-bit fixed wire type (1 << 3 | 5); the float follows as four
        // little-endian bytes.
        output.WriteRawTag(13);
        output.WriteFloat(CurrentTemperature);
      }
      if (SetTemperature != 0F) {
        // Tag 21 is field 2 with 32-bit fixed wire type (2 << 3 | 5).
        output.WriteRawTag(21);
        output.WriteFloat(SetTemperature);
      }
      if (Pwm != 0F) {
        // Tag 29 is field 3 with 32-bit fixed wire type (3 << 3 | 5).
        output.WriteRawTag(29);
        output.WriteFloat(Pwm);
      }
      if (AtTemperature != false) {
        // Tag 32 is field 4 with varint wire type (4 << 3 | 0); true is written as the single byte
        // 1.
        output.WriteRawTag(32);
        output.WriteBool(AtTemperature);
      }
      if (OverHeated != false) {
        // Tag 40 is field 5 with varint wire type (5 << 3 | 0).
        output.WriteRawTag(40);
        output.WriteBool(OverHeated);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (CurrentTemperature != 0F) {
        // Fixed size: one tag byte plus four float bytes, whatever the value.
        size += 1 + 4;
      }
      if (SetTemperature != 0F) {
        size += 1 + 4;
      }
      if (Pwm != 0F) {
        size += 1 + 4;
      }
      if (AtTemperature != false) {
        // One tag byte plus one varint byte for true; a message with all five fields set therefore
        // measures 5 + 5 + 5 + 2 + 2 = 19 bytes, plus any unknown fields.
        size += 1 + 1;
      }
      if (OverHeated != false) {
        size += 1 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(HeaterMessage other) {
      if (other == null) {
        return;
      }
      // Fields in other that sit at 0 or false are treated as unset and leave this object's values
      // alone, so merging can never clear a temperature or flag.
      if (other.CurrentTemperature != 0F) {
        CurrentTemperature = other.CurrentTemperature;
      }
      if (other.SetTemperature != 0F) {
        SetTemperature = other.SetTemperature;
      }
      if (other.Pwm != 0F) {
        Pwm = other.Pwm;
      }
      if (other.AtTemperature != false) {
        AtTemperature = other.AtTemperature;
      }
      if (other.OverHeated != false) {
        OverHeated = other.OverHeated;
      }
      // Unknown fields from other are added to this object's set instead of replacing it.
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
      // Reads tag after tag until ReadTag reports 0 at the end of the input; a field seen twice
      // keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, including a known field number arriving with an unexpected
            // wire type, is kept as an unknown field instead of failing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 13: {
            // Case 13 matches only the fixed 32-bit encoding that InternalWriteTo produces for
            // field 1.
            CurrentTemperature = input.ReadFloat();
            break;
          }
          case 21: {
            SetTemperature = input.ReadFloat();
            break;
          }
          case 29: {
            Pwm = input.ReadFloat();
            break;
          }
          case 32: {
            // Case 32 is the varint form of field 4; ReadBool turns any nonzero varint into true.
            AtTemperature = input.ReadBool();
            break;
          }
          case 40: {
            // Case 40 is the varint form of field 5, read the same way as field 4.
            OverHeated = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
