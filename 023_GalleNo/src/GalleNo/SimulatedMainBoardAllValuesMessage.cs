/*
 * Holds one snapshot of twenty-five values (booleans, floats, signed and unsigned integers and two
 * nested messages) and converts it to and from the Protocol Buffers binary format. Parsing starts
 * at Parser. Its factory makes an empty instance, which InternalMergeFrom then fills tag by tag.
 * Writing goes from WriteTo into InternalWriteTo, and CalculateSize must predict exactly the bytes
 * that InternalWriteTo emits. Writing, sizing, hashing and object merging all skip fields that
 * hold false, zero or null, so a default value and an absent field look the same. Tags the parse
 * switch doesn't match are kept in _unknownFields, which is cloned, compared, hashed, merged and
 * written back last, so those tags survive a round trip.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed partial class SimulatedMainBoardAllValuesMessage : pb::IMessage<SimulatedMainBoardAllValuesMessage>
      , pb::IBufferMessage
  {
    /// <summary>
    /// One parser shared by all callers. Its factory lambda hands back a new empty message on every
    /// call, so each parse starts from all-default fields and never builds on an earlier result.
    /// </summary>
    private static readonly pb::MessageParser<SimulatedMainBoardAllValuesMessage> _parser = new pb::MessageParser<SimulatedMainBoardAllValuesMessage>(() => new SimulatedMainBoardAllValuesMessage());
    /// <summary>
    /// Collects every field read from input whose tag matches no case in InternalMergeFrom. It
    /// stays null until such a field appears, and each method below checks for null or passes it to
    /// UnknownFieldSet helpers that accept it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Exposes the shared parser. Its ParseFrom methods create an instance through the factory and
    /// fill it through InternalMergeFrom, so parsing and MergeFrom(CodedInputStream) share one
    /// decoding path.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<SimulatedMainBoardAllValuesMessage> Parser { get { return _parser; } }

    /// <summary>
    /// Reflection metadata for this type is entry 12, counted from zero, of the message list in
    /// GrpcMessagesReflection.Descriptor. The index has to stay in step with that list, or
    /// reflection-based code such as JSON formatting would describe the fields of a different
    /// message.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[12]; }
    }

    /// <summary>
    /// Forwards the interface member to the static property, so code that holds only an IMessage
    /// reaches the same descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every field at its default: false for the booleans, 0 for the integers, 0F for the
    /// floats, and null for the two nested messages and the unknown-field set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SimulatedMainBoardAllValuesMessage() {
    }

    /// <summary>
    /// Copy constructor used by Clone. Scalars are copied by value. The two nested messages are
    /// cloned instead of shared, so changing a nested message on the copy leaves the source
    /// unchanged. A null nested message stays null rather than becoming an empty instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SimulatedMainBoardAllValuesMessage(SimulatedMainBoardAllValuesMessage other) : this() {
      isSimulated_ = other.isSimulated_;
      isConnected_ = other.isConnected_;
      phAxisPosition_ = other.phAxisPosition_;
      zAxisPosition_ = other.zAxisPosition_;
      uvAxisPosition_ = other.uvAxisPosition_;
      serviceStationAxisPosition_ = other.serviceStationAxisPosition_;
      wasteContainerPresent_ = other.wasteContainerPresent_;
      mainUvReady_ = other.mainUvReady_;
      rollerBathIsInPlace_ = other.rollerBathIsInPlace_;
      serviceStationOpen_ = other.serviceStationOpen_;
      scaleWeight_ = other.scaleWeight_;
      scaleSimulatedHardware_ = other.scaleSimulatedHardware_;
      interlockEngaged_ = other.interlockEngaged_;
      wasteLedDutySide_ = other.wasteLedDutySide_;
      wasteLedDutyTop_ = other.wasteLedDutyTop_;
      printSpeedScaleFactor_ = other.printSpeedScaleFactor_;
      wasteLoadCellA2D_ = other.wasteLoadCellA2D_;
      leftLedColorRGB_ = other.leftLedColorRGB_;
      centerLedColorRGB_ = other.centerLedColorRGB_;
      rightLedColorRGB_ = other.rightLedColorRGB_;
      powerButtonPressed_ = other.powerButtonPressed_;
      simulatedFwCartridgesArrayMessage_ = other.simulatedFwCartridgesArrayMessage_ != null ? other.simulatedFwCartridgesArrayMessage_.Clone() : null;
      doorsOpenMessage_ = other.doorsOpenMessage_ != null ? other.doorsOpenMessage_.Clone() : null;
      isSimulatedDeviceMonitor_ = other.isSimulatedDeviceMonitor_;
      cabinetFloodOk_ = other.cabinetFloodOk_;
      // Unknown fields are cloned as well, so the copy writes the same unrecognised bytes as the
      // source and compares equal to it.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Unlike MergeFrom, which skips defaults, Clone carries every field as it stands. A clone of a
    /// message whose IsConnected is false therefore also has false, not whatever a target object
    /// held before.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SimulatedMainBoardAllValuesMessage Clone() {
      return new SimulatedMainBoardAllValuesMessage(this);
    }

    /// <summary>Field number for the "is_simulated" field.</summary>
    public const int IsSimulatedFieldNumber = 1;
    private bool isSimulated_;
    /// <summary>
    /// This setter, like every scalar setter in the class, stores the value without checks. Setting
    /// false removes the field from the encoded output, because InternalWriteTo writes a bool only
    /// when it is true.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool IsSimulated {
      get { return isSimulated_; }
      set {
        isSimulated_ = value;
      }
    }

    /// <summary>Field number for the "is_connected" field.</summary>
    public const int IsConnectedFieldNumber = 2;
    private bool isConnected_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool IsConnected {
      get { return isConnected_; }
      set {
        isConnected_ = value;
      }
    }

    /// <summary>Field number for the "ph_axis_position" field.</summary>
    public const int PhAxisPositionFieldNumber = 3;
    /// <summary>
    /// Float fields go on the wire as fixed four-byte little-endian values with wire type 5. Any
    /// non-zero float, NaN included, costs one tag byte plus four value bytes.
    /// </summary>
    private float phAxisPosition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public float PhAxisPosition {
      get { return phAxisPosition_; }
      set {
        phAxisPosition_ = value;
      }
    }

    /// <summary>Field number for the "z_axis_position" field.</summary>
    public const int ZAxisPositionFieldNumber = 4;
    private float zAxisPosition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public float ZAxisPosition {
      get { return zAxisPosition_; }
      set {
        zAxisPosition_ = value;
      }
    }

    /// <summary>Field number for the "uv_axis_position" field.</summary>
    public const int UvAxisPositionFieldNumber = 5;
    private float uvAxisPosition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public float UvAxisPosition {
      get { return uvAxisPosition_; }
      set {
        uvAxisPosition_ = value;
      }
    }

    /// <summary>Field number for the "service_station_axis_position" field.</summary>
    public const int ServiceStationAxisPositionFieldNumber = 6;
    private float serviceStationAxisPosition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public float ServiceStationAxisPosition {
      get { return serviceStationAxisPosition_; }
      set {
        serviceStationAxisPosition_ = value;
      }
    }

    /// <summary>Field number for the "waste_container_present" field.</summary>
    public const int WasteContainerPresentFieldNumber = 7;
    /// <summary>
    /// Each boolean takes one value byte when true and nothing when false, so its encoded cost is
    /// either 0 or 1 + 1 bytes.
    /// </summary>
    private bool wasteContainerPresent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool WasteContainerPresent {
      get { return wasteContainerPresent_; }
      set {
        wasteContainerPresent_ = value;
      }
    }

    /// <summary>Field number for the "main_uv_ready" field.</summary>
    public const int MainUvReadyFieldNumber = 8;
    private bool mainUvReady_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool MainUvReady {
      get { return mainUvReady_; }
      set {
        mainUvReady_ = value;
      }
    }

    /// <summary>Field number for the "roller_bath_is_in_place" field.</summary>
    public const int RollerBathIsInPlaceFieldNumber = 9;
    private bool rollerBathIsInPlace_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool RollerBathIsInPlace {
      get { return rollerBathIsInPlace_; }
      set {
        rollerBathIsInPlace_ = value;
      }
    }

    /// <summary>Field number for the "service_station_open" field.</summary>
    public const int ServiceStationOpenFieldNumber = 10;
    private bool serviceStationOpen_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool ServiceStationOpen {
      get { return serviceStationOpen_; }
      set {
        serviceStationOpen_ = value;
      }
    }

    /// <summary>Field number for the "scale_weight" field.</summary>
    public const int ScaleWeightFieldNumber = 11;
    private float scaleWeight_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public float ScaleWeight {
      get { return scaleWeight_; }
      set {
        scaleWeight_ = value;
      }
    }

    /// <summary>Field number for the "scale_simulated_hardware" field.</summary>
    public const int ScaleSimulatedHardwareFieldNumber = 12;
    private bool scaleSimulatedHardware_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool ScaleSimulatedHardware {
      get { return scaleSimulatedHardware_; }
      set {
        scaleSimulatedHardware_ = value;
      }
    }

    /// <summary>Field number for the "interlock_engaged" field.</summary>
    public const int InterlockEngagedFieldNumber = 13;
    private bool interlockEngaged_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool InterlockEngaged {
      get { return interlockEngaged_; }
      set {
        interlockEngaged_ = value;
      }
    }

    /// <summary>Field number for the "waste_led_duty_side" field.</summary>
    public const int WasteLedDutySideFieldNumber = 14;
    /// <summary>
    /// Encoded as sint32 with zigzag mapping, which turns 0, -1, 1 and -2 into 0, 1, 2 and 3. A
    /// small negative such as -1 therefore takes one byte on the wire, where an int32 negative
    /// would take ten.
    /// </summary>
    private int wasteLedDutySide_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int WasteLedDutySide {
      get { return wasteLedDutySide_; }
      set {
        wasteLedDutySide_ = value;
      }
    }

    /// <summary>Field number for the "waste_led_duty_top" field.</summary>
    public const int WasteLedDutyTopFieldNumber = 15;
    private int wasteLedDutyTop_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int WasteLedDutyTop {
      get { return wasteLedDutyTop_; }
      set {
        wasteLedDutyTop_ = value;
      }
    }

    /// <summary>Field number for the "print_speed_scale_factor" field.</summary>
    public const int PrintSpeedScaleFactorFieldNumber = 16;
    /// <summary>
    /// Field number 16 is the first whose tag needs two bytes, so a non-zero value here costs 2 + 4
    /// bytes, not 1 + 4 like the earlier floats.
    /// </summary>
    private float printSpeedScaleFactor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public float PrintSpeedScaleFactor {
      get { return printSpeedScaleFactor_; }
      set {
        printSpeedScaleFactor_ = value;
      }
    }

    /// <summary>Field number for the "waste_load_cell_a2d" field.</summary>
    public const int WasteLoadCellA2DFieldNumber = 17;
    /// <summary>
    /// Also zigzag-encoded. Field number 17 puts its tag at two bytes, so the value -1 costs 2 + 1
    /// = 3 bytes.
    /// </summary>
    private int wasteLoadCellA2D_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int WasteLoadCellA2D {
      get { return wasteLoadCellA2D_; }
      set {
        wasteLoadCellA2D_ = value;
      }
    }

    /// <summary>Field number for the "left_led_color_r_g_b" field.</summary>
    public const int LeftLedColorRGBFieldNumber = 18;
    /// <summary>
    /// Sent as a plain unsigned varint carrying seven bits per byte. For example, 127 fits one
    /// byte, 128 needs two, and values of 2^28 or more need five.
    /// </summary>
    private uint leftLedColorRGB_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint LeftLedColorRGB {
      get { return leftLedColorRGB_; }
      set {
        leftLedColorRGB_ = value;
      }
    }

    /// <summary>Field number for the "center_led_color_r_g_b" field.</summary>
    public const int CenterLedColorRGBFieldNumber = 19;
    private uint centerLedColorRGB_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint CenterLedColorRGB {
      get { return centerLedColorRGB_; }
      set {
        centerLedColorRGB_ = value;
      }
    }

    /// <summary>Field number for the "right_led_color_r_g_b" field.</summary>
    public const int RightLedColorRGBFieldNumber = 20;
    private uint rightLedColorRGB_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint RightLedColorRGB {
      get { return rightLedColorRGB_; }
      set {
        rightLedColorRGB_ = value;
      }
    }

    /// <summary>Field number for the "power_button_pressed" field.</summary>
    public const int PowerButtonPressedFieldNumber = 21;
    /// <summary>
    /// True costs three bytes: the two-byte tag and a one-byte value.
    /// </summary>
    private bool powerButtonPressed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool PowerButtonPressed {
      get { return powerButtonPressed_; }
      set {
        powerButtonPressed_ = value;
      }
    }

    /// <summary>Field number for the "simulated_fw_cartridges_array_message" field.</summary>
    public const int SimulatedFwCartridgesArrayMessageFieldNumber = 22;
    /// <summary>
    /// Null means the field is absent. The setter accepts null and thereby clears the field, so it
    /// is neither written nor counted in CalculateSize.
    /// </summary>
    private global::GalleNo.SimulatedFwCartridgesArrayMessage simulatedFwCartridgesArrayMessage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::GalleNo.SimulatedFwCartridgesArrayMessage SimulatedFwCartridgesArrayMessage {
      get { return simulatedFwCartridgesArrayMessage_; }
      set {
        simulatedFwCartridgesArrayMessage_ = value;
      }
    }

    /// <summary>Field number for the "doors_open_message" field.</summary>
    public const int DoorsOpenMessageFieldNumber = 23;
    /// <summary>
    /// Absence is a null reference, as for the cartridge message. A non-null but empty instance is
    /// still written, as its two-byte tag plus a zero length byte, three bytes in all.
    /// </summary>
    private global::GalleNo.BoolArrayMessage doorsOpenMessage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public global::GalleNo.BoolArrayMessage DoorsOpenMessage {
      get { return doorsOpenMessage_; }
      set {
        doorsOpenMessage_ = value;
      }
    }

    /// <summary>Field number for the "is_simulated_device_monitor" field.</summary>
    public const int IsSimulatedDeviceMonitorFieldNumber = 24;
    private bool isSimulatedDeviceMonitor_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool IsSimulatedDeviceMonitor {
      get { return isSimulatedDeviceMonitor_; }
      set {
        isSimulatedDeviceMonitor_ = value;
      }
    }

    /// <summary>Field number for the "cabinet_flood_ok" field.</summary>
    public const int CabinetFloodOkFieldNumber = 25;
    /// <summary>
    /// Highest field number, 25. Because false is never written, a reader can't tell a false value
    /// from a sender that left the field out.
    /// </summary>
    private bool cabinetFloodOk_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool CabinetFloodOk {
      get { return cabinetFloodOk_; }
      set {
        cabinetFloodOk_ = value;
      }
    }

    /// <summary>
    /// The as-cast turns null or an object of any other type into null, and the typed overload then
    /// returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as SimulatedMainBoardAllValuesMessage);
    }

    /// <summary>
    /// Rejects null, then treats the same reference as equal. Otherwise it checks fields in
    /// field-number order and returns false at the first mismatch, so the unknown fields are
    /// compared only when every known field agrees.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(SimulatedMainBoardAllValuesMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (IsSimulated != other.IsSimulated) return false;
      if (IsConnected != other.IsConnected) return false;
      // Floats are compared by bit pattern instead of with ==. A NaN therefore equals a NaN with
      // the same bits, while 0.0 and -0.0 count as different values.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PhAxisPosition, other.PhAxisPosition)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(ZAxisPosition, other.ZAxisPosition)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(UvAxisPosition, other.UvAxisPosition)) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(ServiceStationAxisPosition, other.ServiceStationAxisPosition)) return false;
      if (WasteContainerPresent != other.WasteContainerPresent) return false;
      if (MainUvReady != other.MainUvReady) return false;
      if (RollerBathIsInPlace != other.RollerBathIsInPlace) return false;
      if (ServiceStationOpen != other.ServiceStationOpen) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(ScaleWeight, other.ScaleWeight)) return false;
      if (ScaleSimulatedHardware != other.ScaleSimulatedHardware) return false;
      if (InterlockEngaged != other.InterlockEngaged) return false;
      if (WasteLedDutySide != other.WasteLedDutySide) return false;
      if (WasteLedDutyTop != other.WasteLedDutyTop) return false;
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(PrintSpeedScaleFactor, other.PrintSpeedScaleFactor)) return false;
      if (WasteLoadCellA2D != other.WasteLoadCellA2D) return false;
      if (LeftLedColorRGB != other.LeftLedColorRGB) return false;
      if (CenterLedColorRGB != other.CenterLedColorRGB) return false;
      if (RightLedColorRGB != other.RightLedColorRGB) return false;
      if (PowerButtonPressed != other.PowerButtonPressed) return false;
      // object.Equals returns true when both are null and otherwise calls the nested message's own
      // Equals. An absent nested message and an empty one therefore count as different.
      if (!object.Equals(SimulatedFwCartridgesArrayMessage, other.SimulatedFwCartridgesArrayMessage)) return false;
      if (!object.Equals(DoorsOpenMessage, other.DoorsOpenMessage)) return false;
      if (IsSimulatedDeviceMonitor != other.IsSimulatedDeviceMonitor) return false;
      if (CabinetFloodOk != other.CabinetFloodOk) return false;
      // Unknown fields take part in equality, so two messages with identical known fields but
      // different unrecognised data are unequal.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each non-default field. Skipping defaults keeps the hash
    /// in step with Equals, since equal messages skip the same fields. For example, with only
    /// WasteLedDutySide set to 5, the hash is 1 ^ 5 = 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (IsSimulated != false) hash ^= IsSimulated.GetHashCode();
      if (IsConnected != false) hash ^= IsConnected.GetHashCode();
      // Uses the same bitwise comparer as Equals, so two floats that Equals accepts always give
      // the same contribution here.
      if (PhAxisPosition != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PhAxisPosition);
      if (ZAxisPosition != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(ZAxisPosition);
      if (UvAxisPosition != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(UvAxisPosition);
      if (ServiceStationAxisPosition != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(ServiceStationAxisPosition);
      if (WasteContainerPresent != false) hash ^= WasteContainerPresent.GetHashCode();
      if (MainUvReady != false) hash ^= MainUvReady.GetHashCode();
      if (RollerBathIsInPlace != false) hash ^= RollerBathIsInPlace.GetHashCode();
      if (ServiceStationOpen != false) hash ^= ServiceStationOpen.GetHashCode();
      if (ScaleWeight != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(ScaleWeight);
      if (ScaleSimulatedHardware != false) hash ^= ScaleSimulatedHardware.GetHashCode();
      if (InterlockEngaged != false) hash ^= InterlockEngaged.GetHashCode();
      if (WasteLedDutySide != 0) hash ^= WasteLedDutySide.GetHashCode();
      if (WasteLedDutyTop != 0) hash ^= WasteLedDutyTop.GetHashCode();
      if (PrintSpeedScaleFactor != 0F) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(PrintSpeedScaleFactor);
      if (WasteLoadCellA2D != 0) hash ^= WasteLoadCellA2D.GetHashCode();
      if (LeftLedColorRGB != 0) hash ^= LeftLedColorRGB.GetHashCode();
      if (CenterLedColorRGB != 0) hash ^= CenterLedColorRGB.GetHashCode();
      if (RightLedColorRGB != 0) hash ^= RightLedColorRGB.GetHashCode();
      if (PowerButtonPressed != false) hash ^= PowerButtonPressed.GetHashCode();
      // Nested messages contribute their own hash, and a null one adds nothing, which matches how
      // Equals treats them.
      if (simulatedFwCartridgesArrayMessage_ != null) hash ^= SimulatedFwCartridgesArrayMessage.GetHashCode();
      if (doorsOpenMessage_ != null) hash ^= DoorsOpenMessage.GetHashCode();
      if (IsSimulatedDeviceMonitor != false) hash ^= IsSimulatedDeviceMonitor.GetHashCode();
      if (CabinetFloodOk != false) hash ^= CabinetFloodOk.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON text through JsonFormatter.ToDiagnosticString, which finds field
    /// names through the descriptor above.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Hands the stream to WriteRawMessage, which reaches InternalWriteTo through IBufferMessage.
    /// The number of bytes produced equals CalculateSize only while the two methods agree check for
    /// check.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes fields in ascending field number, each as a tag followed by its value, and leaves out
    /// every field that holds false, zero or null. Each tag is the field number shifted left three
    /// bits, OR'd with the wire type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (IsSimulated != false) {
        // Field 1 with wire type 0 (varint) gives the tag 1 << 3 | 0 = 8. A true bool then follows
        // as the single byte 1.
        output.WriteRawTag(8);
        output.WriteBool(IsSimulated);
      }
      if (IsConnected != false) {
        output.WriteRawTag(16);
        output.WriteBool(IsConnected);
      }
      if (PhAxisPosition != 0F) {
        // Field 3 with wire type 5 (fixed 32-bit) gives the tag 3 << 3 | 5 = 29. Field 11 below
        // follows the same rule: 11 << 3 | 5 = 93.
        output.WriteRawTag(29);
        output.WriteFloat(PhAxisPosition);
      }
      if (ZAxisPosition != 0F) {
        output.WriteRawTag(37);
        output.WriteFloat(ZAxisPosition);
      }
      if (UvAxisPosition != 0F) {
        output.WriteRawTag(45);
        output.WriteFloat(UvAxisPosition);
      }
      if (ServiceStationAxisPosition != 0F) {
        output.WriteRawTag(53);
        output.WriteFloat(ServiceStationAxisPosition);
      }
      if (WasteContainerPresent != false) {
        output.WriteRawTag(56);
        output.WriteBool(WasteContainerPresent);
      }
      if (MainUvReady != false) {
        output.WriteRawTag(64);
        output.WriteBool(MainUvReady);
      }
      if (RollerBathIsInPlace != false) {
        output.WriteRawTag(72);
        output.WriteBool(RollerBathIsInPlace);
      }
      if (ServiceStationOpen != false) {
        output.WriteRawTag(80);
        output.WriteBool(ServiceStationOpen);
      }
      if (ScaleWeight != 0F) {
        output.WriteRawTag(93);
        output.WriteFloat(ScaleWeight);
      }
      if (ScaleSimulatedHardware != false) {
        output.WriteRawTag(96);
        output.WriteBool(ScaleSimulatedHardware);
      }
      if (InterlockEngaged != false) {
        output.WriteRawTag(104);
        output.WriteBool(InterlockEngaged);
      }
      if (WasteLedDutySide != 0) {
        output.WriteRawTag(112);
        // WriteSInt32 applies the zigzag mapping before the varint, so the reader must use
        // ReadSInt32 for this field. The parse switch does exactly that.
        output.WriteSInt32(WasteLedDutySide);
      }
      if (WasteLedDutyTop != 0) {
        output.WriteRawTag(120);
        output.WriteSInt32(WasteLedDutyTop);
      }
      if (PrintSpeedScaleFactor != 0F) {
        // 16 << 3 | 5 = 133 no longer fits seven bits, so the tag becomes two varint bytes. The
        // first is the low seven bits, 5, with the high bit set, which gives 133. The second is
        // 133 >> 7 = 1.
        output.WriteRawTag(133, 1);
        output.WriteFloat(PrintSpeedScaleFactor);
      }
      if (WasteLoadCellA2D != 0) {
        // Field 17 with wire type 0 gives 17 << 3 = 136, which is written as the bytes 136 and 1
        // by the same two-byte rule.
        output.WriteRawTag(136, 1);
        output.WriteSInt32(WasteLoadCellA2D);
      }
      if (LeftLedColorRGB != 0) {
        output.WriteRawTag(144, 1);
        output.WriteUInt32(LeftLedColorRGB);
      }
      if (CenterLedColorRGB != 0) {
        output.WriteRawTag(152, 1);
        output.WriteUInt32(CenterLedColorRGB);
      }
      if (RightLedColorRGB != 0) {
        output.WriteRawTag(160, 1);
        output.WriteUInt32(RightLedColorRGB);
      }
      if (PowerButtonPressed != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(PowerButtonPressed);
      }
      if (simulatedFwCartridgesArrayMessage_ != null) {
        // Field 22 with wire type 2 (length-delimited) gives 22 << 3 | 2 = 178. WriteMessage then
        // writes the nested message's size as a varint, followed by its bytes.
        output.WriteRawTag(178, 1);
        output.WriteMessage(SimulatedFwCartridgesArrayMessage);
      }
      if (doorsOpenMessage_ != null) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(DoorsOpenMessage);
      }
      if (IsSimulatedDeviceMonitor != false) {
        output.WriteRawTag(192, 1);
        output.WriteBool(IsSimulatedDeviceMonitor);
      }
      if (CabinetFloodOk != false) {
        output.WriteRawTag(200, 1);
        output.WriteBool(CabinetFloodOk);
      }
      // Unknown fields are written after all known ones. Their order among themselves is kept, but
      // a re-encoded message places them at the end even if they arrived between known fields.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Mirrors InternalWriteTo check for check, adding tag bytes plus value bytes for each present
    /// field. Fields 1 to 15 have one-byte tags and fields 16 to 25 two-byte tags. For example, a
    /// message with only IsSimulated true and PhAxisPosition 1.5 sizes to (1 + 1) + (1 + 4) = 7
    /// bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (IsSimulated != false) {
        // A bool always encodes as one byte, so no size helper is needed.
        size += 1 + 1;
      }
      if (IsConnected != false) {
        size += 1 + 1;
      }
      if (PhAxisPosition != 0F) {
        size += 1 + 4;
      }
      if (ZAxisPosition != 0F) {
        size += 1 + 4;
      }
      if (UvAxisPosition != 0F) {
        size += 1 + 4;
      }
      if (ServiceStationAxisPosition != 0F) {
        size += 1 + 4;
      }
      if (WasteContainerPresent != false) {
        size += 1 + 1;
      }
      if (MainUvReady != false) {
        size += 1 + 1;
      }
      if (RollerBathIsInPlace != false) {
        size += 1 + 1;
      }
      if (ServiceStationOpen != false) {
        size += 1 + 1;
      }
      if (ScaleWeight != 0F) {
        size += 1 + 4;
      }
      if (ScaleSimulatedHardware != false) {
        size += 1 + 1;
      }
      if (InterlockEngaged != false) {
        size += 1 + 1;
      }
      if (WasteLedDutySide != 0) {
        // Measures the zigzag varint. For example, -64 maps to 127 and takes one byte, while 64
        // maps to 128 and takes two.
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(WasteLedDutySide);
      }
      if (WasteLedDutyTop != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(WasteLedDutyTop);
      }
      if (PrintSpeedScaleFactor != 0F) {
        // The two-byte tag plus the fixed four-byte float.
        size += 2 + 4;
      }
      if (WasteLoadCellA2D != 0) {
        size += 2 + pb::CodedOutputStream.ComputeSInt32Size(WasteLoadCellA2D);
      }
      if (LeftLedColorRGB != 0) {
        // Unsigned varint length. For example, 300 takes two bytes, giving a total of 2 + 2.
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(LeftLedColorRGB);
      }
      if (CenterLedColorRGB != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(CenterLedColorRGB);
      }
      if (RightLedColorRGB != 0) {
        size += 2 + pb::CodedOutputStream.ComputeUInt32Size(RightLedColorRGB);
      }
      if (PowerButtonPressed != false) {
        size += 2 + 1;
      }
      if (simulatedFwCartridgesArrayMessage_ != null) {
        // ComputeMessageSize counts the nested message's length prefix as well as its body, so a
        // non-null empty nested message adds 2 + 1 = 3 bytes.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(SimulatedFwCartridgesArrayMessage);
      }
      if (doorsOpenMessage_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(DoorsOpenMessage);
      }
      if (IsSimulatedDeviceMonitor != false) {
        size += 2 + 1;
      }
      if (CabinetFloodOk != false) {
        size += 2 + 1;
      }
      // Unknown fields add the exact bytes they will write, so the total still matches
      // InternalWriteTo.
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies only the fields of other that are not false, zero or null, so merging can set a field
    /// but never reset one. If this has IsConnected true and other has false, the value stays true.
    /// A null other leaves everything unchanged.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(SimulatedMainBoardAllValuesMessage other) {
      if (other == null) {
        return;
      }
      if (other.IsSimulated != false) {
        IsSimulated = other.IsSimulated;
      }
      if (other.IsConnected != false) {
        IsConnected = other.IsConnected;
      }
      if (other.PhAxisPosition != 0F) {
        PhAxisPosition = other.PhAxisPosition;
      }
      if (other.ZAxisPosition != 0F) {
        ZAxisPosition = other.ZAxisPosition;
      }
      if (other.UvAxisPosition != 0F) {
        UvAxisPosition = other.UvAxisPosition;
      }
      if (other.ServiceStationAxisPosition != 0F) {
        ServiceStationAxisPosition = other.ServiceStationAxisPosition;
      }
      if (other.WasteContainerPresent != false) {
        WasteContainerPresent = other.WasteContainerPresent;
      }
      if (other.MainUvReady != false) {
        MainUvReady = other.MainUvReady;
      }
      if (other.RollerBathIsInPlace != false) {
        RollerBathIsInPlace = other.RollerBathIsInPlace;
      }
      if (other.ServiceStationOpen != false) {
        ServiceStationOpen = other.ServiceStationOpen;
      }
      if (other.ScaleWeight != 0F) {
        ScaleWeight = other.ScaleWeight;
      }
      if (other.ScaleSimulatedHardware != false) {
        ScaleSimulatedHardware = other.ScaleSimulatedHardware;
      }
      if (other.InterlockEngaged != false) {
        InterlockEngaged = other.InterlockEngaged;
      }
      if (other.WasteLedDutySide != 0) {
        WasteLedDutySide = other.WasteLedDutySide;
      }
      if (other.WasteLedDutyTop != 0) {
        WasteLedDutyTop = other.WasteLedDutyTop;
      }
      if (other.PrintSpeedScaleFactor != 0F) {
        PrintSpeedScaleFactor = other.PrintSpeedScaleFactor;
      }
      if (other.WasteLoadCellA2D != 0) {
        WasteLoadCellA2D = other.WasteLoadCellA2D;
      }
      if (other.LeftLedColorRGB != 0) {
        LeftLedColorRGB = other.LeftLedColorRGB;
      }
      if (other.CenterLedColorRGB != 0) {
        CenterLedColorRGB = other.CenterLedColorRGB;
      }
      if (other.RightLedColorRGB != 0) {
        RightLedColorRGB = other.RightLedColorRGB;
      }
      if (other.PowerButtonPressed != false) {
        PowerButtonPressed = other.PowerButtonPressed;
      }
      // Merges into the existing nested message instead of replacing it, creating an empty one
      // first when none exists. Fields already set in this nested message survive unless other
      // sets them, and the nested object is never shared with other.
      if (other.simulatedFwCartridgesArrayMessage_ != null) {
        if (simulatedFwCartridgesArrayMessage_ == null) {
          SimulatedFwCartridgesArrayMessage = new global::GalleNo.SimulatedFwCartridgesArrayMessage();
        }
        SimulatedFwCartridgesArrayMessage.MergeFrom(other.SimulatedFwCartridgesArrayMessage);
      }
      if (other.doorsOpenMessage_ != null) {
        if (doorsOpenMessage_ == null) {
          DoorsOpenMessage = new global::GalleNo.BoolArrayMessage();
        }
        DoorsOpenMessage.MergeFrom(other.DoorsOpenMessage);
      }
      if (other.IsSimulatedDeviceMonitor != false) {
        IsSimulatedDeviceMonitor = other.IsSimulatedDeviceMonitor;
      }
      if (other.CabinetFloodOk != false) {
        CabinetFloodOk = other.CabinetFloodOk;
      }
      // UnknownFieldSet.MergeFrom returns the resulting set, which is a new one when this message
      // had none. The return value has to be stored back, or fields from other would be lost.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Delegates through ReadRawMessage to InternalMergeFrom. Existing values are overwritten or
    /// merged, not cleared first, so parsing into a clean object needs a new instance or Parser.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0 at the end of the input. Each matched tag assigns its
    /// field. A scalar field that appears more than once keeps the last value read.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag the switch doesn't match ends up here, including a known field number with
            // an unexpected wire type. For example, field 1 sent as length-delimited has the tag 1
            // << 3 | 2 = 10 instead of 8, so it is stored as unknown and IsSimulated stays
            // unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Unlike MergeFrom(other), a value read from input is assigned even when it is false
            // or zero. An explicit default on the wire therefore overwrites the current value.
            IsSimulated = input.ReadBool();
            break;
          }
          case 16: {
            IsConnected = input.ReadBool();
            break;
          }
          case 29: {
            PhAxisPosition = input.ReadFloat();
            break;
          }
          case 37: {
            ZAxisPosition = input.ReadFloat();
            break;
          }
          case 45: {
            UvAxisPosition = input.ReadFloat();
            break;
          }
          case 53: {
            ServiceStationAxisPosition = input.ReadFloat();
            break;
          }
          case 56: {
            WasteContainerPresent = input.ReadBool();
            break;
          }
          case 64: {
            MainUvReady = input.ReadBool();
            break;
          }
          case 72: {
            RollerBathIsInPlace = input.ReadBool();
            break;
          }
          case 80: {
            ServiceStationOpen = input.ReadBool();
            break;
          }
          case 93: {
            ScaleWeight = input.ReadFloat();
            break;
          }
          case 96: {
            ScaleSimulatedHardware = input.ReadBool();
            break;
          }
          case 104: {
            InterlockEngaged = input.ReadBool();
            break;
          }
          case 112: {
            WasteLedDutySide = input.ReadSInt32();
            break;
          }
          case 120: {
            WasteLedDutyTop = input.ReadSInt32();
            break;
          }
          // ReadTag returns the decoded tag value. The bytes 133 and 1 written for field 16 decode
          // to 5 + 1 × 128 = 133, which is why this label equals the first byte written.
          case 133: {
            PrintSpeedScaleFactor = input.ReadFloat();
            break;
          }
          case 136: {
            WasteLoadCellA2D = input.ReadSInt32();
            break;
          }
          case 144: {
            LeftLedColorRGB = input.ReadUInt32();
            break;
          }
          case 152: {
            CenterLedColorRGB = input.ReadUInt32();
            break;
          }
          case 160: {
            RightLedColorRGB = input.ReadUInt32();
            break;
          }
          case 168: {
            PowerButtonPressed = input.ReadBool();
            break;
          }
          // Reads into the existing nested message, creating one if needed. If field 22 occurs
          // twice in the input, the second occurrence merges into the first instead of replacing
          // it.
          case 178: {
            if (simulatedFwCartridgesArrayMessage_ == null) {
              SimulatedFwCartridgesArrayMessage = new global::GalleNo.SimulatedFwCartridgesArrayMessage();
            }
            input.ReadMessage(SimulatedFwCartridgesArrayMessage);
            break;
          }
          case 186: {
            if (doorsOpenMessage_ == null) {
              DoorsOpenMessage = new global::GalleNo.BoolArrayMessage();
            }
            input.ReadMessage(DoorsOpenMessage);
            break;
          }
          case 192: {
            IsSimulatedDeviceMonitor = input.ReadBool();
            break;
          }
          // Field 25 with wire type 0 gives 25 << 3 = 200, the highest tag this switch handles;
          // higher field numbers fall to the default branch.
          case 200: {
            CabinetFloodOk = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
