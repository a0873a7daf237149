/*
 * Holds a lock's powered and active flags plus an ordered list of per-door open flags, and
 * converts them to and from the protocol buffers wire format. Reading enters through Parser or
 * MergeFrom(CodedInputStream), which hand off to InternalMergeFrom. Writing enters through
 * WriteTo, which reaches InternalWriteTo, and CalculateSize predicts the same byte count. A flag
 * left false is not written, hashed or merged, and a non-empty door list is written as one packed
 * block. Tags the class does not recognise are kept in _unknownFields, so they survive copying,
 * comparison and re-encoding.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  /// <summary>
  ///DoorData vended from CAN bus
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class DoorData : pb::IMessage<DoorData>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared by every use of Parser; its factory gives each parse a fresh empty instance to merge
    /// into.
    /// </summary>
    private static readonly pb::MessageParser<DoorData> _parser = new pb::MessageParser<DoorData>(() => new DoorData());
    /// <summary>
    /// Null until an unrecognised tag is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<DoorData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the schema for this type at position 57 in the message list of the
      // SolvatoMessagesReflection descriptor; JsonFormatter in ToString builds its output from it.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[57]; }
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
    public DoorData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DoorData(DoorData other) : this() {
      lockPowered_ = other.lockPowered_;
      lockActive_ = other.lockActive_;
      // The list is cloned rather than shared, so adding to or clearing DoorsOpen on the copy
      // leaves the source untouched; the two flags are plain values and copy directly.
      doorsOpen_ = other.doorsOpen_.Clone();
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public DoorData Clone() {
      return new DoorData(this);
    }

    /// <summary>Field number for the "lock_powered" field.</summary>
    public const int LockPoweredFieldNumber = 1;
    private bool lockPowered_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool LockPowered {
      get { return lockPowered_; }
      set {
        lockPowered_ = value;
      }
    }

    /// <summary>Field number for the "lock_active" field.</summary>
    public const int LockActiveFieldNumber = 2;
    private bool lockActive_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool LockActive {
      get { return lockActive_; }
      set {
        lockActive_ = value;
      }
    }

    /// <summary>Field number for the "doors_open" field.</summary>
    public const int DoorsOpenFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with wire type 2 (3 &lt;&lt; 3 | 2), so the list is written as one
    /// length-prefixed packed block.
    /// </summary>
    private static readonly pb::FieldCodec<bool> _repeated_doorsOpen_codec
        = pb::FieldCodec.ForBool(26);
    /// <summary>
    /// Readonly and exposed without a setter: callers change the door list in place through
    /// DoorsOpen, and entries keep the order they were received in.
    /// </summary>
    private readonly pbc::RepeatedField<bool> doorsOpen_ = new pbc::RepeatedField<bool>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<bool> DoorsOpen {
      get { return doorsOpen_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Any argument that is not a DoorData becomes null through the cast and so compares unequal.
      return Equals(other as DoorData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(DoorData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the flags by value, then the list element by element in order, then the unknown
      // fields; the first difference returns false.
      if (LockPowered != other.LockPowered) return false;
      if (LockActive != other.LockActive) return false;
      if(!doorsOpen_.Equals(other.doorsOpen_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default parts; since true hashes to 1, setting both flags
      // gives 1 ^ 1 ^ 1 = 1, the same as neither, before the list is folded in.
      int hash = 1;
      if (LockPowered != false) hash ^= LockPowered.GetHashCode();
      if (LockActive != false) hash ^= LockActive.GetHashCode();
      hash ^= doorsOpen_.GetHashCode();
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
      // Fields go out in field-number order, and a false flag is skipped entirely, so a reader
      // sees it only as the default; tag 8 is field 1 as a varint, tag 16 field 2.
      if (LockPowered != false) {
        output.WriteRawTag(8);
        output.WriteBool(LockPowered);
      }
      if (LockActive != false) {
        output.WriteRawTag(16);
        output.WriteBool(LockActive);
      }
      // Writes nothing for an empty list; otherwise it writes tag 26, a length and one byte per
      // flag.
      doorsOpen_.WriteTo(ref output, _repeated_doorsOpen_codec);
      // Unknown fields are appended after the known ones, so they are written back out.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // Each set flag costs one tag byte plus one value byte; with both flags true and three doors
      // the total is 2 + 2 + (1 + 1 + 3) = 9 bytes.
      if (LockPowered != false) {
        size += 1 + 1;
      }
      if (LockActive != false) {
        size += 1 + 1;
      }
      size += doorsOpen_.CalculateSize(_repeated_doorsOpen_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(DoorData other) {
      if (other == null) {
        return;
      }
      // Only a true flag is copied, so merging can set a flag but can never clear it back to
      // false.
      if (other.LockPowered != false) {
        LockPowered = other.LockPowered;
      }
      if (other.LockActive != false) {
        LockActive = other.LockActive;
      }
      // Door entries are appended, not replaced: merging a two-door message into a three-door one
      // leaves five entries.
      doorsOpen_.Add(other.doorsOpen_);
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of the input; a flag seen twice keeps its last
      // value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Unrecognised tags are stored rather than dropped, and InternalWriteTo emits them
          // again.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            LockPowered = input.ReadBool();
            break;
          }
          case 16: {
            LockActive = input.ReadBool();
            break;
          }
          // Both encodings of field 3 are accepted: 24 carries one unpacked varint and 26 a packed
          // run, and either one adds to the existing list.
          case 24:
          case 26: {
            doorsOpen_.AddEntriesFrom(ref input, _repeated_doorsOpen_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
