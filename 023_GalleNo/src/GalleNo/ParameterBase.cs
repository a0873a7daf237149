/*
 * Carries the shared descriptive part of a parameter as a protobuf message: integer codes for
 * type, category, subcategory, value type, units and access rights, plus strings for Name,
 * Description, FwName and StatusPath, three flags and an optional Timestamp. IntegerParameter
 * embeds it as field 1 and uses it through the same flow: WriteTo and CalculateSize walk the
 * fields in number order, MergeFrom(CodedInputStream) decodes tags back into them, and Clone
 * duplicates the whole message. The string fields are never null, because they start empty and
 * every setter rejects null, so emptiness is tested by Length. Values left at their defaults
 * (zero, empty, false, or a null Timestamp) are omitted from output and ignored by merges.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

#region Messages
public sealed partial class ParameterBase : pb::IMessage<ParameterBase>
    , pb::IBufferMessage
{
  /// <summary>
  /// One parser shared by all callers; its factory creates the empty ParameterBase that parsing
  /// fills.
  /// </summary>
  private static readonly pb::MessageParser<ParameterBase> _parser = new pb::MessageParser<ParameterBase>(() => new ParameterBase());
  /// <summary>
  /// Keeps tags this type does not handle, so they survive a parse-and-write round trip; null until
  /// one is seen.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<ParameterBase> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 40, one before IntegerParameter's 41, in the same reflection descriptor's message
    // list. It must line up with this type's position there.
    get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[40]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ParameterBase() {
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ParameterBase(ParameterBase other) : this() {
    parameterType_ = other.parameterType_;
    // Strings are immutable, so sharing the references already gives an independent copy. Only the
    // Timestamp is mutable, so it alone is cloned.
    name_ = other.name_;
    description_ = other.description_;
    category_ = other.category_;
    subCategory_ = other.subCategory_;
    valueType_ = other.valueType_;
    units_ = other.units_;
    accessRights_ = other.accessRights_;
    fwName_ = other.fwName_;
    statusPath_ = other.statusPath_;
    factoryUpdate_ = other.factoryUpdate_;
    doCopy_ = other.doCopy_;
    backupToHasp_ = other.backupToHasp_;
    dateTime_ = other.dateTime_ != null ? other.dateTime_.Clone() : null;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ParameterBase Clone() {
    return new ParameterBase(this);
  }

  /// <summary>Field number for the "ParameterType" field.</summary>
  public const int ParameterTypeFieldNumber = 1;
  /// <summary>
  /// The six int codes accept any value; nothing here limits them to a set or a range. In each of
  /// them, 0 means unset for writing, sizing, hashing and merging.
  /// </summary>
  private int parameterType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int ParameterType {
    get { return parameterType_; }
    set {
      parameterType_ = value;
    }
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 2;
  private string name_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Name {
    get { return name_; }
    set {
      // CheckNotNull throws ArgumentNullException on null, which keeps name_ non-null so the
      // Length tests elsewhere cannot fail. Assign an empty string to clear the field.
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Description" field.</summary>
  public const int DescriptionFieldNumber = 3;
  private string description_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Description {
    get { return description_; }
    set {
      description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Category" field.</summary>
  public const int CategoryFieldNumber = 4;
  private int category_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int Category {
    get { return category_; }
    set {
      category_ = value;
    }
  }

  /// <summary>Field number for the "SubCategory" field.</summary>
  public const int SubCategoryFieldNumber = 5;
  private int subCategory_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int SubCategory {
    get { return subCategory_; }
    set {
      subCategory_ = value;
    }
  }

  /// <summary>Field number for the "ValueType" field.</summary>
  public const int ValueTypeFieldNumber = 6;
  private int valueType_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int ValueType {
    get { return valueType_; }
    set {
      valueType_ = value;
    }
  }

  /// <summary>Field number for the "Units" field.</summary>
  public const int UnitsFieldNumber = 7;
  private int units_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int Units {
    get { return units_; }
    set {
      units_ = value;
    }
  }

  /// <summary>Field number for the "AccessRights" field.</summary>
  public const int AccessRightsFieldNumber = 8;
  private int accessRights_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int AccessRights {
    get { return accessRights_; }
    set {
      accessRights_ = value;
    }
  }

  /// <summary>Field number for the "FwName" field.</summary>
  public const int FwNameFieldNumber = 9;
  /// <summary>
  /// Like Name, this string is guarded against null and treated as absent when empty.
  /// </summary>
  private string fwName_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string FwName {
    get { return fwName_; }
    set {
      fwName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "StatusPath" field.</summary>
  public const int StatusPathFieldNumber = 10;
  private string statusPath_ = "";
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string StatusPath {
    get { return statusPath_; }
    set {
      statusPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "FactoryUpdate" field.</summary>
  public const int FactoryUpdateFieldNumber = 11;
  /// <summary>
  /// false is the unset value for each of the three flags. A false flag is not written, and it
  /// cannot overwrite a true one during MergeFrom.
  /// </summary>
  private bool factoryUpdate_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool FactoryUpdate {
    get { return factoryUpdate_; }
    set {
      factoryUpdate_ = value;
    }
  }

  /// <summary>Field number for the "DoCopy" field.</summary>
  public const int DoCopyFieldNumber = 12;
  private bool doCopy_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool DoCopy {
    get { return doCopy_; }
    set {
      doCopy_ = value;
    }
  }

  /// <summary>Field number for the "BackupToHasp" field.</summary>
  public const int BackupToHaspFieldNumber = 13;
  private bool backupToHasp_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool BackupToHasp {
    get { return backupToHasp_; }
    set {
      backupToHasp_ = value;
    }
  }

  /// <summary>Field number for the "dateTime" field.</summary>
  public const int DateTimeFieldNumber = 14;
  /// <summary>
  /// Timestamp is the protobuf well-known type of seconds plus nanos. null here means absent, which
  /// differs from a Timestamp holding zero; a zero Timestamp is still written.
  /// </summary>
  private global::Google.Protobuf.WellKnownTypes.Timestamp dateTime_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::Google.Protobuf.WellKnownTypes.Timestamp DateTime {
    get { return dateTime_; }
    set {
      dateTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as ParameterBase);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(ParameterBase other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ParameterType != other.ParameterType) return false;
    // Strings compare by ordinal value through !=, so a difference in letter case makes two
    // instances unequal.
    if (Name != other.Name) return false;
    if (Description != other.Description) return false;
    if (Category != other.Category) return false;
    if (SubCategory != other.SubCategory) return false;
    if (ValueType != other.ValueType) return false;
    if (Units != other.Units) return false;
    if (AccessRights != other.AccessRights) return false;
    if (FwName != other.FwName) return false;
    if (StatusPath != other.StatusPath) return false;
    if (FactoryUpdate != other.FactoryUpdate) return false;
    if (DoCopy != other.DoCopy) return false;
    if (BackupToHasp != other.BackupToHasp) return false;
    // object.Equals treats two null Timestamps as equal, and otherwise compares the Timestamps'
    // own fields.
    if (!object.Equals(DateTime, other.DateTime)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    int hash = 1;
    if (ParameterType != 0) hash ^= ParameterType.GetHashCode();
    // Empty strings skip the XOR the same way zero ints do, so an all-default instance hashes to
    // 1.
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (Description.Length != 0) hash ^= Description.GetHashCode();
    if (Category != 0) hash ^= Category.GetHashCode();
    if (SubCategory != 0) hash ^= SubCategory.GetHashCode();
    if (ValueType != 0) hash ^= ValueType.GetHashCode();
    if (Units != 0) hash ^= Units.GetHashCode();
    if (AccessRights != 0) hash ^= AccessRights.GetHashCode();
    if (FwName.Length != 0) hash ^= FwName.GetHashCode();
    if (StatusPath.Length != 0) hash ^= StatusPath.GetHashCode();
    // true hashes to 1, so two set flags cancel out. With FactoryUpdate and DoCopy both true, hash
    // ^= 1 then ^= 1 leaves the hash where both false would; Equals still separates them.
    if (FactoryUpdate != false) hash ^= FactoryUpdate.GetHashCode();
    if (DoCopy != false) hash ^= DoCopy.GetHashCode();
    if (BackupToHasp != false) hash ^= BackupToHasp.GetHashCode();
    if (dateTime_ != null) hash ^= DateTime.GetHashCode();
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
    // Hands off to the IBufferMessage path, which ends in InternalWriteTo below.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in number order, each with a one-byte tag. Varint fields use n<<3|0, for
    // example 8 for field 1 and 64 for AccessRights, field 8. Strings and messages use n<<3|2, for
    // example 18 for Name and 114 for dateTime, field 14.
    if (ParameterType != 0) {
      output.WriteRawTag(8);
      output.WriteSInt32(ParameterType);
    }
    if (Name.Length != 0) {
      output.WriteRawTag(18);
      // WriteString emits a varint byte-length prefix followed by the UTF-8 bytes.
      output.WriteString(Name);
    }
    if (Description.Length != 0) {
      output.WriteRawTag(26);
      output.WriteString(Description);
    }
    if (Category != 0) {
      output.WriteRawTag(32);
      output.WriteSInt32(Category);
    }
    if (SubCategory != 0) {
      output.WriteRawTag(40);
      output.WriteSInt32(SubCategory);
    }
    if (ValueType != 0) {
      output.WriteRawTag(48);
      output.WriteSInt32(ValueType);
    }
    if (Units != 0) {
      output.WriteRawTag(56);
      output.WriteSInt32(Units);
    }
    if (AccessRights != 0) {
      output.WriteRawTag(64);
      output.WriteSInt32(AccessRights);
    }
    if (FwName.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(FwName);
    }
    if (StatusPath.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(StatusPath);
    }
    // The flags are fields 11, 12 and 13 as varints, hence tags 88, 96 and 104.
    if (FactoryUpdate != false) {
      output.WriteRawTag(88);
      output.WriteBool(FactoryUpdate);
    }
    if (DoCopy != false) {
      output.WriteRawTag(96);
      output.WriteBool(DoCopy);
    }
    if (BackupToHasp != false) {
      output.WriteRawTag(104);
      output.WriteBool(BackupToHasp);
    }
    // Presence is decided by null rather than by value, so a Timestamp of zero seconds and zero
    // nanos is still emitted.
    if (dateTime_ != null) {
      output.WriteRawTag(114);
      output.WriteMessage(DateTime);
    }
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Mirrors InternalWriteTo field for field. If the two disagree, the length prefixes and
    // buffers the library derives from this size would not match the bytes actually written.
    int size = 0;
    if (ParameterType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(ParameterType);
    }
    if (Name.Length != 0) {
      // ComputeStringSize counts the UTF-8 byte length plus its varint length prefix. A
      // five-character ASCII name therefore costs 1 + 1 + 5 = 7 bytes with its tag.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (Description.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Description);
    }
    if (Category != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Category);
    }
    if (SubCategory != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(SubCategory);
    }
    if (ValueType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(ValueType);
    }
    if (Units != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Units);
    }
    if (AccessRights != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(AccessRights);
    }
    if (FwName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(FwName);
    }
    if (StatusPath.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(StatusPath);
    }
    if (FactoryUpdate != false) {
      // A true bool costs a one-byte tag plus a one-byte varint 1, hence 1 + 1.
      size += 1 + 1;
    }
    if (DoCopy != false) {
      size += 1 + 1;
    }
    if (BackupToHasp != false) {
      size += 1 + 1;
    }
    if (dateTime_ != null) {
      // ComputeMessageSize includes the nested message's length prefix along with its body.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(DateTime);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(ParameterBase other) {
    // A null source leaves this instance untouched.
    if (other == null) {
      return;
    }
    if (other.ParameterType != 0) {
      ParameterType = other.ParameterType;
    }
    // Only non-empty strings overwrite, so a merge cannot clear a string. To empty one, assign an
    // empty string directly.
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.Description.Length != 0) {
      Description = other.Description;
    }
    if (other.Category != 0) {
      Category = other.Category;
    }
    if (other.SubCategory != 0) {
      SubCategory = other.SubCategory;
    }
    if (other.ValueType != 0) {
      ValueType = other.ValueType;
    }
    if (other.Units != 0) {
      Units = other.Units;
    }
    if (other.AccessRights != 0) {
      AccessRights = other.AccessRights;
    }
    if (other.FwName.Length != 0) {
      FwName = other.FwName;
    }
    if (other.StatusPath.Length != 0) {
      StatusPath = other.StatusPath;
    }
    if (other.FactoryUpdate != false) {
      FactoryUpdate = other.FactoryUpdate;
    }
    if (other.DoCopy != false) {
      DoCopy = other.DoCopy;
    }
    if (other.BackupToHasp != false) {
      BackupToHasp = other.BackupToHasp;
    }
    // An existing Timestamp is merged into, so seconds or nanos that are nonzero only on this side
    // survive. A new Timestamp is made only when this side has none.
    if (other.dateTime_ != null) {
      if (dateTime_ == null) {
        DateTime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
      }
      DateTime.MergeFrom(other.DateTime);
    }
    // Unknown fields from both sides are combined rather than replaced.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // Routes the stream into InternalMergeFrom below through the runtime's parse context.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // The loop ends when ReadTag returns 0 at the message end. A later occurrence of a scalar or
    // string field overwrites the earlier one, while repeated dateTime entries merge into one
    // Timestamp.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // The switch matches whole tags, so a known field number arriving with an unexpected
          // wire type also lands here. It is kept rather than failing the parse.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          ParameterType = input.ReadSInt32();
          break;
        }
        case 18: {
          // The decoded string goes through the Name setter, so the null check applies to parsed
          // values as well.
          Name = input.ReadString();
          break;
        }
        case 26: {
          Description = input.ReadString();
          break;
        }
        case 32: {
          Category = input.ReadSInt32();
          break;
        }
        case 40: {
          SubCategory = input.ReadSInt32();
          break;
        }
        case 48: {
          ValueType = input.ReadSInt32();
          break;
        }
        case 56: {
          Units = input.ReadSInt32();
          break;
        }
        case 64: {
          AccessRights = input.ReadSInt32();
          break;
        }
        case 74: {
          FwName = input.ReadString();
          break;
        }
        case 82: {
          StatusPath = input.ReadString();
          break;
        }
        case 88: {
          // ReadBool reads a varint and treats any nonzero value as true.
          FactoryUpdate = input.ReadBool();
          break;
        }
        case 96: {
          DoCopy = input.ReadBool();
          break;
        }
        case 104: {
          BackupToHasp = input.ReadBool();
          break;
        }
        case 114: {
          if (dateTime_ == null) {
            DateTime = new global::Google.Protobuf.WellKnownTypes.Timestamp();
          }
          // ReadMessage reads the length prefix and merges that many bytes into the Timestamp,
          // which may already hold data from an earlier occurrence.
          input.ReadMessage(DateTime);
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
