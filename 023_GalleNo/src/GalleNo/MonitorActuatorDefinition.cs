/*
 * Holds one monitor or actuator description as a protobuf message and converts it to and from the
 * protobuf wire format. Two labels, three sint32 numbers, two flags and a list of element names
 * sit beside a oneof, in which one object slot and a case tag record which of five nested
 * definition messages, if any, is present. Writing runs from WriteTo into InternalWriteTo, and
 * CalculateSize must predict the same byte count. Parsing runs from Parser or
 * MergeFrom(CodedInputStream) into InternalMergeFrom, which dispatches on each tag. Tags it does
 * not recognise are kept in _unknownFields and written back out after the known fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

#region Messages
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
[global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
public sealed partial class MonitorActuatorDefinition : pb::IMessage<MonitorActuatorDefinition>
    , pb::IBufferMessage
{
  /// <summary>
  /// Shared parser whose factory builds a fresh empty instance for every parse, so parsed messages
  /// never share state through it.
  /// </summary>
  private static readonly pb::MessageParser<MonitorActuatorDefinition> _parser = new pb::MessageParser<MonitorActuatorDefinition>(() => new MonitorActuatorDefinition());
  /// <summary>
  /// Stays null until InternalMergeFrom meets a tag outside its switch, or until a copy or merge
  /// brings in another message's unknown fields; every reader checks for null before use.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<MonitorActuatorDefinition> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Index 122 selects this message's entry in the message type list of
    // SolvatoMessagesReflection.Descriptor. Reflection and JSON formatting read field names and
    // numbers from that entry, so it must stay in line with the schema.
    get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[122]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    // Explicit interface implementation that lets code holding only an IMessage reach the same
    // static descriptor.
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public MonitorActuatorDefinition() {
    // OnConstruction is a partial method, so if no other part of this partial class implements it,
    // the language drops this call entirely.
    OnConstruction();
  }

  partial void OnConstruction();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public MonitorActuatorDefinition(MonitorActuatorDefinition other) : this() {
    // Strings are immutable in .NET, so sharing the references with the source is enough to make
    // an independent copy.
    name_ = other.name_;
    groupName_ = other.groupName_;
    type_ = other.type_;
    monitorId_ = other.monitorId_;
    isActuator_ = other.isActuator_;
    isMonitor_ = other.isMonitor_;
    // The list is cloned rather than shared, so adding to the copy's ElementsNames leaves the
    // source unchanged. The readonly field may still be assigned here because this is a
    // constructor.
    elementsNames_ = other.elementsNames_.Clone();
    arraySize_ = other.arraySize_;
    // Only the active oneof member is deep-cloned, and assigning through its property also copies
    // the case tag. If the source case is None, no branch runs and the copy keeps the None it got
    // from this().
    switch (other.MonitorActuatorDataCase) {
      case MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition:
        AxisMonitorActuatorDefinition = other.AxisMonitorActuatorDefinition.Clone();
        break;
      case MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition:
        ThermistorsMonitorActuatorDefinition = other.ThermistorsMonitorActuatorDefinition.Clone();
        break;
      case MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition:
        FloatMonitorActuatorDefinition = other.FloatMonitorActuatorDefinition.Clone();
        break;
      case MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition:
        IntMonitorActuatorDefinition = other.IntMonitorActuatorDefinition.Clone();
        break;
      case MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition:
        MonitorsActuatorsGroupDefinition = other.MonitorsActuatorsGroupDefinition.Clone();
        break;
    }

    // Clone handles a null set, so a source that never saw an unknown tag gives a copy with a null
    // set as well.
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public MonitorActuatorDefinition Clone() {
    // Deep copy built by the copy constructor. Nested messages and the element list are
    // duplicated, not shared.
    return new MonitorActuatorDefinition(this);
  }

  /// <summary>Field number for the "Name" field.</summary>
  public const int NameFieldNumber = 1;
  /// <summary>
  /// Starts as the empty string, and the setter rejects null, so Name never returns null. The
  /// Length checks in hashing, sizing and writing rely on this.
  /// </summary>
  private string name_ = "";
  /// <summary>
  /// A label for this Monitor/Actuator.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string Name {
    get { return name_; }
    set {
      // CheckNotNull throws ArgumentNullException for null, so clearing the label means assigning
      // the empty string.
      name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "GroupName" field.</summary>
  public const int GroupNameFieldNumber = 2;
  private string groupName_ = "";
  /// <summary>
  /// A label for a group of Monitors/Actuators.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public string GroupName {
    get { return groupName_; }
    set {
      groupName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "Type" field.</summary>
  public const int TypeFieldNumber = 3;
  /// <summary>
  /// Stored as a plain int but written on the wire as sint32. Zero means not set and is never
  /// written.
  /// </summary>
  private int type_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int Type {
    get { return type_; }
    set {
      type_ = value;
    }
  }

  /// <summary>Field number for the "MonitorId" field.</summary>
  public const int MonitorIdFieldNumber = 4;
  /// <summary>
  /// Same encoding as Type: sint32 on the wire, and 0 is omitted when writing.
  /// </summary>
  private int monitorId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int MonitorId {
    get { return monitorId_; }
    set {
      monitorId_ = value;
    }
  }

  /// <summary>Field number for the "IsActuator" field.</summary>
  public const int IsActuatorFieldNumber = 5;
  /// <summary>
  /// False is the default and is left out of the wire output, so a reader cannot tell an explicit
  /// false from an absent flag.
  /// </summary>
  private bool isActuator_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool IsActuator {
    get { return isActuator_; }
    set {
      isActuator_ = value;
    }
  }

  /// <summary>Field number for the "IsMonitor" field.</summary>
  public const int IsMonitorFieldNumber = 6;
  private bool isMonitor_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool IsMonitor {
    get { return isMonitor_; }
    set {
      isMonitor_ = value;
    }
  }

  /// <summary>Field number for the "ElementsNames" field.</summary>
  public const int ElementsNamesFieldNumber = 7;
  /// <summary>
  /// Codec for field 7 with tag 58, which is 7 shifted left by three bits plus wire type 2
  /// (length-delimited). Each element is written as its own tag and string.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_elementsNames_codec
      = pb::FieldCodec.ForString(58);
  /// <summary>
  /// Readonly and with no setter, so callers change the list only through its own methods. Merging
  /// appends, and a duplicate name is kept as a second entry.
  /// </summary>
  private readonly pbc::RepeatedField<string> elementsNames_ = new pbc::RepeatedField<string>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<string> ElementsNames {
    get { return elementsNames_; }
  }

  /// <summary>Field number for the "ArraySize" field.</summary>
  public const int ArraySizeFieldNumber = 8;
  /// <summary>
  /// Sint32 on the wire, so a negative value such as -1 encodes as 1 under ZigZag and takes a
  /// single byte instead of ten.
  /// </summary>
  private int arraySize_;
  /// <summary>
  /// Max number of monitors or actuators / number of elements in the monitor or actuator.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int ArraySize {
    get { return arraySize_; }
    set {
      arraySize_ = value;
    }
  }

  /// <summary>Field number for the "AxisMonitorActuatorDefinition" field.</summary>
  public const int AxisMonitorActuatorDefinitionFieldNumber = 9;
  /// <summary>
  /// First of five oneof properties. Setting any one of them replaces whatever member was active
  /// before.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::GalleNo.AxisMonitorActuatorDefinition AxisMonitorActuatorDefinition {
    // Returns null unless the stored case is this member, even when monitorActuatorData_ holds an
    // object of another member type.
    get { return monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition ? (global::GalleNo.AxisMonitorActuatorDefinition) monitorActuatorData_ : null; }
    set {
      // Assigning null clears the whole oneof to None, even if a different member was active. For
      // example, with FloatMonitorActuatorDefinition set, assigning null here drops the float
      // member too.
      monitorActuatorData_ = value;
      monitorActuatorDataCase_ = value == null ? MonitorActuatorDataOneofCase.None : MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition;
    }
  }

  /// <summary>Field number for the "ThermistorsMonitorActuatorDefinition" field.</summary>
  public const int ThermistorsMonitorActuatorDefinitionFieldNumber = 10;
  /// <summary>
  /// Oneof member for field 10, written with tag 82 (10 shifted left by three bits plus wire type
  /// 2). Its getter and setter follow the same rules as AxisMonitorActuatorDefinition.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::GalleNo.ThermistorsMonitorActuatorDefinition ThermistorsMonitorActuatorDefinition {
    get { return monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition ? (global::GalleNo.ThermistorsMonitorActuatorDefinition) monitorActuatorData_ : null; }
    set {
      monitorActuatorData_ = value;
      monitorActuatorDataCase_ = value == null ? MonitorActuatorDataOneofCase.None : MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition;
    }
  }

  /// <summary>Field number for the "FloatMonitorActuatorDefinition" field.</summary>
  public const int FloatMonitorActuatorDefinitionFieldNumber = 11;
  /// <summary>
  /// Oneof member for field 11, tag 90. Assigning null clears whichever member is active.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::GalleNo.FloatMonitorActuatorDefinition FloatMonitorActuatorDefinition {
    get { return monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition ? (global::GalleNo.FloatMonitorActuatorDefinition) monitorActuatorData_ : null; }
    set {
      monitorActuatorData_ = value;
      monitorActuatorDataCase_ = value == null ? MonitorActuatorDataOneofCase.None : MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition;
    }
  }

  /// <summary>Field number for the "IntMonitorActuatorDefinition" field.</summary>
  public const int IntMonitorActuatorDefinitionFieldNumber = 12;
  /// <summary>
  /// Oneof member for field 12, tag 98. The getter returns null unless this is the active case.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::GalleNo.IntMonitorActuatorDefinition IntMonitorActuatorDefinition {
    get { return monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition ? (global::GalleNo.IntMonitorActuatorDefinition) monitorActuatorData_ : null; }
    set {
      monitorActuatorData_ = value;
      monitorActuatorDataCase_ = value == null ? MonitorActuatorDataOneofCase.None : MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition;
    }
  }

  /// <summary>Field number for the "MonitorsActuatorsGroupDefinition" field.</summary>
  public const int MonitorsActuatorsGroupDefinitionFieldNumber = 13;
  /// <summary>
  /// Oneof member for field 13, tag 106, the last field number. All tags here stay below 128, so
  /// each fits in one varint byte.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::GalleNo.MonitorsActuatorsGroupDefinition MonitorsActuatorsGroupDefinition {
    get { return monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition ? (global::GalleNo.MonitorsActuatorsGroupDefinition) monitorActuatorData_ : null; }
    set {
      monitorActuatorData_ = value;
      monitorActuatorDataCase_ = value == null ? MonitorActuatorDataOneofCase.None : MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition;
    }
  }

  /// <summary>
  /// Single storage slot for every oneof member. Its meaning depends entirely on
  /// monitorActuatorDataCase_, and the two must always be changed together.
  /// </summary>
  private object monitorActuatorData_;
  /// <summary>Enum of possible cases for the "MonitorActuatorData" oneof.</summary>
  public enum MonitorActuatorDataOneofCase {
    /// <summary>
    /// The enum values equal the field numbers of the members, so casting the case to int gives the
    /// field number, and None is 0.
    /// </summary>
    None = 0,
    AxisMonitorActuatorDefinition = 9,
    ThermistorsMonitorActuatorDefinition = 10,
    FloatMonitorActuatorDefinition = 11,
    IntMonitorActuatorDefinition = 12,
    MonitorsActuatorsGroupDefinition = 13,
  }
  /// <summary>
  /// Tracks which member monitorActuatorData_ holds. Only the oneof setters,
  /// ClearMonitorActuatorData and the parse routines change it.
  /// </summary>
  private MonitorActuatorDataOneofCase monitorActuatorDataCase_ = MonitorActuatorDataOneofCase.None;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public MonitorActuatorDataOneofCase MonitorActuatorDataCase {
    get { return monitorActuatorDataCase_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void ClearMonitorActuatorData() {
    // Resets both the case and the slot. Reading any member property afterwards returns null.
    monitorActuatorDataCase_ = MonitorActuatorDataOneofCase.None;
    monitorActuatorData_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    // A non-MonitorActuatorDefinition argument becomes null through the as-cast, so the typed
    // overload returns false.
    return Equals(other as MonitorActuatorDefinition);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(MonitorActuatorDefinition other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // The string comparisons are ordinal and value-based, and neither side can be null because the
    // setters reject null.
    if (Name != other.Name) return false;
    if (GroupName != other.GroupName) return false;
    if (Type != other.Type) return false;
    if (MonitorId != other.MonitorId) return false;
    if (IsActuator != other.IsActuator) return false;
    if (IsMonitor != other.IsMonitor) return false;
    // RepeatedField equality compares element by element in order, so the same names in a
    // different order make the messages unequal.
    if(!elementsNames_.Equals(other.elementsNames_)) return false;
    if (ArraySize != other.ArraySize) return false;
    // Each inactive member property returns null on both sides, and object.Equals(null, null) is
    // true. Only the active member is really compared, through its own Equals.
    if (!object.Equals(AxisMonitorActuatorDefinition, other.AxisMonitorActuatorDefinition)) return false;
    if (!object.Equals(ThermistorsMonitorActuatorDefinition, other.ThermistorsMonitorActuatorDefinition)) return false;
    if (!object.Equals(FloatMonitorActuatorDefinition, other.FloatMonitorActuatorDefinition)) return false;
    if (!object.Equals(IntMonitorActuatorDefinition, other.IntMonitorActuatorDefinition)) return false;
    if (!object.Equals(MonitorsActuatorsGroupDefinition, other.MonitorsActuatorsGroupDefinition)) return false;
    // Also catches two messages whose oneof cases differ even though the member properties
    // compared above matched.
    if (MonitorActuatorDataCase != other.MonitorActuatorDataCase) return false;
    // Unknown fields count toward equality, so two messages read from byte streams with different
    // unrecognised tags are unequal.
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // XOR-combines the hashes of the fields that are not at their default value. Defaults are
    // skipped, so a message with Type 0 hashes the same as one that never set Type, which agrees
    // with Equals.
    int hash = 1;
    if (Name.Length != 0) hash ^= Name.GetHashCode();
    if (GroupName.Length != 0) hash ^= GroupName.GetHashCode();
    if (Type != 0) hash ^= Type.GetHashCode();
    if (MonitorId != 0) hash ^= MonitorId.GetHashCode();
    if (IsActuator != false) hash ^= IsActuator.GetHashCode();
    if (IsMonitor != false) hash ^= IsMonitor.GetHashCode();
    hash ^= elementsNames_.GetHashCode();
    if (ArraySize != 0) hash ^= ArraySize.GetHashCode();
    // Only the active member is hashed. The others would return null here and throw on
    // GetHashCode.
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition) hash ^= AxisMonitorActuatorDefinition.GetHashCode();
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition) hash ^= ThermistorsMonitorActuatorDefinition.GetHashCode();
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition) hash ^= FloatMonitorActuatorDefinition.GetHashCode();
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition) hash ^= IntMonitorActuatorDefinition.GetHashCode();
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition) hash ^= MonitorsActuatorsGroupDefinition.GetHashCode();
    // Mixes in the case number, for example 11 for the float member, so an empty member of one
    // case hashes differently from an empty member of another.
    hash ^= (int) monitorActuatorDataCase_;
    if (_unknownFields != null) {
      hash ^= _unknownFields.GetHashCode();
    }
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override string ToString() {
    // JsonFormatter.ToDiagnosticString produces JSON text for logs and debugging; it is not the
    // binary form.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void WriteTo(pb::CodedOutputStream output) {
    // WriteRawMessage calls back into InternalWriteTo through IBufferMessage, so all field writing
    // happens there.
    output.WriteRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
    // Fields are written in ascending field number order and only when they differ from the
    // default, so an all-default message with no unknown fields writes zero bytes.
    if (Name.Length != 0) {
      // Tag 10 is field 1 shifted left by three bits plus wire type 2, which marks a
      // length-prefixed string.
      output.WriteRawTag(10);
      output.WriteString(Name);
    }
    if (GroupName.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(GroupName);
    }
    if (Type != 0) {
      // Tag 24 is field 3 with wire type 0 (varint). WriteSInt32 applies ZigZag, so small negative
      // numbers stay short.
      output.WriteRawTag(24);
      output.WriteSInt32(Type);
    }
    if (MonitorId != 0) {
      output.WriteRawTag(32);
      output.WriteSInt32(MonitorId);
    }
    if (IsActuator != false) {
      // Tag 40 is field 5 with varint wire type. A true flag takes one byte for the tag and one
      // for the value.
      output.WriteRawTag(40);
      output.WriteBool(IsActuator);
    }
    if (IsMonitor != false) {
      output.WriteRawTag(48);
      output.WriteBool(IsMonitor);
    }
    // Writes nothing for an empty list; otherwise each name is written as its own tag 58 entry.
    elementsNames_.WriteTo(ref output, _repeated_elementsNames_codec);
    if (ArraySize != 0) {
      output.WriteRawTag(64);
      output.WriteSInt32(ArraySize);
    }
    // The case checks make sure only one oneof member is written. Each is length-prefixed by
    // WriteMessage, which takes the nested size from that member.
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition) {
      output.WriteRawTag(74);
      output.WriteMessage(AxisMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition) {
      output.WriteRawTag(82);
      output.WriteMessage(ThermistorsMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition) {
      output.WriteRawTag(90);
      output.WriteMessage(FloatMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition) {
      output.WriteRawTag(98);
      output.WriteMessage(IntMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition) {
      output.WriteRawTag(106);
      output.WriteMessage(MonitorsActuatorsGroupDefinition);
    }
    // Unrecognised fields read earlier are written back after the known ones, so they survive a
    // read and write round trip.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Must add up to exactly the bytes InternalWriteTo writes, because this number is used for
    // length prefixes and buffer sizing. When a field is added to one method, it must be added to
    // the other in the same form.
    int size = 0;
    if (Name.Length != 0) {
      // The 1 is the single tag byte; ComputeStringSize adds the length prefix and the UTF-8
      // bytes. For the name "ab" that is 1 + 1 + 2 = 4 bytes.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
    }
    if (GroupName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GroupName);
    }
    if (Type != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Type);
    }
    if (MonitorId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(MonitorId);
    }
    if (IsActuator != false) {
      // One tag byte plus one byte for the encoded true value.
      size += 1 + 1;
    }
    if (IsMonitor != false) {
      size += 1 + 1;
    }
    // Covers each element's tag, length prefix and UTF-8 bytes, and gives 0 for an empty list.
    size += elementsNames_.CalculateSize(_repeated_elementsNames_codec);
    if (ArraySize != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(ArraySize);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition) {
      // The 1 is the tag byte. ComputeMessageSize adds the nested message's own size and its
      // length prefix.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(AxisMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ThermistorsMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(FloatMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(IntMonitorActuatorDefinition);
    }
    if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(MonitorsActuatorsGroupDefinition);
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(MonitorActuatorDefinition other) {
    // Merging from null is a no-op instead of an error.
    if (other == null) {
      return;
    }
    // Scalars are copied only when the source value is non-default, so a merge can never reset a
    // field back to "", 0 or false. For example, merging a source with MonitorId 0 leaves this
    // MonitorId as it was.
    if (other.Name.Length != 0) {
      Name = other.Name;
    }
    if (other.GroupName.Length != 0) {
      GroupName = other.GroupName;
    }
    if (other.Type != 0) {
      Type = other.Type;
    }
    if (other.MonitorId != 0) {
      MonitorId = other.MonitorId;
    }
    if (other.IsActuator != false) {
      IsActuator = other.IsActuator;
    }
    if (other.IsMonitor != false) {
      IsMonitor = other.IsMonitor;
    }
    // Appends rather than replaces, so merging two messages that each list "x" gives a list with
    // "x" twice.
    elementsNames_.Add(other.elementsNames_);
    if (other.ArraySize != 0) {
      ArraySize = other.ArraySize;
    }
    // If the source's case differs from this one, the getter returns null, a fresh member is
    // created and assigned, and that discards the old member. If the cases match, the source is
    // merged field by field into the existing member.
    switch (other.MonitorActuatorDataCase) {
      case MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition:
        if (AxisMonitorActuatorDefinition == null) {
          AxisMonitorActuatorDefinition = new global::GalleNo.AxisMonitorActuatorDefinition();
        }
        AxisMonitorActuatorDefinition.MergeFrom(other.AxisMonitorActuatorDefinition);
        break;
      case MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition:
        if (ThermistorsMonitorActuatorDefinition == null) {
          ThermistorsMonitorActuatorDefinition = new global::GalleNo.ThermistorsMonitorActuatorDefinition();
        }
        ThermistorsMonitorActuatorDefinition.MergeFrom(other.ThermistorsMonitorActuatorDefinition);
        break;
      case MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition:
        if (FloatMonitorActuatorDefinition == null) {
          FloatMonitorActuatorDefinition = new global::GalleNo.FloatMonitorActuatorDefinition();
        }
        FloatMonitorActuatorDefinition.MergeFrom(other.FloatMonitorActuatorDefinition);
        break;
      case MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition:
        if (IntMonitorActuatorDefinition == null) {
          IntMonitorActuatorDefinition = new global::GalleNo.IntMonitorActuatorDefinition();
        }
        IntMonitorActuatorDefinition.MergeFrom(other.IntMonitorActuatorDefinition);
        break;
      case MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition:
        if (MonitorsActuatorsGroupDefinition == null) {
          MonitorsActuatorsGroupDefinition = new global::GalleNo.MonitorsActuatorsGroupDefinition();
        }
        MonitorsActuatorsGroupDefinition.MergeFrom(other.MonitorsActuatorsGroupDefinition);
        break;
    }

    // Combines both unknown field sets. The result stays null only when both are null.
    _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(pb::CodedInputStream input) {
    // ReadRawMessage runs InternalMergeFrom, so values already set on this instance are kept
    // unless the input overrides them.
    input.ReadRawMessage(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    uint tag;
    // ReadTag returns 0 at the end of this message's input, which ends the loop. Each case matches
    // the full tag, so a known field number arriving with an unexpected wire type falls to
    // default.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags are stored rather than skipped, so they can be written out again
            // later.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A later occurrence of the same scalar field overwrites the earlier one, so the last
            // value in the stream wins.
            Name = input.ReadString();
            break;
          }
          case 18: {
            GroupName = input.ReadString();
            break;
          }
          case 24: {
            Type = input.ReadSInt32();
            break;
          }
          case 32: {
            MonitorId = input.ReadSInt32();
            break;
          }
          case 40: {
            IsActuator = input.ReadBool();
            break;
          }
          case 48: {
            IsMonitor = input.ReadBool();
            break;
          }
          // Only the length-delimited form of field 7 is accepted. Each occurrence appends one
          // entry to the existing list.
          case 58: {
            elementsNames_.AddEntriesFrom(ref input, _repeated_elementsNames_codec);
            break;
          }
          case 64: {
            ArraySize = input.ReadSInt32();
            break;
          }
          case 74: {
            // A fresh instance is filled first with the current member when this case is already
            // active, then with the input, so repeated occurrences of field 9 merge together. If
            // another member was active, this assignment replaces it.
            global::GalleNo.AxisMonitorActuatorDefinition subBuilder = new global::GalleNo.AxisMonitorActuatorDefinition();
            if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.AxisMonitorActuatorDefinition) {
              subBuilder.MergeFrom(AxisMonitorActuatorDefinition);
            }
            input.ReadMessage(subBuilder);
            AxisMonitorActuatorDefinition = subBuilder;
            break;
          }
          case 82: {
            // Same merge-then-assign pattern for field 10. The assignment on the last line moves
            // the case tag to this member.
            global::GalleNo.ThermistorsMonitorActuatorDefinition subBuilder = new global::GalleNo.ThermistorsMonitorActuatorDefinition();
            if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.ThermistorsMonitorActuatorDefinition) {
              subBuilder.MergeFrom(ThermistorsMonitorActuatorDefinition);
            }
            input.ReadMessage(subBuilder);
            ThermistorsMonitorActuatorDefinition = subBuilder;
            break;
          }
          case 90: {
            // Same pattern for field 11. Reading it after another member discards that member, as
            // the oneof allows only one.
            global::GalleNo.FloatMonitorActuatorDefinition subBuilder = new global::GalleNo.FloatMonitorActuatorDefinition();
            if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.FloatMonitorActuatorDefinition) {
              subBuilder.MergeFrom(FloatMonitorActuatorDefinition);
            }
            input.ReadMessage(subBuilder);
            FloatMonitorActuatorDefinition = subBuilder;
            break;
          }
          case 98: {
            // Same pattern for field 12. The existing member is merged into the new builder, not
            // changed in place.
            global::GalleNo.IntMonitorActuatorDefinition subBuilder = new global::GalleNo.IntMonitorActuatorDefinition();
            if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.IntMonitorActuatorDefinition) {
              subBuilder.MergeFrom(IntMonitorActuatorDefinition);
            }
            input.ReadMessage(subBuilder);
            IntMonitorActuatorDefinition = subBuilder;
            break;
          }
          case 106: {
            // Same pattern for field 13, the last member. Whichever oneof tag comes last in the
            // stream decides the final case.
            global::GalleNo.MonitorsActuatorsGroupDefinition subBuilder = new global::GalleNo.MonitorsActuatorsGroupDefinition();
            if (monitorActuatorDataCase_ == MonitorActuatorDataOneofCase.MonitorsActuatorsGroupDefinition) {
              subBuilder.MergeFrom(MonitorsActuatorsGroupDefinition);
            }
            input.ReadMessage(subBuilder);
            MonitorsActuatorsGroupDefinition = subBuilder;
            break;
          }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
