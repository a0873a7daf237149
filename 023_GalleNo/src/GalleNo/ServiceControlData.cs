/*
 * Holds one status snapshot of nineteen numbered fields (thirteen nested messages, three booleans
 * and three repeated message lists) and converts it to and from the Protocol Buffers binary wire
 * format using Google.Protobuf. Reading goes through Parser or MergeFrom(CodedInputStream), which
 * hands off to InternalMergeFrom. Writing goes through WriteTo, which hands off to
 * InternalWriteTo, and CalculateSize must predict exactly the byte count that InternalWriteTo
 * emits. Fields holding null or false count as unset: they are skipped when writing, sizing and
 * hashing, and MergeFrom never copies them over. Tags this type does not recognise while reading
 * are kept in _unknownFields and written back after the known fields, so a round trip keeps them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {
  /// <summary>
  /// Sealed message type. IBufferMessage supplies the InternalWriteTo and InternalMergeFrom entry
  /// points that WriteRawMessage and ReadRawMessage call back into.
  /// </summary>
  public sealed class ServiceControlData : pb::IMessage<ServiceControlData>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds a fresh empty instance for every parse, so parsed
    /// messages never share state through it.
    /// </summary>
    private static readonly pb::MessageParser<ServiceControlData> _parser = new pb::MessageParser<ServiceControlData>(() => new ServiceControlData());
    /// <summary>
    /// Stays null until a parse meets an unhandled tag or a merge brings unknown data in. Equals,
    /// GetHashCode, InternalWriteTo and CalculateSize each null-check it or compare it through the
    /// static object.Equals.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ServiceControlData> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Finds this type's schema by position: index 66 in the message list of
      // SolvatoMessagesReflection.Descriptor, so the entry at that index must describe this
      // message.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[66]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServiceControlData() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServiceControlData(ServiceControlData other) : this() {
      // Deep copy: each nested message is cloned rather than shared, and a null source field stays
      // null, so later edits to the copy never reach other.
      rAxis_ = other.rAxis_ != null ? other.rAxis_.Clone() : null;
      zAxis_ = other.zAxis_ != null ? other.zAxis_.Clone() : null;
      uvAxis_ = other.uvAxis_ != null ? other.uvAxis_.Clone() : null;
      serviceStationAxis_ = other.serviceStationAxis_ != null ? other.serviceStationAxis_.Clone() : null;
      thetaAxis_ = other.thetaAxis_ != null ? other.thetaAxis_.Clone() : null;
      rollerAxis_ = other.rollerAxis_ != null ? other.rollerAxis_.Clone() : null;
      mainUv_ = other.mainUv_ != null ? other.mainUv_.Clone() : null;
      // Booleans are values and are copied directly.
      ssLed_ = other.ssLed_;
      doors_ = other.doors_ != null ? other.doors_.Clone() : null;
      wasteCuring_ = other.wasteCuring_ != null ? other.wasteCuring_.Clone() : null;
      environment_ = other.environment_ != null ? other.environment_.Clone() : null;
      pressVac_ = other.pressVac_ != null ? other.pressVac_.Clone() : null;
      printBlock_ = other.printBlock_ != null ? other.printBlock_.Clone() : null;
      // Repeated lists are readonly and initialised at declaration, so they are never null and are
      // cloned without a null check.
      fans_ = other.fans_.Clone();
      rgbStrips_ = other.rgbStrips_.Clone();
      wastePumps_ = other.wastePumps_ != null ? other.wastePumps_.Clone() : null;
      materialsPumpsStatuses_ = other.materialsPumpsStatuses_.Clone();
      cabinetfloodok_ = other.cabinetfloodok_;
      purgeunitinplace_ = other.purgeunitinplace_;
      // Unknown fields are copied as well, so the clone still carries them when it is written out.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServiceControlData Clone() {
      // Returns an independent deep copy built by the copy constructor above.
      return new ServiceControlData(this);
    }

    /// <summary>Field number for the "r_axis" field.</summary>
    public const int RAxisFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent, and it is then left out of the wire output, the hash and
    /// merges. The same holds for every nested-message field below.
    /// </summary>
    private global::GalleNo.LinearAxisData rAxis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.LinearAxisData RAxis {
      get { return rAxis_; }
      set {
        // The setter accepts any value, including null, which clears the field. The object is
        // stored by reference, so later changes to it show up through this message.
        rAxis_ = value;
      }
    }

    /// <summary>Field number for the "z_axis" field.</summary>
    public const int ZAxisFieldNumber = 2;
    private global::GalleNo.LinearAxisData zAxis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.LinearAxisData ZAxis {
      get { return zAxis_; }
      set {
        zAxis_ = value;
      }
    }

    /// <summary>Field number for the "uv_axis" field.</summary>
    public const int UvAxisFieldNumber = 3;
    private global::GalleNo.LinearAxisData uvAxis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.LinearAxisData UvAxis {
      get { return uvAxis_; }
      set {
        uvAxis_ = value;
      }
    }

    /// <summary>Field number for the "service_station_axis" field.</summary>
    public const int ServiceStationAxisFieldNumber = 4;
    private global::GalleNo.LinearAxisData serviceStationAxis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.LinearAxisData ServiceStationAxis {
      get { return serviceStationAxis_; }
      set {
        serviceStationAxis_ = value;
      }
    }

    /// <summary>Field number for the "theta_axis" field.</summary>
    public const int ThetaAxisFieldNumber = 5;
    private global::GalleNo.RotationalAxisData thetaAxis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.RotationalAxisData ThetaAxis {
      get { return thetaAxis_; }
      set {
        thetaAxis_ = value;
      }
    }

    /// <summary>Field number for the "roller_axis" field.</summary>
    public const int RollerAxisFieldNumber = 6;
    private global::GalleNo.RotationalAxisData rollerAxis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.RotationalAxisData RollerAxis {
      get { return rollerAxis_; }
      set {
        rollerAxis_ = value;
      }
    }

    /// <summary>Field number for the "main_uv" field.</summary>
    public const int MainUvFieldNumber = 7;
    private global::GalleNo.UvData mainUv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.UvData MainUv {
      get { return mainUv_; }
      set {
        mainUv_ = value;
      }
    }

    /// <summary>Field number for the "ss_led" field.</summary>
    public const int SsLedFieldNumber = 8;
    /// <summary>
    /// False is the default and counts as unset. It is never written, so a reader cannot tell an
    /// explicit false from a missing field.
    /// </summary>
    private bool ssLed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool SsLed {
      get { return ssLed_; }
      set {
        ssLed_ = value;
      }
    }

    /// <summary>Field number for the "doors" field.</summary>
    public const int DoorsFieldNumber = 9;
    private global::GalleNo.DoorData doors_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.DoorData Doors {
      get { return doors_; }
      set {
        doors_ = value;
      }
    }

    /// <summary>Field number for the "waste_curing" field.</summary>
    public const int WasteCuringFieldNumber = 10;
    private global::GalleNo.WasteCuringData wasteCuring_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.WasteCuringData WasteCuring {
      get { return wasteCuring_; }
      set {
        wasteCuring_ = value;
      }
    }

    /// <summary>Field number for the "environment" field.</summary>
    public const int EnvironmentFieldNumber = 11;
    private global::GalleNo.EnvironmentData environment_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.EnvironmentData Environment {
      get { return environment_; }
      set {
        environment_ = value;
      }
    }

    /// <summary>Field number for the "press_vac" field.</summary>
    public const int PressVacFieldNumber = 12;
    private global::GalleNo.PressVacData pressVac_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.PressVacData PressVac {
      get { return pressVac_; }
      set {
        pressVac_ = value;
      }
    }

    /// <summary>Field number for the "print_block" field.</summary>
    public const int PrintBlockFieldNumber = 13;
    private global::GalleNo.PrintBlockData printBlock_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.PrintBlockData PrintBlock {
      get { return printBlock_; }
      set {
        printBlock_ = value;
      }
    }

    /// <summary>Field number for the "fans" field.</summary>
    public const int FansFieldNumber = 14;
    /// <summary>
    /// Codec for field 14. Tag 114 = (14 &lt;&lt; 3) | 2, the length-delimited wire type, and
    /// InternalMergeFrom matches the same value.
    /// </summary>
    private static readonly pb::FieldCodec<global::GalleNo.FanData> _repeated_fans_codec
        = pb::FieldCodec.ForMessage(114, global::GalleNo.FanData.Parser);
    /// <summary>
    /// Readonly and created here, so the list is never null. The property has no setter, so callers
    /// change the list in place through calls such as Add and Clear.
    /// </summary>
    private readonly pbc::RepeatedField<global::GalleNo.FanData> fans_ = new pbc::RepeatedField<global::GalleNo.FanData>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::GalleNo.FanData> Fans {
      get { return fans_; }
    }

    /// <summary>Field number for the "rgb_strips" field.</summary>
    public const int RgbStripsFieldNumber = 15;
    /// <summary>
    /// Tag 122 = (15 &lt;&lt; 3) | 2 for field 15, the highest field number whose tag still fits in
    /// one byte.
    /// </summary>
    private static readonly pb::FieldCodec<global::GalleNo.RgbLedStripData> _repeated_rgbStrips_codec
        = pb::FieldCodec.ForMessage(122, global::GalleNo.RgbLedStripData.Parser);
    private readonly pbc::RepeatedField<global::GalleNo.RgbLedStripData> rgbStrips_ = new pbc::RepeatedField<global::GalleNo.RgbLedStripData>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::GalleNo.RgbLedStripData> RgbStrips {
      get { return rgbStrips_; }
    }

    /// <summary>Field number for the "waste_pumps" field.</summary>
    public const int WastePumpsFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field whose tag, (16 &lt;&lt; 3) | 2 = 130, needs two varint bytes,
    /// which changes how it is written and sized below.
    /// </summary>
    private global::GalleNo.WastePumpsData wastePumps_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.WastePumpsData WastePumps {
      get { return wastePumps_; }
      set {
        wastePumps_ = value;
      }
    }

    /// <summary>Field number for the "materials_pumps_statuses" field.</summary>
    public const int MaterialsPumpsStatusesFieldNumber = 17;
    /// <summary>
    /// Tag 138 = (17 &lt;&lt; 3) | 2. The codec writes it on the wire as the two bytes 138, 1.
    /// </summary>
    private static readonly pb::FieldCodec<global::GalleNo.MaterialPumpStatusData> _repeated_materialsPumpsStatuses_codec
        = pb::FieldCodec.ForMessage(138, global::GalleNo.MaterialPumpStatusData.Parser);
    private readonly pbc::RepeatedField<global::GalleNo.MaterialPumpStatusData> materialsPumpsStatuses_ = new pbc::RepeatedField<global::GalleNo.MaterialPumpStatusData>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::GalleNo.MaterialPumpStatusData> MaterialsPumpsStatuses {
      get { return materialsPumpsStatuses_; }
    }

    /// <summary>Field number for the "cabinetfloodok" field.</summary>
    public const int CabinetfloodokFieldNumber = 18;
    /// <summary>
    /// Like ssLed_, false counts as unset. Its tag (18 &lt;&lt; 3) | 0 = 144 takes two bytes on the
    /// wire.
    /// </summary>
    private bool cabinetfloodok_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Cabinetfloodok {
      get { return cabinetfloodok_; }
      set {
        cabinetfloodok_ = value;
      }
    }

    /// <summary>Field number for the "purgeunitinplace" field.</summary>
    public const int PurgeunitinplaceFieldNumber = 19;
    private bool purgeunitinplace_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Purgeunitinplace {
      get { return purgeunitinplace_; }
      set {
        purgeunitinplace_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // Any object that is not a ServiceControlData, including null, becomes null through the as
      // cast and so compares unequal.
      return Equals(other as ServiceControlData);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ServiceControlData other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Identity shortcut: an instance equals itself without walking its fields.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals returns true when both sides are null and calls the nested type's Equals
      // otherwise. An absent field therefore equals only another absent field, never an empty
      // instance.
      if (!object.Equals(RAxis, other.RAxis)) return false;
      if (!object.Equals(ZAxis, other.ZAxis)) return false;
      if (!object.Equals(UvAxis, other.UvAxis)) return false;
      if (!object.Equals(ServiceStationAxis, other.ServiceStationAxis)) return false;
      if (!object.Equals(ThetaAxis, other.ThetaAxis)) return false;
      if (!object.Equals(RollerAxis, other.RollerAxis)) return false;
      if (!object.Equals(MainUv, other.MainUv)) return false;
      if (SsLed != other.SsLed) return false;
      if (!object.Equals(Doors, other.Doors)) return false;
      if (!object.Equals(WasteCuring, other.WasteCuring)) return false;
      if (!object.Equals(Environment, other.Environment)) return false;
      if (!object.Equals(PressVac, other.PressVac)) return false;
      if (!object.Equals(PrintBlock, other.PrintBlock)) return false;
      // RepeatedField equality compares counts and then elements in order, so the same elements in
      // a different order make the messages unequal.
      if(!fans_.Equals(other.fans_)) return false;
      if(!rgbStrips_.Equals(other.rgbStrips_)) return false;
      if (!object.Equals(WastePumps, other.WastePumps)) return false;
      if(!materialsPumpsStatuses_.Equals(other.materialsPumpsStatuses_)) return false;
      if (Cabinetfloodok != other.Cabinetfloodok) return false;
      if (Purgeunitinplace != other.Purgeunitinplace) return false;
      // Unknown fields take part in equality, so two messages that differ only in unrecognised
      // data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Combines field hashes with XOR, starting from a seed of 1. Null messages and false flags
      // are skipped the same way serialisation skips them, so equal messages get equal hashes.
      int hash = 1;
      if (rAxis_ != null) hash ^= RAxis.GetHashCode();
      if (zAxis_ != null) hash ^= ZAxis.GetHashCode();
      if (uvAxis_ != null) hash ^= UvAxis.GetHashCode();
      if (serviceStationAxis_ != null) hash ^= ServiceStationAxis.GetHashCode();
      if (thetaAxis_ != null) hash ^= ThetaAxis.GetHashCode();
      if (rollerAxis_ != null) hash ^= RollerAxis.GetHashCode();
      if (mainUv_ != null) hash ^= MainUv.GetHashCode();
      if (SsLed != false) hash ^= SsLed.GetHashCode();
      if (doors_ != null) hash ^= Doors.GetHashCode();
      if (wasteCuring_ != null) hash ^= WasteCuring.GetHashCode();
      if (environment_ != null) hash ^= Environment.GetHashCode();
      if (pressVac_ != null) hash ^= PressVac.GetHashCode();
      if (printBlock_ != null) hash ^= PrintBlock.GetHashCode();
      // Lists are hashed even when empty, since they are never null.
      hash ^= fans_.GetHashCode();
      hash ^= rgbStrips_.GetHashCode();
      if (wastePumps_ != null) hash ^= WastePumps.GetHashCode();
      hash ^= materialsPumpsStatuses_.GetHashCode();
      if (Cabinetfloodok != false) hash ^= Cabinetfloodok.GetHashCode();
      if (Purgeunitinplace != false) hash ^= Purgeunitinplace.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Gives a JSON rendering meant for logs and debugging, not for exchanging data.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the buffer-based writer, which calls back into InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field number. Each message field gets its tag byte first,
      // here 10 = (1 << 3) | 2, and WriteMessage then adds a length prefix before the nested
      // bytes.
      if (rAxis_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(RAxis);
      }
      if (zAxis_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(ZAxis);
      }
      if (uvAxis_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(UvAxis);
      }
      if (serviceStationAxis_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(ServiceStationAxis);
      }
      if (thetaAxis_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(ThetaAxis);
      }
      if (rollerAxis_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(RollerAxis);
      }
      if (mainUv_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(MainUv);
      }
      // Tag 64 = (8 << 3) | 0, the varint wire type. Only true is written, as a single byte.
      if (SsLed != false) {
        output.WriteRawTag(64);
        output.WriteBool(SsLed);
      }
      if (doors_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(Doors);
      }
      if (wasteCuring_ != null) {
        output.WriteRawTag(82);
        output.WriteMessage(WasteCuring);
      }
      if (environment_ != null) {
        output.WriteRawTag(90);
        output.WriteMessage(Environment);
      }
      if (pressVac_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(PressVac);
      }
      if (printBlock_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(PrintBlock);
      }
      // Each repeated list writes a tag and a length-delimited element for every entry through its
      // codec. An empty list writes nothing.
      fans_.WriteTo(ref output, _repeated_fans_codec);
      rgbStrips_.WriteTo(ref output, _repeated_rgbStrips_codec);
      if (wastePumps_ != null) {
        // Tag 130 as a varint takes two bytes. The first is (130 & 0x7F) = 2 with the continuation
        // bit set, giving 130, and the second is 130 >> 7 = 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(WastePumps);
      }
      materialsPumpsStatuses_.WriteTo(ref output, _repeated_materialsPumpsStatuses_codec);
      if (Cabinetfloodok != false) {
        // Tag 144 for field 18 with the varint type, also two bytes: 144, 1.
        output.WriteRawTag(144, 1);
        output.WriteBool(Cabinetfloodok);
      }
      if (Purgeunitinplace != false) {
        output.WriteRawTag(152, 1);
        output.WriteBool(Purgeunitinplace);
      }
      // Unknown fields go after all known ones, so data this type could not interpret survives a
      // read-and-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must match, byte for byte, what InternalWriteTo emits for the same state. A change to
      // either method needs the same change in the other.
      int size = 0;
      if (rAxis_ != null) {
        // One tag byte, since fields 1 to 15 fit in one, plus ComputeMessageSize, which counts the
        // length prefix and the nested bytes. A 5-byte nested message adds 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RAxis);
      }
      if (zAxis_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ZAxis);
      }
      if (uvAxis_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(UvAxis);
      }
      if (serviceStationAxis_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ServiceStationAxis);
      }
      if (thetaAxis_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ThetaAxis);
      }
      if (rollerAxis_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(RollerAxis);
      }
      if (mainUv_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(MainUv);
      }
      if (SsLed != false) {
        // One tag byte plus one byte for the encoded true.
        size += 1 + 1;
      }
      if (doors_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Doors);
      }
      if (wasteCuring_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WasteCuring);
      }
      if (environment_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Environment);
      }
      if (pressVac_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PressVac);
      }
      if (printBlock_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrintBlock);
      }
      size += fans_.CalculateSize(_repeated_fans_codec);
      size += rgbStrips_.CalculateSize(_repeated_rgbStrips_codec);
      if (wastePumps_ != null) {
        // Two tag bytes, because field 16 is above 15.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WastePumps);
      }
      size += materialsPumpsStatuses_.CalculateSize(_repeated_materialsPumpsStatuses_codec);
      if (Cabinetfloodok != false) {
        // Two tag bytes for field 18 plus one value byte.
        size += 2 + 1;
      }
      if (Purgeunitinplace != false) {
        size += 2 + 1;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ServiceControlData other) {
      // A null source is ignored and leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.rAxis_ != null) {
        // Creates an empty target first, so other's nested fields are merged into it instead of
        // this message storing a reference to other's object.
        if (rAxis_ == null) {
          RAxis = new global::GalleNo.LinearAxisData();
        }
        // The nested merge follows the same rules recursively: fields set in other overwrite or
        // extend this message's values, and unset ones leave them alone.
        RAxis.MergeFrom(other.RAxis);
      }
      if (other.zAxis_ != null) {
        if (zAxis_ == null) {
          ZAxis = new global::GalleNo.LinearAxisData();
        }
        ZAxis.MergeFrom(other.ZAxis);
      }
      if (other.uvAxis_ != null) {
        if (uvAxis_ == null) {
          UvAxis = new global::GalleNo.LinearAxisData();
        }
        UvAxis.MergeFrom(other.UvAxis);
      }
      if (other.serviceStationAxis_ != null) {
        if (serviceStationAxis_ == null) {
          ServiceStationAxis = new global::GalleNo.LinearAxisData();
        }
        ServiceStationAxis.MergeFrom(other.ServiceStationAxis);
      }
      if (other.thetaAxis_ != null) {
        if (thetaAxis_ == null) {
          ThetaAxis = new global::GalleNo.RotationalAxisData();
        }
        ThetaAxis.MergeFrom(other.ThetaAxis);
      }
      if (other.rollerAxis_ != null) {
        if (rollerAxis_ == null) {
          RollerAxis = new global::GalleNo.RotationalAxisData();
        }
        RollerAxis.MergeFrom(other.RollerAxis);
      }
      if (other.mainUv_ != null) {
        if (mainUv_ == null) {
          MainUv = new global::GalleNo.UvData();
        }
        MainUv.MergeFrom(other.MainUv);
      }
      // Only true is copied, so a merge cannot turn a true flag back to false.
      if (other.SsLed != false) {
        SsLed = other.SsLed;
      }
      if (other.doors_ != null) {
        if (doors_ == null) {
          Doors = new global::GalleNo.DoorData();
        }
        Doors.MergeFrom(other.Doors);
      }
      if (other.wasteCuring_ != null) {
        if (wasteCuring_ == null) {
          WasteCuring = new global::GalleNo.WasteCuringData();
        }
        WasteCuring.MergeFrom(other.WasteCuring);
      }
      if (other.environment_ != null) {
        if (environment_ == null) {
          Environment = new global::GalleNo.EnvironmentData();
        }
        Environment.MergeFrom(other.Environment);
      }
      if (other.pressVac_ != null) {
        if (pressVac_ == null) {
          PressVac = new global::GalleNo.PressVacData();
        }
        PressVac.MergeFrom(other.PressVac);
      }
      if (other.printBlock_ != null) {
        if (printBlock_ == null) {
          PrintBlock = new global::GalleNo.PrintBlockData();
        }
        PrintBlock.MergeFrom(other.PrintBlock);
      }
      // Repeated lists are appended, not replaced. With 2 fans here and 3 in other, the result
      // holds 5.
      fans_.Add(other.fans_);
      rgbStrips_.Add(other.rgbStrips_);
      if (other.wastePumps_ != null) {
        if (wastePumps_ == null) {
          WastePumps = new global::GalleNo.WastePumpsData();
        }
        WastePumps.MergeFrom(other.WastePumps);
      }
      materialsPumpsStatuses_.Add(other.materialsPumpsStatuses_);
      if (other.Cabinetfloodok != false) {
        Cabinetfloodok = other.Cabinetfloodok;
      }
      if (other.Purgeunitinplace != false) {
        Purgeunitinplace = other.Purgeunitinplace;
      }
      // Folds other's unknown fields into this message's set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Delegates to the buffer-based reader, which calls back into InternalMergeFrom. Parsing
      // into an instance that already holds data merges into it rather than resetting it.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Each tag arrives as one
      // full varint, so the two-byte tag 130, 1 is read as the single number 130.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognised tags, including a known field number with an unexpected wire type, are
            // stored rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A singular message field that appears more than once is merged into the existing
            // instance, not replaced.
            if (rAxis_ == null) {
              RAxis = new global::GalleNo.LinearAxisData();
            }
            input.ReadMessage(RAxis);
            break;
          }
          case 18: {
            if (zAxis_ == null) {
              ZAxis = new global::GalleNo.LinearAxisData();
            }
            input.ReadMessage(ZAxis);
            break;
          }
          case 26: {
            if (uvAxis_ == null) {
              UvAxis = new global::GalleNo.LinearAxisData();
            }
            input.ReadMessage(UvAxis);
            break;
          }
          case 34: {
            if (serviceStationAxis_ == null) {
              ServiceStationAxis = new global::GalleNo.LinearAxisData();
            }
            input.ReadMessage(ServiceStationAxis);
            break;
          }
          case 42: {
            if (thetaAxis_ == null) {
              ThetaAxis = new global::GalleNo.RotationalAxisData();
            }
            input.ReadMessage(ThetaAxis);
            break;
          }
          case 50: {
            if (rollerAxis_ == null) {
              RollerAxis = new global::GalleNo.RotationalAxisData();
            }
            input.ReadMessage(RollerAxis);
            break;
          }
          case 58: {
            if (mainUv_ == null) {
              MainUv = new global::GalleNo.UvData();
            }
            input.ReadMessage(MainUv);
            break;
          }
          case 64: {
            // For the boolean flags, the last value read wins.
            SsLed = input.ReadBool();
            break;
          }
          case 74: {
            if (doors_ == null) {
              Doors = new global::GalleNo.DoorData();
            }
            input.ReadMessage(Doors);
            break;
          }
          case 82: {
            if (wasteCuring_ == null) {
              WasteCuring = new global::GalleNo.WasteCuringData();
            }
            input.ReadMessage(WasteCuring);
            break;
          }
          case 90: {
            if (environment_ == null) {
              Environment = new global::GalleNo.EnvironmentData();
            }
            input.ReadMessage(Environment);
            break;
          }
          case 98: {
            if (pressVac_ == null) {
              PressVac = new global::GalleNo.PressVacData();
            }
            input.ReadMessage(PressVac);
            break;
          }
          case 106: {
            if (printBlock_ == null) {
              PrintBlock = new global::GalleNo.PrintBlockData();
            }
            input.ReadMessage(PrintBlock);
            break;
          }
          case 114: {
            // Each occurrence of tag 114 appends one element, so repeated entries build up in wire
            // order.
            fans_.AddEntriesFrom(ref input, _repeated_fans_codec);
            break;
          }
          case 122: {
            rgbStrips_.AddEntriesFrom(ref input, _repeated_rgbStrips_codec);
            break;
          }
          case 130: {
            // Matches the two-byte tag that InternalWriteTo writes as 130, 1.
            if (wastePumps_ == null) {
              WastePumps = new global::GalleNo.WastePumpsData();
            }
            input.ReadMessage(WastePumps);
            break;
          }
          case 138: {
            materialsPumpsStatuses_.AddEntriesFrom(ref input, _repeated_materialsPumpsStatuses_codec);
            break;
          }
          case 144: {
            Cabinetfloodok = input.ReadBool();
            break;
          }
          case 152: {
            Purgeunitinplace = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
