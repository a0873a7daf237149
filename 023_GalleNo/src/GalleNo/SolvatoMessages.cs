#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

#region Messages
/// <summary>
/// Holds nine scalar fields, numbered 1 to 9. The int fields use the sint32 zigzag encoding, so
/// small negative values stay short on the wire. The default values 0 and false are never written,
/// so a reader cannot tell an absent field from one set to zero or false.
/// </summary>
public sealed class WasteInfo : pb::IMessage<WasteInfo>, pb::IBufferMessage {
  /// <summary>
  /// A single static parser is shared by all callers. Its factory returns a fresh, empty WasteInfo
  /// for each parse, so separate parses never share state.
  /// </summary>
  private static readonly pb::MessageParser<WasteInfo> _parser = new pb::MessageParser<WasteInfo>(() => new WasteInfo());
  /// <summary>
  /// Stays null until parsing meets an unrecognised tag, or until a clone or merge brings in
  /// unknown fields. Every use of it below checks for null first.
  /// </summary>
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<WasteInfo> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[112]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public WasteInfo() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public WasteInfo(WasteInfo other) : this() {
    wasteWeightInPercent_ = other.wasteWeightInPercent_;
    wasteInPlace_ = other.wasteInPlace_;
    wasteAlmostFull_ = other.wasteAlmostFull_;
    wasteFull_ = other.wasteFull_;
    loadCellAtoD_ = other.loadCellAtoD_;
    wasteWeight_ = other.wasteWeight_;
    rollerPumpStatus_ = other.rollerPumpStatus_;
    serviceStationPumpStatus_ = other.serviceStationPumpStatus_;
    wasteLoadCellDisconnected_ = other.wasteLoadCellDisconnected_;
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public WasteInfo Clone() {
    return new WasteInfo(this);
  }

  /// <summary>Field number for the "WasteWeightInPercent" field.</summary>
  public const int WasteWeightInPercentFieldNumber = 1;
  /// <summary>
  /// The setter below accepts any int with no range check. A value of 0 is also what a message
  /// holds when the field never arrived.
  /// </summary>
  private int wasteWeightInPercent_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int WasteWeightInPercent {
    get { return wasteWeightInPercent_; }
    set {
      wasteWeightInPercent_ = value;
    }
  }

  /// <summary>Field number for the "WasteInPlace" field.</summary>
  public const int WasteInPlaceFieldNumber = 2;
  private bool wasteInPlace_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool WasteInPlace {
    get { return wasteInPlace_; }
    set {
      wasteInPlace_ = value;
    }
  }

  /// <summary>Field number for the "WasteAlmostFull" field.</summary>
  public const int WasteAlmostFullFieldNumber = 3;
  private bool wasteAlmostFull_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool WasteAlmostFull {
    get { return wasteAlmostFull_; }
    set {
      wasteAlmostFull_ = value;
    }
  }

  /// <summary>Field number for the "WasteFull" field.</summary>
  public const int WasteFullFieldNumber = 4;
  private bool wasteFull_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool WasteFull {
    get { return wasteFull_; }
    set {
      wasteFull_ = value;
    }
  }

  /// <summary>Field number for the "LoadCellAtoD" field.</summary>
  public const int LoadCellAtoDFieldNumber = 5;
  /// <summary>
  /// Like the other int fields, this is stored as given and written with zigzag encoding, so
  /// negative readings cost no more than positive ones of the same size.
  /// </summary>
  private int loadCellAtoD_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int LoadCellAtoD {
    get { return loadCellAtoD_; }
    set {
      loadCellAtoD_ = value;
    }
  }

  /// <summary>Field number for the "WasteWeight" field.</summary>
  public const int WasteWeightFieldNumber = 6;
  private int wasteWeight_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int WasteWeight {
    get { return wasteWeight_; }
    set {
      wasteWeight_ = value;
    }
  }

  /// <summary>Field number for the "RollerPumpStatus" field.</summary>
  public const int RollerPumpStatusFieldNumber = 7;
  private int rollerPumpStatus_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int RollerPumpStatus {
    get { return rollerPumpStatus_; }
    set {
      rollerPumpStatus_ = value;
    }
  }

  /// <summary>Field number for the "ServiceStationPumpStatus" field.</summary>
  public const int ServiceStationPumpStatusFieldNumber = 8;
  private int serviceStationPumpStatus_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int ServiceStationPumpStatus {
    get { return serviceStationPumpStatus_; }
    set {
      serviceStationPumpStatus_ = value;
    }
  }

  /// <summary>Field number for the "WasteLoadCellDisconnected" field.</summary>
  public const int WasteLoadCellDisconnectedFieldNumber = 9;
  private bool wasteLoadCellDisconnected_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool WasteLoadCellDisconnected {
    get { return wasteLoadCellDisconnected_; }
    set {
      wasteLoadCellDisconnected_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as WasteInfo);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(WasteInfo other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (WasteWeightInPercent != other.WasteWeightInPercent) return false;
    if (WasteInPlace != other.WasteInPlace) return false;
    if (WasteAlmostFull != other.WasteAlmostFull) return false;
    if (WasteFull != other.WasteFull) return false;
    if (LoadCellAtoD != other.LoadCellAtoD) return false;
    if (WasteWeight != other.WasteWeight) return false;
    if (RollerPumpStatus != other.RollerPumpStatus) return false;
    if (ServiceStationPumpStatus != other.ServiceStationPumpStatus) return false;
    if (WasteLoadCellDisconnected != other.WasteLoadCellDisconnected) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of each field that is not at its default. For example, if
    // only WasteWeightInPercent is 5, the result is 1 ^ 5 = 4. Because default fields are skipped,
    // messages that Equals treats as equal also get the same hash.
    int hash = 1;
    if (WasteWeightInPercent != 0) hash ^= WasteWeightInPercent.GetHashCode();
    if (WasteInPlace != false) hash ^= WasteInPlace.GetHashCode();
    if (WasteAlmostFull != false) hash ^= WasteAlmostFull.GetHashCode();
    if (WasteFull != false) hash ^= WasteFull.GetHashCode();
    if (LoadCellAtoD != 0) hash ^= LoadCellAtoD.GetHashCode();
    if (WasteWeight != 0) hash ^= WasteWeight.GetHashCode();
    if (RollerPumpStatus != 0) hash ^= RollerPumpStatus.GetHashCode();
    if (ServiceStationPumpStatus != 0) hash ^= ServiceStationPumpStatus.GetHashCode();
    if (WasteLoadCellDisconnected != false) hash ^= WasteLoadCellDisconnected.GetHashCode();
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
    if (WasteWeightInPercent != 0) {
      output.WriteRawTag(8);
      // Zigzag maps -1 to 1 and 1 to 2. So -1 takes one byte here, where plain int32 encoding of a
      // negative number takes ten.
      output.WriteSInt32(WasteWeightInPercent);
    }
    if (WasteInPlace != false) {
      output.WriteRawTag(16);
      output.WriteBool(WasteInPlace);
    }
    if (WasteAlmostFull != false) {
      output.WriteRawTag(24);
      output.WriteBool(WasteAlmostFull);
    }
    if (WasteFull != false) {
      output.WriteRawTag(32);
      output.WriteBool(WasteFull);
    }
    if (LoadCellAtoD != 0) {
      output.WriteRawTag(40);
      output.WriteSInt32(LoadCellAtoD);
    }
    if (WasteWeight != 0) {
      output.WriteRawTag(48);
      output.WriteSInt32(WasteWeight);
    }
    if (RollerPumpStatus != 0) {
      output.WriteRawTag(56);
      output.WriteSInt32(RollerPumpStatus);
    }
    if (ServiceStationPumpStatus != 0) {
      output.WriteRawTag(64);
      output.WriteSInt32(ServiceStationPumpStatus);
    }
    if (WasteLoadCellDisconnected != false) {
      output.WriteRawTag(72);
      output.WriteBool(WasteLoadCellDisconnected);
    }
    // Unknown fields go out last, in the form in which they were read.
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    int size = 0;
    if (WasteWeightInPercent != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(WasteWeightInPercent);
    }
    if (WasteInPlace != false) {
      size += 1 + 1;
    }
    if (WasteAlmostFull != false) {
      size += 1 + 1;
    }
    if (WasteFull != false) {
      size += 1 + 1;
    }
    if (LoadCellAtoD != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(LoadCellAtoD);
    }
    if (WasteWeight != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(WasteWeight);
    }
    if (RollerPumpStatus != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(RollerPumpStatus);
    }
    if (ServiceStationPumpStatus != 0) {
      size += 1 + pb::CodedOutputStream.ComputeSInt32Size(ServiceStationPumpStatus);
    }
    if (WasteLoadCellDisconnected != false) {
      size += 1 + 1;
    }
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(WasteInfo other) {
    if (other == null) {
      return;
    }
    if (other.WasteWeightInPercent != 0) {
      WasteWeightInPercent = other.WasteWeightInPercent;
    }
    if (other.WasteInPlace != false) {
      WasteInPlace = other.WasteInPlace;
    }
    if (other.WasteAlmostFull != false) {
      WasteAlmostFull = other.WasteAlmostFull;
    }
    if (other.WasteFull != false) {
      WasteFull = other.WasteFull;
    }
    if (other.LoadCellAtoD != 0) {
      LoadCellAtoD = other.LoadCellAtoD;
    }
    if (other.WasteWeight != 0) {
      WasteWeight = other.WasteWeight;
    }
    if (other.RollerPumpStatus != 0) {
      RollerPumpStatus = other.RollerPumpStatus;
    }
    if (other.ServiceStationPumpStatus != 0) {
      ServiceStationPumpStatus = other.ServiceStationPumpStatus;
    }
    if (other.WasteLoadCellDisconnected != false) {
      WasteLoadCellDisconnected = other.WasteLoadCellDisconnected;
    }
    // Combines both sets of unknown fields into this message's set, creating the set if it was
    // null.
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
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // An unrecognised tag has its whole field consumed and stored. This keeps the read
          // position aligned with the next tag and lets WriteTo emit the field again.
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 8: {
          // Tag 8 is field 1 with the varint wire type. ReadSInt32 reverses the zigzag mapping, so
          // a wire value of 1 becomes -1.
          WasteWeightInPercent = input.ReadSInt32();
          break;
        }
        case 16: {
          WasteInPlace = input.ReadBool();
          break;
        }
        case 24: {
          WasteAlmostFull = input.ReadBool();
          break;
        }
        case 32: {
          WasteFull = input.ReadBool();
          break;
        }
        case 40: {
          LoadCellAtoD = input.ReadSInt32();
          break;
        }
        case 48: {
          WasteWeight = input.ReadSInt32();
          break;
        }
        case 56: {
          RollerPumpStatus = input.ReadSInt32();
          break;
        }
        case 64: {
          ServiceStationPumpStatus = input.ReadSInt32();
          break;
        }
        case 72: {
          WasteLoadCellDisconnected = input.ReadBool();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Holds four repeated message fields, one list for each parameter value type. Each list is created
/// with the message and is never null, so an empty list is the default state and is written as
/// nothing.
/// </summary>
public sealed class ParameterValuesMessage : pb::IMessage<ParameterValuesMessage>, pb::IBufferMessage {
  /// <summary>
  /// A shared parser whose factory builds an empty message with four empty lists.
  /// </summary>
  private static readonly pb::MessageParser<ParameterValuesMessage> _parser = new pb::MessageParser<ParameterValuesMessage>(() => new ParameterValuesMessage());
  private pb::UnknownFieldSet _unknownFields;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pb::MessageParser<ParameterValuesMessage> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public static pbr::MessageDescriptor Descriptor {
    // Returns entry 113 of the same file descriptor's message list, immediately after the entry
    // used by WasteInfo.
    get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[113]; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ParameterValuesMessage() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ParameterValuesMessage(ParameterValuesMessage other) : this() {
    booleanParameterValues_ = other.booleanParameterValues_.Clone();
    integerParameterValues_ = other.integerParameterValues_.Clone();
    doubleParameterValues_ = other.doubleParameterValues_.Clone();
    stringParameterValues_ = other.stringParameterValues_.Clone();
    _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public ParameterValuesMessage Clone() {
    return new ParameterValuesMessage(this);
  }

  /// <summary>Field number for the "BooleanParameterValues" field.</summary>
  public const int BooleanParameterValuesFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1 shifted left three bits, combined with wire type 2 for length-delimited
  /// data. The parser builds each element from its own length-prefixed bytes. The same rule gives
  /// tags 18, 26 and 34 for fields 2 to 4.
  /// </summary>
  private static readonly pb::FieldCodec<global::GalleNo.BooleanParameterValue> _repeated_booleanParameterValues_codec
      = pb::FieldCodec.ForMessage(10, global::GalleNo.BooleanParameterValue.Parser);
  /// <summary>
  /// The field is readonly and the property below has no setter. Callers change the list's contents
  /// but can never swap in another list, so the codecs and the copy constructor always see this one
  /// object.
  /// </summary>
  private readonly pbc::RepeatedField<global::GalleNo.BooleanParameterValue> booleanParameterValues_ = new pbc::RepeatedField<global::GalleNo.BooleanParameterValue>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::GalleNo.BooleanParameterValue> BooleanParameterValues {
    get { return booleanParameterValues_; }
  }

  /// <summary>Field number for the "IntegerParameterValues" field.</summary>
  public const int IntegerParameterValuesFieldNumber = 2;
  private static readonly pb::FieldCodec<global::GalleNo.IntegerParameterValue> _repeated_integerParameterValues_codec
      = pb::FieldCodec.ForMessage(18, global::GalleNo.IntegerParameterValue.Parser);
  private readonly pbc::RepeatedField<global::GalleNo.IntegerParameterValue> integerParameterValues_ = new pbc::RepeatedField<global::GalleNo.IntegerParameterValue>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::GalleNo.IntegerParameterValue> IntegerParameterValues {
    get { return integerParameterValues_; }
  }

  /// <summary>Field number for the "DoubleParameterValues" field.</summary>
  public const int DoubleParameterValuesFieldNumber = 3;
  private static readonly pb::FieldCodec<global::GalleNo.DoubleParameterValue> _repeated_doubleParameterValues_codec
      = pb::FieldCodec.ForMessage(26, global::GalleNo.DoubleParameterValue.Parser);
  private readonly pbc::RepeatedField<global::GalleNo.DoubleParameterValue> doubleParameterValues_ = new pbc::RepeatedField<global::GalleNo.DoubleParameterValue>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::GalleNo.DoubleParameterValue> DoubleParameterValues {
    get { return doubleParameterValues_; }
  }

  /// <summary>Field number for the "StringParameterValues" field.</summary>
  public const int StringParameterValuesFieldNumber = 4;
  private static readonly pb::FieldCodec<global::GalleNo.StringParameterValue> _repeated_stringParameterValues_codec
      = pb::FieldCodec.ForMessage(34, global::GalleNo.StringParameterValue.Parser);
  private readonly pbc::RepeatedField<global::GalleNo.StringParameterValue> stringParameterValues_ = new pbc::RepeatedField<global::GalleNo.StringParameterValue>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public pbc::RepeatedField<global::GalleNo.StringParameterValue> StringParameterValues {
    get { return stringParameterValues_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    return Equals(other as ParameterValuesMessage);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(ParameterValuesMessage other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if(!booleanParameterValues_.Equals(other.booleanParameterValues_)) return false;
    if(!integerParameterValues_.Equals(other.integerParameterValues_)) return false;
    if(!doubleParameterValues_.Equals(other.doubleParameterValues_)) return false;
    if(!stringParameterValues_.Equals(other.stringParameterValues_)) return false;
    return Equals(_unknownFields, other._unknownFields);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override int GetHashCode() {
    // Unlike WasteInfo, every list is hashed even when it is empty, because the list objects
    // themselves are never null.
    int hash = 1;
    hash ^= booleanParameterValues_.GetHashCode();
    hash ^= integerParameterValues_.GetHashCode();
    hash ^= doubleParameterValues_.GetHashCode();
    hash ^= stringParameterValues_.GetHashCode();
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
    booleanParameterValues_.WriteTo(ref output, _repeated_booleanParameterValues_codec);
    integerParameterValues_.WriteTo(ref output, _repeated_integerParameterValues_codec);
    doubleParameterValues_.WriteTo(ref output, _repeated_doubleParameterValues_codec);
    stringParameterValues_.WriteTo(ref output, _repeated_stringParameterValues_codec);
    if (_unknownFields != null) {
      _unknownFields.WriteTo(ref output);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // Each list adds up the tag, length prefix and body size of every element, using the same
    // codec that writing uses, so the total matches the bytes that InternalWriteTo produces.
    int size = 0;
    size += booleanParameterValues_.CalculateSize(_repeated_booleanParameterValues_codec);
    size += integerParameterValues_.CalculateSize(_repeated_integerParameterValues_codec);
    size += doubleParameterValues_.CalculateSize(_repeated_doubleParameterValues_codec);
    size += stringParameterValues_.CalculateSize(_repeated_stringParameterValues_codec);
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void MergeFrom(ParameterValuesMessage other) {
    if (other == null) {
      return;
    }
    booleanParameterValues_.Add(other.booleanParameterValues_);
    integerParameterValues_.Add(other.integerParameterValues_);
    doubleParameterValues_.Add(other.doubleParameterValues_);
    stringParameterValues_.Add(other.stringParameterValues_);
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
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
          break;
        case 10: {
          // AddEntriesFrom reads the length prefix, parses one BooleanParameterValue with the
          // codec's parser, and appends it to the list.
          booleanParameterValues_.AddEntriesFrom(ref input, _repeated_booleanParameterValues_codec);
          break;
        }
        case 18: {
          integerParameterValues_.AddEntriesFrom(ref input, _repeated_integerParameterValues_codec);
          break;
        }
        case 26: {
          doubleParameterValues_.AddEntriesFrom(ref input, _repeated_doubleParameterValues_codec);
          break;
        }
        case 34: {
          // String entries are decoded the same way as the other three lists, each one parsed as
          // its own message before it is appended.
          stringParameterValues_.AddEntriesFrom(ref input, _repeated_stringParameterValues_codec);
          break;
        }
      }
    }
  }
}

#endregion

}

#endregion Designer generated code
