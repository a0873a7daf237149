/*
 * Carries a presence flag, three raw level readings, a level percentage and two duty values, and
 * converts them to and from the protocol buffers wire format. Parsing runs through Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom. Encoding runs through WriteTo into
 * InternalWriteTo, and CalculateSize computes the same byte count in advance. All six integers are
 * encoded as zigzag sint32, so negative values stay short on the wire. Any field at its default of
 * false or 0 is skipped when writing, hashing and merging, and unrecognised tags are held in
 * _unknownFields across copies and re-encoding.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  /// <summary>
  /// WasteCuringData vended from CAN bus
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGenerated]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed partial class WasteCuringData : pb::IMessage<WasteCuringData>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory supplies an empty message for each parse.
    /// </summary>
    private static readonly pb::MessageParser<WasteCuringData> _parser = new pb::MessageParser<WasteCuringData>(() => new WasteCuringData());
    /// <summary>
    /// Null until a tag other than 8 through 56 in steps of 8 is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<WasteCuringData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Finds the schema at index 58 among the message types of the SolvatoMessagesReflection
      // descriptor; the JSON text from ToString is built from it.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[58]; }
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
    public WasteCuringData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public WasteCuringData(WasteCuringData other) : this() {
      // Every field is a value type, so a field-by-field copy gives a fully independent message;
      // only the unknown fields need a deep clone.
      present_ = other.present_;
      levelTopReferenceReading_ = other.levelTopReferenceReading_;
      levelBottomReferenceReading_ = other.levelBottomReferenceReading_;
      levelReading_ = other.levelReading_;
      levelPercent_ = other.levelPercent_;
      sideDuty_ = other.sideDuty_;
      topDuty_ = other.topDuty_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public WasteCuringData Clone() {
      return new WasteCuringData(this);
    }

    /// <summary>Field number for the "present" field.</summary>
    public const int PresentFieldNumber = 1;
    /// <summary>
    /// False is the default and is never written, so a receiver cannot tell a message with Present
    /// set to false from one that left it out.
    /// </summary>
    private bool present_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Present {
      get { return present_; }
      set {
        present_ = value;
      }
    }

    /// <summary>Field number for the "level_top_reference_reading" field.</summary>
    public const int LevelTopReferenceReadingFieldNumber = 2;
    private int levelTopReferenceReading_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LevelTopReferenceReading {
      get { return levelTopReferenceReading_; }
      set {
        levelTopReferenceReading_ = value;
      }
    }

    /// <summary>Field number for the "level_bottom_reference_reading" field.</summary>
    public const int LevelBottomReferenceReadingFieldNumber = 3;
    private int levelBottomReferenceReading_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LevelBottomReferenceReading {
      get { return levelBottomReferenceReading_; }
      set {
        levelBottomReferenceReading_ = value;
      }
    }

    /// <summary>Field number for the "level_reading" field.</summary>
    public const int LevelReadingFieldNumber = 4;
    private int levelReading_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LevelReading {
      get { return levelReading_; }
      set {
        levelReading_ = value;
      }
    }

    /// <summary>Field number for the "level_percent" field.</summary>
    public const int LevelPercentFieldNumber = 5;
    /// <summary>
    /// Held as a plain int with no clamping: a value such as 150 or -5 is stored and sent as is.
    /// </summary>
    private int levelPercent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LevelPercent {
      get { return levelPercent_; }
      set {
        levelPercent_ = value;
      }
    }

    /// <summary>Field number for the "side_duty" field.</summary>
    public const int SideDutyFieldNumber = 6;
    private int sideDuty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int SideDuty {
      get { return sideDuty_; }
      set {
        sideDuty_ = value;
      }
    }

    /// <summary>Field number for the "top_duty" field.</summary>
    public const int TopDutyFieldNumber = 7;
    private int topDuty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int TopDuty {
      get { return topDuty_; }
      set {
        topDuty_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Any argument that is not a WasteCuringData casts to null and compares unequal.
      return Equals(other as WasteCuringData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(WasteCuringData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares all seven fields by value, then the unknown fields; the first difference returns
      // false.
      if (Present != other.Present) return false;
      if (LevelTopReferenceReading != other.LevelTopReferenceReading) return false;
      if (LevelBottomReferenceReading != other.LevelBottomReferenceReading) return false;
      if (LevelReading != other.LevelReading) return false;
      if (LevelPercent != other.LevelPercent) return false;
      if (SideDuty != other.SideDuty) return false;
      if (TopDuty != other.TopDuty) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each non-default field; Int32.GetHashCode returns the
      // value itself, so LevelPercent 40 on its own gives 1 ^ 40 = 41.
      int hash = 1;
      if (Present != false) hash ^= Present.GetHashCode();
      if (LevelTopReferenceReading != 0) hash ^= LevelTopReferenceReading.GetHashCode();
      if (LevelBottomReferenceReading != 0) hash ^= LevelBottomReferenceReading.GetHashCode();
      if (LevelReading != 0) hash ^= LevelReading.GetHashCode();
      if (LevelPercent != 0) hash ^= LevelPercent.GetHashCode();
      if (SideDuty != 0) hash ^= SideDuty.GetHashCode();
      if (TopDuty != 0) hash ^= TopDuty.GetHashCode();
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
      // Fields go out in field-number order, and each tag is the field number shifted left by 3
      // with wire type 0: 8 for field 1 through 56 for field 7.
      if (Present != false) {
        output.WriteRawTag(8);
        output.WriteBool(Present);
      }
      if (LevelTopReferenceReading != 0) {
        output.WriteRawTag(16);
        // WriteSInt32 zigzag-maps the value first, (n << 1) ^ (n >> 31), so -1 becomes 1 and -64
        // becomes 127, each one byte, where a plain int32 of -1 would take ten.
        output.WriteSInt32(LevelTopReferenceReading);
      }
      if (LevelBottomReferenceReading != 0) {
        output.WriteRawTag(24);
        output.WriteSInt32(LevelBottomReferenceReading);
      }
      if (LevelReading != 0) {
        output.WriteRawTag(32);
        output.WriteSInt32(LevelReading);
      }
      if (LevelPercent != 0) {
        output.WriteRawTag(40);
        output.WriteSInt32(LevelPercent);
      }
      if (SideDuty != 0) {
        output.WriteRawTag(48);
        output.WriteSInt32(SideDuty);
      }
      if (TopDuty != 0) {
        output.WriteRawTag(56);
        output.WriteSInt32(TopDuty);
      }
      // Unknown fields are written after the seven known ones.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      // A set Present flag costs two bytes, the tag plus a one-byte bool.
      if (Present != false) {
        size += 1 + 1;
      }
      if (LevelTopReferenceReading != 0) {
        // Each integer costs one tag byte plus its zigzag varint length: 63 maps to 126 and takes
        // one byte, 64 maps to 128 and takes two, so a LevelReading of 500 adds 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(LevelTopReferenceReading);
      }
      if (LevelBottomReferenceReading != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(LevelBottomReferenceReading);
      }
      if (LevelReading != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(LevelReading);
      }
      if (LevelPercent != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(LevelPercent);
      }
      if (SideDuty != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(SideDuty);
      }
      if (TopDuty != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(TopDuty);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(WasteCuringData other) {
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so merging cannot reset Present to false or any reading
      // back to 0; a merged LevelPercent of 0 leaves a current 75 in place.
      if (other.Present != false) {
        Present = other.Present;
      }
      if (other.LevelTopReferenceReading != 0) {
        LevelTopReferenceReading = other.LevelTopReferenceReading;
      }
      if (other.LevelBottomReferenceReading != 0) {
        LevelBottomReferenceReading = other.LevelBottomReferenceReading;
      }
      if (other.LevelReading != 0) {
        LevelReading = other.LevelReading;
      }
      if (other.LevelPercent != 0) {
        LevelPercent = other.LevelPercent;
      }
      if (other.SideDuty != 0) {
        SideDuty = other.SideDuty;
      }
      if (other.TopDuty != 0) {
        TopDuty = other.TopDuty;
      }
      // Unknown fields from the other message are added to this one's.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Delegates to the buffer-based reader, which calls InternalMergeFrom.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGenerated]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0 at the end of the input; a field sent twice keeps the
      // later value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Tags this type does not know are kept rather than dropped, including a known field
          // number sent with another wire type.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Present = input.ReadBool();
            break;
          }
          case 16: {
            // Decoded as zigzag, so a sender must encode these fields as sint32; a plain int32
            // varint decodes to a different number, so a sent 2 reads back as 1.
            LevelTopReferenceReading = input.ReadSInt32();
            break;
          }
          case 24: {
            LevelBottomReferenceReading = input.ReadSInt32();
            break;
          }
          case 32: {
            LevelReading = input.ReadSInt32();
            break;
          }
          case 40: {
            LevelPercent = input.ReadSInt32();
            break;
          }
          case 48: {
            SideDuty = input.ReadSInt32();
            break;
          }
          case 56: {
            TopDuty = input.ReadSInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
