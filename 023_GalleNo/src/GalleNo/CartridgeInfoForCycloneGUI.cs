/*
 * Holds one cartridge's status and weight readings as a Protocol Buffers message and converts it
 * to and from the binary wire format. Each value lives in a private field behind a property.
 * WriteTo hands the stream to InternalWriteTo, and MergeFrom(CodedInputStream) hands it to
 * InternalMergeFrom. CalculateSize must agree byte for byte with what InternalWriteTo emits,
 * because the library sizes buffers and length prefixes from it. Fields at their default (zero,
 * false, empty string or null timestamp) are skipped when writing, hashing and merging, so a
 * default value and an absent one cannot be told apart; tags the parser does not recognise are
 * kept in _unknownFields and written back out, so they survive a read-write round trip.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  /// <summary>
  /// Sealed message type that implements IBufferMessage, so the span-based InternalWriteTo and
  /// InternalMergeFrom hold the field logic and the stream-based WriteTo and MergeFrom only
  /// delegate to them.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class CartridgeInfoForCycloneGUI : pb::IMessage<CartridgeInfoForCycloneGUI>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory gives it a fresh empty instance for every parse, so parsed
    /// messages never share state with each other or with an earlier parse.
    /// </summary>
    private static readonly pb::MessageParser<CartridgeInfoForCycloneGUI> _parser = new pb::MessageParser<CartridgeInfoForCycloneGUI>(() => new CartridgeInfoForCycloneGUI());
    /// <summary>
    /// Stays null until InternalMergeFrom meets a tag it has no case for, or a merge brings unknown
    /// fields in; each use below either checks for null or passes it to an UnknownFieldSet helper
    /// that takes the null case.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<CartridgeInfoForCycloneGUI> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks the schema up by position in the message list of GrpcMessagesReflection.Descriptor,
      // so this index is only right while that list keeps this type in that slot.
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[41]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member, so code that holds only an IMessage reaches the same static
      // descriptor.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CartridgeInfoForCycloneGUI() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CartridgeInfoForCycloneGUI(CartridgeInfoForCycloneGUI other) : this() {
      // Strings and scalars are copied by assignment; strings are immutable, so sharing the
      // reference still leaves the copy independent.
      cartridge_ = other.cartridge_;
      active_ = other.active_;
      present_ = other.present_;
      enabled_ = other.enabled_;
      licenseName_ = other.licenseName_;
      id_ = other.id_;
      serialNumber_ = other.serialNumber_;
      // Timestamp is a mutable message, so it is cloned rather than shared; otherwise setting
      // ExpirationDate.Seconds on the copy would change the source too. A null source stays null,
      // which means the field is absent.
      expirationDate_ = other.expirationDate_ != null ? other.expirationDate_.Clone() : null;
      batchNumber_ = other.batchNumber_;
      loadCellAtoD_ = other.loadCellAtoD_;
      weightCounterMg_ = other.weightCounterMg_;
      calculatedWeightMg_ = other.calculatedWeightMg_;
      netWeightMg_ = other.netWeightMg_;
      initialWeightMg_ = other.initialWeightMg_;
      leftoverWeightMg_ = other.leftoverWeightMg_;
      selfWeightMg_ = other.selfWeightMg_;
      extraWeightMg_ = other.extraWeightMg_;
      expectedMaterial_ = other.expectedMaterial_;
      authenticationStatus_ = other.authenticationStatus_;
      // Unknown fields are cloned as well, so the copy keeps the preserved bytes without sharing
      // the set with the source.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public CartridgeInfoForCycloneGUI Clone() {
      // Deep copy through the copy constructor; the result is Equals to this instance but can be
      // changed on its own.
      return new CartridgeInfoForCycloneGUI(this);
    }

    /// <summary>Field number for the "cartridge" field.</summary>
    public const int CartridgeFieldNumber = 1;
    /// <summary>
    /// Encoded as sint32 (ZigZag), so small negative values stay short on the wire: -1 becomes 1
    /// and takes one byte, where a plain int32 negative would take ten.
    /// </summary>
    private int cartridge_;
    /// <summary>
    /// Cartridge number
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int Cartridge {
      get { return cartridge_; }
      set {
        cartridge_ = value;
      }
    }

    /// <summary>Field number for the "active" field.</summary>
    public const int ActiveFieldNumber = 2;
    private bool active_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Active {
      get { return active_; }
      set {
        active_ = value;
      }
    }

    /// <summary>Field number for the "present" field.</summary>
    public const int PresentFieldNumber = 3;
    private bool present_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Present {
      get { return present_; }
      set {
        present_ = value;
      }
    }

    /// <summary>Field number for the "enabled" field.</summary>
    public const int EnabledFieldNumber = 4;
    private bool enabled_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Enabled {
      get { return enabled_; }
      set {
        enabled_ = value;
      }
    }

    /// <summary>Field number for the "licenseName" field.</summary>
    public const int LicenseNameFieldNumber = 5;
    /// <summary>
    /// Starts as the empty string and the setter refuses null, so the .Length checks in
    /// GetHashCode, InternalWriteTo, CalculateSize and MergeFrom never meet a null string.
    /// </summary>
    private string licenseName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string LicenseName {
      get { return licenseName_; }
      set {
        // Throws ArgumentNullException for null; to clear the field, assign the empty string,
        // which is then left off the wire.
        licenseName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 6;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "serialNumber" field.</summary>
    public const int SerialNumberFieldNumber = 7;
    private string serialNumber_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string SerialNumber {
      get { return serialNumber_; }
      set {
        serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "expirationDate" field.</summary>
    public const int ExpirationDateFieldNumber = 8;
    /// <summary>
    /// Unlike the scalar fields, this one has real presence: null means absent, and any non-null
    /// Timestamp is written, even one that holds zero seconds.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp expirationDate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::Google.Protobuf.WellKnownTypes.Timestamp ExpirationDate {
      get { return expirationDate_; }
      set {
        // Accepts null without a check, which clears the field. The Timestamp is stored by
        // reference, so later changes to the assigned object show through this message.
        expirationDate_ = value;
      }
    }

    /// <summary>Field number for the "batchNumber" field.</summary>
    public const int BatchNumberFieldNumber = 9;
    private string batchNumber_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string BatchNumber {
      get { return batchNumber_; }
      set {
        batchNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "loadCellAtoD" field.</summary>
    public const int LoadCellAtoDFieldNumber = 10;
    /// <summary>
    /// Unsigned, so it is written as a plain uint32 varint rather than with ZigZag; a value of 300
    /// takes two bytes.
    /// </summary>
    private uint loadCellAtoD_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint LoadCellAtoD {
      get { return loadCellAtoD_; }
      set {
        loadCellAtoD_ = value;
      }
    }

    /// <summary>Field number for the "weightCounterMg" field.</summary>
    public const int WeightCounterMgFieldNumber = 11;
    /// <summary>
    /// This and the other *Mg values are sint32 like Cartridge; each is stored on its own, and
    /// nothing in this type relates them or checks one against another.
    /// </summary>
    private int weightCounterMg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int WeightCounterMg {
      get { return weightCounterMg_; }
      set {
        weightCounterMg_ = value;
      }
    }

    /// <summary>Field number for the "calculatedWeightMg" field.</summary>
    public const int CalculatedWeightMgFieldNumber = 12;
    private int calculatedWeightMg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculatedWeightMg {
      get { return calculatedWeightMg_; }
      set {
        calculatedWeightMg_ = value;
      }
    }

    /// <summary>Field number for the "netWeightMg" field.</summary>
    public const int NetWeightMgFieldNumber = 13;
    private int netWeightMg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int NetWeightMg {
      get { return netWeightMg_; }
      set {
        netWeightMg_ = value;
      }
    }

    /// <summary>Field number for the "initialWeightMg" field.</summary>
    public const int InitialWeightMgFieldNumber = 14;
    private int initialWeightMg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int InitialWeightMg {
      get { return initialWeightMg_; }
      set {
        initialWeightMg_ = value;
      }
    }

    /// <summary>Field number for the "leftoverWeightMg" field.</summary>
    public const int LeftoverWeightMgFieldNumber = 15;
    private int leftoverWeightMg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int LeftoverWeightMg {
      get { return leftoverWeightMg_; }
      set {
        leftoverWeightMg_ = value;
      }
    }

    /// <summary>Field number for the "selfWeightMg" field.</summary>
    public const int SelfWeightMgFieldNumber = 16;
    private int selfWeightMg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int SelfWeightMg {
      get { return selfWeightMg_; }
      set {
        selfWeightMg_ = value;
      }
    }

    /// <summary>Field number for the "extraWeightMg" field.</summary>
    public const int ExtraWeightMgFieldNumber = 17;
    private int extraWeightMg_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int ExtraWeightMg {
      get { return extraWeightMg_; }
      set {
        extraWeightMg_ = value;
      }
    }

    /// <summary>Field number for the "expectedMaterial" field.</summary>
    public const int ExpectedMaterialFieldNumber = 18;
    private string expectedMaterial_ = "";
    /// <summary>
    /// Material name
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ExpectedMaterial {
      get { return expectedMaterial_; }
      set {
        expectedMaterial_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "authenticationStatus" field.</summary>
    public const int AuthenticationStatusFieldNumber = 19;
    /// <summary>
    /// Plain int with sint32 encoding; this type gives its values no names, so any meaning comes
    /// from the code that sets and reads it.
    /// </summary>
    private int authenticationStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int AuthenticationStatus {
      get { return authenticationStatus_; }
      set {
        authenticationStatus_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CartridgeInfoForCycloneGUI);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(CartridgeInfoForCycloneGUI other) {
      // Null never equals a message, and the same reference short-circuits to true before any
      // field is compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Cartridge != other.Cartridge) return false;
      if (Active != other.Active) return false;
      if (Present != other.Present) return false;
      if (Enabled != other.Enabled) return false;
      // String != compares contents ordinally, so a difference in case or in Unicode normalisation
      // makes two messages unequal.
      if (LicenseName != other.LicenseName) return false;
      if (Id != other.Id) return false;
      if (SerialNumber != other.SerialNumber) return false;
      // object.Equals treats two nulls as equal and one null as unequal before it calls
      // Timestamp's own value equality.
      if (!object.Equals(ExpirationDate, other.ExpirationDate)) return false;
      if (BatchNumber != other.BatchNumber) return false;
      if (LoadCellAtoD != other.LoadCellAtoD) return false;
      if (WeightCounterMg != other.WeightCounterMg) return false;
      if (CalculatedWeightMg != other.CalculatedWeightMg) return false;
      if (NetWeightMg != other.NetWeightMg) return false;
      if (InitialWeightMg != other.InitialWeightMg) return false;
      if (LeftoverWeightMg != other.LeftoverWeightMg) return false;
      if (SelfWeightMg != other.SelfWeightMg) return false;
      if (ExtraWeightMg != other.ExtraWeightMg) return false;
      if (ExpectedMaterial != other.ExpectedMaterial) return false;
      if (AuthenticationStatus != other.AuthenticationStatus) return false;
      // Unknown fields count too: two messages with identical known fields but different preserved
      // unknown data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in only non-default fields, so an empty message hashes to 1. Equal
      // messages have the same fields set, so they hash alike, as Equals requires.
      int hash = 1;
      if (Cartridge != 0) hash ^= Cartridge.GetHashCode();
      if (Active != false) hash ^= Active.GetHashCode();
      if (Present != false) hash ^= Present.GetHashCode();
      if (Enabled != false) hash ^= Enabled.GetHashCode();
      if (LicenseName.Length != 0) hash ^= LicenseName.GetHashCode();
      if (Id != 0) hash ^= Id.GetHashCode();
      if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
      // Tests the backing field, so a null timestamp is skipped rather than dereferenced.
      if (expirationDate_ != null) hash ^= ExpirationDate.GetHashCode();
      if (BatchNumber.Length != 0) hash ^= BatchNumber.GetHashCode();
      if (LoadCellAtoD != 0) hash ^= LoadCellAtoD.GetHashCode();
      if (WeightCounterMg != 0) hash ^= WeightCounterMg.GetHashCode();
      if (CalculatedWeightMg != 0) hash ^= CalculatedWeightMg.GetHashCode();
      if (NetWeightMg != 0) hash ^= NetWeightMg.GetHashCode();
      if (InitialWeightMg != 0) hash ^= InitialWeightMg.GetHashCode();
      if (LeftoverWeightMg != 0) hash ^= LeftoverWeightMg.GetHashCode();
      if (SelfWeightMg != 0) hash ^= SelfWeightMg.GetHashCode();
      if (ExtraWeightMg != 0) hash ^= ExtraWeightMg.GetHashCode();
      if (ExpectedMaterial.Length != 0) hash ^= ExpectedMaterial.GetHashCode();
      if (AuthenticationStatus != 0) hash ^= AuthenticationStatus.GetHashCode();
      // Unknown fields join the hash because Equals compares them.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON text through the library's JsonFormatter, for debugging and logging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Delegates to InternalWriteTo through the library's buffer path, so the field-writing logic
      // lives in one place.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Each field is written as a tag, then a value. The tag is the field number shifted left
      // three bits, ORed with the wire type, so Cartridge (field 1, varint) gives 1<<3|0 = 8.
      // Fields go out in field-number order and only when they are non-default.
      if (Cartridge != 0) {
        output.WriteRawTag(8);
        output.WriteSInt32(Cartridge);
      }
      if (Active != false) {
        output.WriteRawTag(16);
        output.WriteBool(Active);
      }
      if (Present != false) {
        output.WriteRawTag(24);
        output.WriteBool(Present);
      }
      if (Enabled != false) {
        output.WriteRawTag(32);
        output.WriteBool(Enabled);
      }
      if (LicenseName.Length != 0) {
        // Tag 42 is field 5 with wire type 2 (length-delimited): 5<<3|2 = 42. WriteString emits
        // the UTF-8 byte length, then the bytes.
        output.WriteRawTag(42);
        output.WriteString(LicenseName);
      }
      if (Id != 0) {
        output.WriteRawTag(48);
        output.WriteSInt32(Id);
      }
      if (SerialNumber.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(SerialNumber);
      }
      if (expirationDate_ != null) {
        // Tag 66 is field 8, length-delimited; WriteMessage writes the Timestamp's own size first,
        // then its fields.
        output.WriteRawTag(66);
        output.WriteMessage(ExpirationDate);
      }
      if (BatchNumber.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(BatchNumber);
      }
      if (LoadCellAtoD != 0) {
        output.WriteRawTag(80);
        output.WriteUInt32(LoadCellAtoD);
      }
      if (WeightCounterMg != 0) {
        output.WriteRawTag(88);
        output.WriteSInt32(WeightCounterMg);
      }
      if (CalculatedWeightMg != 0) {
        output.WriteRawTag(96);
        output.WriteSInt32(CalculatedWeightMg);
      }
      if (NetWeightMg != 0) {
        output.WriteRawTag(104);
        output.WriteSInt32(NetWeightMg);
      }
      if (InitialWeightMg != 0) {
        output.WriteRawTag(112);
        output.WriteSInt32(InitialWeightMg);
      }
      if (LeftoverWeightMg != 0) {
        output.WriteRawTag(120);
        output.WriteSInt32(LeftoverWeightMg);
      }
      if (SelfWeightMg != 0) {
        // Field 16 gives tag 16<<3 = 128, which no longer fits in seven bits, so the varint takes
        // two bytes: 128 (low bits 0 with the continuation bit set), then 1. Fields 17 to 19
        // follow the same pattern; for example, ExpectedMaterial gives 18<<3|2 = 146, written as
        // 146, 1.
        output.WriteRawTag(128, 1);
        output.WriteSInt32(SelfWeightMg);
      }
      if (ExtraWeightMg != 0) {
        output.WriteRawTag(136, 1);
        output.WriteSInt32(ExtraWeightMg);
      }
      if (ExpectedMaterial.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(ExpectedMaterial);
      }
      if (AuthenticationStatus != 0) {
        output.WriteRawTag(152, 1);
        output.WriteSInt32(AuthenticationStatus);
      }
      // Unknown fields go last, after all known fields, with their original tags and bytes.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must match InternalWriteTo exactly. Each field adds its tag length plus its encoded value
      // length, under the same non-default conditions as the writer.
      int size = 0;
      if (Cartridge != 0) {
        // 1 is the tag length for fields 1 to 15. Cartridge = 3 ZigZag-encodes as 6, which is one
        // byte, so this field adds 2 in total.
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Cartridge);
      }
      if (Active != false) {
        // A bool is always one varint byte, so tag plus value is a fixed 2.
        size += 1 + 1;
      }
      if (Present != false) {
        size += 1 + 1;
      }
      if (Enabled != false) {
        size += 1 + 1;
      }
      if (LicenseName.Length != 0) {
        // ComputeStringSize includes the length prefix: "abc" costs 1 prefix byte plus 3 data
        // bytes, so the field adds 5.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LicenseName);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Id);
      }
      if (SerialNumber.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
      }
      if (expirationDate_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ExpirationDate);
      }
      if (BatchNumber.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BatchNumber);
      }
      if (LoadCellAtoD != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LoadCellAtoD);
      }
      if (WeightCounterMg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(WeightCounterMg);
      }
      if (CalculatedWeightMg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(CalculatedWeightMg);
      }
      if (NetWeightMg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(NetWeightMg);
      }
      if (InitialWeightMg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(InitialWeightMg);
      }
      if (LeftoverWeightMg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(LeftoverWeightMg);
      }
      if (SelfWeightMg != 0) {
        // Fields 16 and above add 2 here because their tags take two bytes, as InternalWriteTo
        // writes them.
        size += 2 + pb::CodedOutputStream.ComputeSInt32Size(SelfWeightMg);
      }
      if (ExtraWeightMg != 0) {
        size += 2 + pb::CodedOutputStream.ComputeSInt32Size(ExtraWeightMg);
      }
      if (ExpectedMaterial.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ExpectedMaterial);
      }
      if (AuthenticationStatus != 0) {
        size += 2 + pb::CodedOutputStream.ComputeSInt32Size(AuthenticationStatus);
      }
      if (_unknownFields != null) {
        // Adds the bytes the preserved unknown fields take when they are written.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(CartridgeInfoForCycloneGUI other) {
      // Merging null does nothing rather than throwing.
      if (other == null) {
        return;
      }
      // Only non-default values overwrite, so a merge can never reset a field to 0, false or
      // empty. With this.Cartridge = 2 and other.Cartridge = 0, the result keeps 2.
      if (other.Cartridge != 0) {
        Cartridge = other.Cartridge;
      }
      if (other.Active != false) {
        Active = other.Active;
      }
      if (other.Present != false) {
        Present = other.Present;
      }
      if (other.Enabled != false) {
        Enabled = other.Enabled;
      }
      if (other.LicenseName.Length != 0) {
        LicenseName = other.LicenseName;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.SerialNumber.Length != 0) {
        SerialNumber = other.SerialNumber;
      }
      if (other.expirationDate_ != null) {
        // The timestamp is merged field by field rather than replaced. A fresh one is created
        // first only when this message has none, so the other message's instance is not taken
        // over.
        if (expirationDate_ == null) {
          ExpirationDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        ExpirationDate.MergeFrom(other.ExpirationDate);
      }
      if (other.BatchNumber.Length != 0) {
        BatchNumber = other.BatchNumber;
      }
      if (other.LoadCellAtoD != 0) {
        LoadCellAtoD = other.LoadCellAtoD;
      }
      if (other.WeightCounterMg != 0) {
        WeightCounterMg = other.WeightCounterMg;
      }
      if (other.CalculatedWeightMg != 0) {
        CalculatedWeightMg = other.CalculatedWeightMg;
      }
      if (other.NetWeightMg != 0) {
        NetWeightMg = other.NetWeightMg;
      }
      if (other.InitialWeightMg != 0) {
        InitialWeightMg = other.InitialWeightMg;
      }
      if (other.LeftoverWeightMg != 0) {
        LeftoverWeightMg = other.LeftoverWeightMg;
      }
      if (other.SelfWeightMg != 0) {
        SelfWeightMg = other.SelfWeightMg;
      }
      if (other.ExtraWeightMg != 0) {
        ExtraWeightMg = other.ExtraWeightMg;
      }
      if (other.ExpectedMaterial.Length != 0) {
        ExpectedMaterial = other.ExpectedMaterial;
      }
      if (other.AuthenticationStatus != 0) {
        AuthenticationStatus = other.AuthenticationStatus;
      }
      // UnknownFieldSet.MergeFrom returns the combined set and creates one when this side was
      // null, so the result must be assigned back.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads through the library's buffer path into InternalMergeFrom. Values are merged into the
      // current ones rather than cleared first.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each tag read here is the
      // fully decoded varint, so a two-byte tag such as 128 arrives as one value.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag without a case, including a known field number sent with another wire type,
            // is stored with its bytes in _unknownFields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // A later occurrence of the same scalar tag overwrites an earlier one, so the last
            // value in the input wins.
            Cartridge = input.ReadSInt32();
            break;
          }
          case 16: {
            Active = input.ReadBool();
            break;
          }
          case 24: {
            Present = input.ReadBool();
            break;
          }
          case 32: {
            Enabled = input.ReadBool();
            break;
          }
          case 42: {
            LicenseName = input.ReadString();
            break;
          }
          case 48: {
            Id = input.ReadSInt32();
            break;
          }
          case 58: {
            SerialNumber = input.ReadString();
            break;
          }
          case 66: {
            // Repeated occurrences of field 8 merge into the same Timestamp instead of replacing
            // it, as MergeFrom(CartridgeInfoForCycloneGUI) does.
            if (expirationDate_ == null) {
              ExpirationDate = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(ExpirationDate);
            break;
          }
          case 74: {
            BatchNumber = input.ReadString();
            break;
          }
          case 80: {
            // Read as a plain uint32 varint, mirroring WriteUInt32 in InternalWriteTo; reading it
            // with ReadSInt32 would decode a different number.
            LoadCellAtoD = input.ReadUInt32();
            break;
          }
          case 88: {
            WeightCounterMg = input.ReadSInt32();
            break;
          }
          case 96: {
            CalculatedWeightMg = input.ReadSInt32();
            break;
          }
          case 104: {
            NetWeightMg = input.ReadSInt32();
            break;
          }
          case 112: {
            InitialWeightMg = input.ReadSInt32();
            break;
          }
          case 120: {
            LeftoverWeightMg = input.ReadSInt32();
            break;
          }
          // Case value 128 is the two-byte tag that InternalWriteTo writes as 128, 1, already
          // decoded into a single number.
          case 128: {
            SelfWeightMg = input.ReadSInt32();
            break;
          }
          case 136: {
            ExtraWeightMg = input.ReadSInt32();
            break;
          }
          case 146: {
            ExpectedMaterial = input.ReadString();
            break;
          }
          // Last known tag, 19<<3|0 = 152, read as sint32 to mirror how InternalWriteTo writes it.
          case 152: {
            AuthenticationStatus = input.ReadSInt32();
            break;
          }
        }
      }
    }
  }
}

#endregion
