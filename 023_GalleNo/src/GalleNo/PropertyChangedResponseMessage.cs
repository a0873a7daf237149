/*
 * Carries one property update as a protobuf message: a PropertyName string plus at most one typed
 * value, chosen from a 26-member oneof of scalars, enums and nested messages. The single slot
 * value_ holds whichever value is set, and valueCase_ records which member that is, so every typed
 * getter checks the case before casting and returns a default otherwise. Setting any member
 * replaces the one held before, and the copy constructor, MergeFrom, Equals, GetHashCode,
 * CalculateSize and InternalWriteTo all branch on that case. Bytes come in through Parser or
 * MergeFrom(CodedInputStream), which route into InternalMergeFrom, and go out through WriteTo into
 * InternalWriteTo, whose tags and byte counts must stay in step with CalculateSize. Fields the
 * parser does not recognise are kept in _unknownFields and carried through cloning, merging,
 * writing, equality and hashing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace GalleNo {

  #region Messages
  /// <summary>
  /// Generic property changed message
  /// </summary>
  public sealed class PropertyChangedResponseMessage : pb::IMessage<PropertyChangedResponseMessage>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared static parser whose factory lambda supplies a fresh empty instance for each parse,
    /// which InternalMergeFrom then fills from the input.
    /// </summary>
    private static readonly pb::MessageParser<PropertyChangedResponseMessage> _parser = new pb::MessageParser<PropertyChangedResponseMessage>(() => new PropertyChangedResponseMessage());
    /// <summary>
    /// Stays null until a field with an unrecognised tag is read or merged in. Every direct use
    /// below checks for null first, and the remaining uses pass it to the UnknownFieldSet static
    /// helpers.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for decoding bytes into a new instance; the getter hands back the one static
    /// _parser, so nothing is allocated on access.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<PropertyChangedResponseMessage> Parser { get { return _parser; } }

    /// <summary>
    /// Looks up the schema descriptor as entry 0 of the reflection class's message list, so this
    /// type is bound to that fixed position in the list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[0]; }
    }

    /// <summary>
    /// Explicit IMessage implementation that forwards to the static Descriptor, so a lookup through
    /// the interface and one through the type always return the same descriptor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>Field number for the "PropertyName" field.</summary>
    public const int PropertyNameFieldNumber = 1;

    /// <summary>
    /// Plain string field that starts empty rather than null, and the setter rejects null, so the
    /// Length checks below need no null guard. An empty name counts as unset: it is not written,
    /// not hashed and not copied by MergeFrom.
    /// </summary>
    private string propertyName_ = "";

    /// <summary>Field number for the "BoolValue" field.</summary>
    public const int BoolValueFieldNumber = 2;

    /// <summary>Field number for the "IntValue" field.</summary>
    public const int IntValueFieldNumber = 3;

    /// <summary>Field number for the "FloatValue" field.</summary>
    public const int FloatValueFieldNumber = 4;

    /// <summary>Field number for the "StringValue" field.</summary>
    public const int StringValueFieldNumber = 5;

    /// <summary>Field number for the "UintValue" field.</summary>
    public const int UintValueFieldNumber = 6;

    /// <summary>Field number for the "LongValue" field.</summary>
    public const int LongValueFieldNumber = 7;

    /// <summary>Field number for the "BoolArrayMessage" field.</summary>
    public const int BoolArrayMessageFieldNumber = 8;

    /// <summary>Field number for the "IntArrayMessage" field.</summary>
    public const int IntArrayMessageFieldNumber = 9;

    /// <summary>Field number for the "StringArrayMessage" field.</summary>
    public const int StringArrayMessageFieldNumber = 10;

    /// <summary>Field number for the "ChannelPrintheadStatus" field.</summary>
    public const int ChannelPrintheadStatusFieldNumber = 11;

    /// <summary>Field number for the "ChannelFloatMessage" field.</summary>
    public const int ChannelFloatMessageFieldNumber = 12;

    /// <summary>Field number for the "ChannelBoolMessage" field.</summary>
    public const int ChannelBoolMessageFieldNumber = 13;

    /// <summary>Field number for the "ChannelIntMessage" field.</summary>
    public const int ChannelIntMessageFieldNumber = 14;

    /// <summary>Field number for the "EPrinterStatusValue" field.</summary>
    public const int EPrinterStatusValueFieldNumber = 15;

    /// <summary>Field number for the "TimeSpanMessage" field.</summary>
    public const int TimeSpanMessageFieldNumber = 16;

    /// <summary>Field number for the "EPrintManagerStatusValue" field.</summary>
    public const int EPrintManagerStatusValueFieldNumber = 17;

    /// <summary>Field number for the "VersionMessage" field.</summary>
    public const int VersionMessageFieldNumber = 18;

    /// <summary>Field number for the "PrintheadsMessage" field.</summary>
    public const int PrintheadsMessageFieldNumber = 19;

    /// <summary>Field number for the "BlockHeatersMessage" field.</summary>
    public const int BlockHeatersMessageFieldNumber = 20;

    /// <summary>Field number for the "EApplicationStateValue" field.</summary>
    public const int EApplicationStateValueFieldNumber = 21;

    /// <summary>Field number for the "WetWasteInfo" field.</summary>
    public const int WetWasteInfoFieldNumber = 22;

    /// <summary>Field number for the "MaterialMessage" field.</summary>
    public const int MaterialMessageFieldNumber = 23;

    /// <summary>Field number for the "ChannelBayBoolMessage" field.</summary>
    public const int ChannelBayBoolMessageFieldNumber = 24;

    /// <summary>Field number for the "ChannelBayUintMessage" field.</summary>
    public const int ChannelBayUintMessageFieldNumber = 25;

    /// <summary>Field number for the "FirmwareUpdateManagerProgressMessage" field.</summary>
    public const int FirmwareUpdateManagerProgressMessageFieldNumber = 26;

    /// <summary>Field number for the "ChannelStringMessage" field.</summary>
    public const int ChannelStringMessageFieldNumber = 27;
    /// <summary>
    /// Single storage slot for the whole oneof: a boxed scalar or enum, a string, or a nested
    /// message reference, depending on valueCase_. Its contents mean something only together with
    /// valueCase_, because reading it as the wrong type would make the cast fail, which is why
    /// every getter compares the case first.
    /// </summary>
    private object value_;
    /// <summary>Enum of possible cases for the "Value" oneof.</summary>
    public enum ValueOneofCase {
      /// <summary>
      /// None marks an empty oneof. Every other member's number equals the field number of the same
      /// name above, for example BoolValue = 2 matches BoolValueFieldNumber, and GetHashCode mixes
      /// that number into the hash.
      /// </summary>
      None = 0,
      BoolValue = 2,
      IntValue = 3,
      FloatValue = 4,
      StringValue = 5,
      UintValue = 6,
      LongValue = 7,
      BoolArrayMessage = 8,
      IntArrayMessage = 9,
      StringArrayMessage = 10,
      ChannelPrintheadStatus = 11,
      ChannelFloatMessage = 12,
      ChannelBoolMessage = 13,
      ChannelIntMessage = 14,
      EPrinterStatusValue = 15,
      /// <summary>
      /// From this member on, the field numbers are 16 or more, so their wire tags need two bytes
      /// instead of one.
      /// </summary>
      TimeSpanMessage = 16,
      EPrintManagerStatusValue = 17,
      VersionMessage = 18,
      PrintheadsMessage = 19,
      BlockHeatersMessage = 20,
      EApplicationStateValue = 21,
      WetWasteInfo = 22,
      MaterialMessage = 23,
      ChannelBayBoolMessage = 24,
      ChannelBayUintMessage = 25,
      FirmwareUpdateManagerProgressMessage = 26,
      ChannelStringMessage = 27,
    }
    /// <summary>
    /// Starts at None, so a fresh message has no value and every typed getter returns its default.
    /// ClearValue and the null branch of the message setters put it back to None.
    /// </summary>
    private ValueOneofCase valueCase_ = ValueOneofCase.None;

    /// <summary>
    /// Leaves PropertyName empty and the oneof at None; Parser's factory uses this constructor
    /// before fields are read in.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PropertyChangedResponseMessage() {
    }

    /// <summary>
    /// Deep-copies other. The name and the scalar or enum cases are assigned directly, while each
    /// message case is cloned, so the new instance shares no nested message object with other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PropertyChangedResponseMessage(PropertyChangedResponseMessage other) : this() {
      propertyName_ = other.propertyName_;
      // Only the member active in other is copied, and None matches no label, so nothing is set.
      // Assigning through the property setters also sets valueCase_, so no separate copy of the
      // case is needed.
      switch (other.ValueCase) {
        case ValueOneofCase.BoolValue:
          BoolValue = other.BoolValue;
          break;
        case ValueOneofCase.IntValue:
          IntValue = other.IntValue;
          break;
        case ValueOneofCase.FloatValue:
          FloatValue = other.FloatValue;
          break;
        case ValueOneofCase.StringValue:
          // Strings are immutable in C#, so sharing the reference is as good as a copy.
          StringValue = other.StringValue;
          break;
        case ValueOneofCase.UintValue:
          UintValue = other.UintValue;
          break;
        case ValueOneofCase.LongValue:
          LongValue = other.LongValue;
          break;
        case ValueOneofCase.BoolArrayMessage:
          // Clone gives an independent nested copy; without it, changes made through either
          // message to the nested object would show in both.
          BoolArrayMessage = other.BoolArrayMessage.Clone();
          break;
        case ValueOneofCase.IntArrayMessage:
          IntArrayMessage = other.IntArrayMessage.Clone();
          break;
        case ValueOneofCase.StringArrayMessage:
          StringArrayMessage = other.StringArrayMessage.Clone();
          break;
        case ValueOneofCase.ChannelPrintheadStatus:
          ChannelPrintheadStatus = other.ChannelPrintheadStatus.Clone();
          break;
        case ValueOneofCase.ChannelFloatMessage:
          ChannelFloatMessage = other.ChannelFloatMessage.Clone();
          break;
        case ValueOneofCase.ChannelBoolMessage:
          ChannelBoolMessage = other.ChannelBoolMessage.Clone();
          break;
        case ValueOneofCase.ChannelIntMessage:
          ChannelIntMessage = other.ChannelIntMessage.Clone();
          break;
        case ValueOneofCase.EPrinterStatusValue:
          // Enum values are value types and are copied as they are, like the other scalar cases.
          EPrinterStatusValue = other.EPrinterStatusValue;
          break;
        case ValueOneofCase.TimeSpanMessage:
          TimeSpanMessage = other.TimeSpanMessage.Clone();
          break;
        case ValueOneofCase.EPrintManagerStatusValue:
          EPrintManagerStatusValue = other.EPrintManagerStatusValue;
          break;
        case ValueOneofCase.VersionMessage:
          VersionMessage = other.VersionMessage.Clone();
          break;
        case ValueOneofCase.PrintheadsMessage:
          PrintheadsMessage = other.PrintheadsMessage.Clone();
          break;
        case ValueOneofCase.BlockHeatersMessage:
          BlockHeatersMessage = other.BlockHeatersMessage.Clone();
          break;
        case ValueOneofCase.EApplicationStateValue:
          EApplicationStateValue = other.EApplicationStateValue;
          break;
        case ValueOneofCase.WetWasteInfo:
          WetWasteInfo = other.WetWasteInfo.Clone();
          break;
        case ValueOneofCase.MaterialMessage:
          MaterialMessage = other.MaterialMessage.Clone();
          break;
        case ValueOneofCase.ChannelBayBoolMessage:
          ChannelBayBoolMessage = other.ChannelBayBoolMessage.Clone();
          break;
        case ValueOneofCase.ChannelBayUintMessage:
          ChannelBayUintMessage = other.ChannelBayUintMessage.Clone();
          break;
        case ValueOneofCase.FirmwareUpdateManagerProgressMessage:
          FirmwareUpdateManagerProgressMessage = other.FirmwareUpdateManagerProgressMessage.Clone();
          break;
        case ValueOneofCase.ChannelStringMessage:
          ChannelStringMessage = other.ChannelStringMessage.Clone();
          break;
      }

      // Unknown fields are copied too, so the clone still holds the fields this type does not
      // understand and writes them back out.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Deep copy required of every IMessage; it simply runs the copy constructor above.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PropertyChangedResponseMessage Clone() {
      return new PropertyChangedResponseMessage(this);
    }

    /// <summary>
    /// Kept apart from the oneof, so changing the name never touches ValueCase or value_.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PropertyName {
      get { return propertyName_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the empty string as the
        // only unset state.
        propertyName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Returns false unless BoolValue is the active case, so a false result alone cannot tell "set
    /// to false" from "not set"; ValueCase tells them apart.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool BoolValue {
      get { return valueCase_ == ValueOneofCase.BoolValue ? (bool) value_ : false; }
      set {
        // Setting even false makes BoolValue active and drops the member held before. For example,
        // IntValue = 5 followed by BoolValue = false leaves IntValue reading 0.
        value_ = value;
        valueCase_ = ValueOneofCase.BoolValue;
      }
    }

    /// <summary>
    /// Reads 0 when another member is active. Because the setter always activates the case,
    /// IntValue = 0 is still written, as tag 24 followed by a single zero byte.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int IntValue {
      get { return valueCase_ == ValueOneofCase.IntValue ? (int) value_ : 0; }
      set {
        value_ = value;
        valueCase_ = ValueOneofCase.IntValue;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public float FloatValue {
      // The unboxing cast must name float exactly, and the case check guarantees value_ holds a
      // boxed float whenever the cast runs.
      get { return valueCase_ == ValueOneofCase.FloatValue ? (float) value_ : 0F; }
      set {
        value_ = value;
        valueCase_ = ValueOneofCase.FloatValue;
      }
    }

    /// <summary>
    /// Unlike the other scalar setters, this one rejects null through CheckNotNull, so an active
    /// StringValue is never null. The getter falls back to the empty string rather than null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string StringValue {
      get { return valueCase_ == ValueOneofCase.StringValue ? (string) value_ : ""; }
      set {
        value_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
        valueCase_ = ValueOneofCase.StringValue;
      }
    }

    /// <summary>
    /// Reads 0 when inactive. It is written as an unsigned varint, so values from 0 to 127 take one
    /// byte after the tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint UintValue {
      get { return valueCase_ == ValueOneofCase.UintValue ? (uint) value_ : 0; }
      set {
        value_ = value;
        valueCase_ = ValueOneofCase.UintValue;
      }
    }

    /// <summary>
    /// Reads 0L when inactive. The setter boxes the long parameter unchanged, which is what lets
    /// the getter's exact (long) unboxing succeed.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long LongValue {
      get { return valueCase_ == ValueOneofCase.LongValue ? (long) value_ : 0L; }
      set {
        value_ = value;
        valueCase_ = ValueOneofCase.LongValue;
      }
    }

    /// <summary>
    /// Message-typed members return null when inactive. Assigning null does not store a null
    /// member: the setter turns the oneof to None, so BoolArrayMessage = null also clears any other
    /// member set before.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.BoolArrayMessage BoolArrayMessage {
      get { return valueCase_ == ValueOneofCase.BoolArrayMessage ? (global::GalleNo.BoolArrayMessage) value_ : null; }
      set {
        value_ = value;
        // This null check keeps the rule that a message case is active only with a non-null
        // value_. The Clone calls in the copy constructor and the GetHashCode calls below depend
        // on that rule.
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.BoolArrayMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.IntArrayMessage IntArrayMessage {
      get { return valueCase_ == ValueOneofCase.IntArrayMessage ? (global::GalleNo.IntArrayMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.IntArrayMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.StringArrayMessage StringArrayMessage {
      get { return valueCase_ == ValueOneofCase.StringArrayMessage ? (global::GalleNo.StringArrayMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.StringArrayMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelPrintheadStatus ChannelPrintheadStatus {
      get { return valueCase_ == ValueOneofCase.ChannelPrintheadStatus ? (global::GalleNo.ChannelPrintheadStatus) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.ChannelPrintheadStatus;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelFloatMessage ChannelFloatMessage {
      get { return valueCase_ == ValueOneofCase.ChannelFloatMessage ? (global::GalleNo.ChannelFloatMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.ChannelFloatMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelBoolMessage ChannelBoolMessage {
      get { return valueCase_ == ValueOneofCase.ChannelBoolMessage ? (global::GalleNo.ChannelBoolMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.ChannelBoolMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelIntMessage ChannelIntMessage {
      get { return valueCase_ == ValueOneofCase.ChannelIntMessage ? (global::GalleNo.ChannelIntMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.ChannelIntMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.PrinterStatusMessage.Types.ePrinterStatus EPrinterStatusValue {
      // The default when inactive is BoardNotConnected, and it cannot be told apart from a real
      // BoardNotConnected without ValueCase.
      get { return valueCase_ == ValueOneofCase.EPrinterStatusValue ? (global::GalleNo.PrinterStatusMessage.Types.ePrinterStatus) value_ : global::GalleNo.PrinterStatusMessage.Types.ePrinterStatus.BoardNotConnected; }
      // Like the scalar setters, the enum setters always activate their case, so assigning the
      // default enum member is still written with tag 120.
      set {
        value_ = value;
        valueCase_ = ValueOneofCase.EPrinterStatusValue;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.TimeSpanMessage TimeSpanMessage {
      get { return valueCase_ == ValueOneofCase.TimeSpanMessage ? (global::GalleNo.TimeSpanMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.TimeSpanMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.PrintManagerStatusMessage.Types.ePrintManagerStatus EPrintManagerStatusValue {
      // The inactive default is NotInitialized.
      get { return valueCase_ == ValueOneofCase.EPrintManagerStatusValue ? (global::GalleNo.PrintManagerStatusMessage.Types.ePrintManagerStatus) value_ : global::GalleNo.PrintManagerStatusMessage.Types.ePrintManagerStatus.NotInitialized; }
      set {
        value_ = value;
        valueCase_ = ValueOneofCase.EPrintManagerStatusValue;
      }
    }

    /// <summary>
    /// The member is named VersionMessage but stores a VersionResourceMessage. The getter cast,
    /// Clone, MergeFrom and parsing all use that type.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.VersionResourceMessage VersionMessage {
      get { return valueCase_ == ValueOneofCase.VersionMessage ? (global::GalleNo.VersionResourceMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.VersionMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.PrintheadsMessage PrintheadsMessage {
      get { return valueCase_ == ValueOneofCase.PrintheadsMessage ? (global::GalleNo.PrintheadsMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.PrintheadsMessage;
      }
    }

    /// <summary>
    /// The member is named BlockHeatersMessage but stores a ChannelHeatersMessage, and every path
    /// below uses ChannelHeatersMessage for it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelHeatersMessage BlockHeatersMessage {
      get { return valueCase_ == ValueOneofCase.BlockHeatersMessage ? (global::GalleNo.ChannelHeatersMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.BlockHeatersMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ApplicationStateMessage.Types.eApplicationState EApplicationStateValue {
      // The inactive default is None.
      get { return valueCase_ == ValueOneofCase.EApplicationStateValue ? (global::GalleNo.ApplicationStateMessage.Types.eApplicationState) value_ : global::GalleNo.ApplicationStateMessage.Types.eApplicationState.None; }
      set {
        value_ = value;
        valueCase_ = ValueOneofCase.EApplicationStateValue;
      }
    }

    /// <summary>
    /// The member is named WetWasteInfo and stores a WasteInfo; parsing and merging create that
    /// type for field 22.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.WasteInfo WetWasteInfo {
      get { return valueCase_ == ValueOneofCase.WetWasteInfo ? (global::GalleNo.WasteInfo) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.WetWasteInfo;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.MaterialMessage MaterialMessage {
      get { return valueCase_ == ValueOneofCase.MaterialMessage ? (global::GalleNo.MaterialMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.MaterialMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelBayBoolMessage ChannelBayBoolMessage {
      get { return valueCase_ == ValueOneofCase.ChannelBayBoolMessage ? (global::GalleNo.ChannelBayBoolMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.ChannelBayBoolMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelBayUintMessage ChannelBayUintMessage {
      get { return valueCase_ == ValueOneofCase.ChannelBayUintMessage ? (global::GalleNo.ChannelBayUintMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.ChannelBayUintMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.FirmwareUpdateManagerProgressMessage FirmwareUpdateManagerProgressMessage {
      get { return valueCase_ == ValueOneofCase.FirmwareUpdateManagerProgressMessage ? (global::GalleNo.FirmwareUpdateManagerProgressMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.FirmwareUpdateManagerProgressMessage;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ChannelStringMessage ChannelStringMessage {
      get { return valueCase_ == ValueOneofCase.ChannelStringMessage ? (global::GalleNo.ChannelStringMessage) value_ : null; }
      set {
        value_ = value;
        valueCase_ = value == null ? ValueOneofCase.None : ValueOneofCase.ChannelStringMessage;
      }
    }

    /// <summary>
    /// The only reliable way to learn which member is set, since every inactive getter returns a
    /// default that a real value can equal.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ValueOneofCase ValueCase {
      get { return valueCase_; }
    }

    /// <summary>
    /// Empties the oneof only; PropertyName and the unknown fields are left as they are.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void ClearValue() {
      valueCase_ = ValueOneofCase.None;
      // Resetting value_ as well means the message no longer holds a reference to the old member's
      // object.
      value_ = null;
    }

    /// <summary>
    /// Any argument that is null or not this type becomes null through the as cast, and the typed
    /// overload then returns false.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PropertyChangedResponseMessage);
    }

    /// <summary>
    /// Compares the name, every oneof getter, ValueCase and the unknown fields in turn, and returns
    /// false at the first difference.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(PropertyChangedResponseMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // != on strings compares their contents in C#, not their references.
      if (PropertyName != other.PropertyName) return false;
      // Inactive members read as defaults on both sides, so the getter comparisons alone cannot
      // separate "BoolValue set to false" from "nothing set"; the ValueCase check below settles
      // that.
      if (BoolValue != other.BoolValue) return false;
      if (IntValue != other.IntValue) return false;
      // The bitwise float comparer counts two NaNs with the same bits as equal and tells 0.0 from
      // -0.0, unlike the == operator.
      if (!pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.Equals(FloatValue, other.FloatValue)) return false;
      if (StringValue != other.StringValue) return false;
      if (UintValue != other.UintValue) return false;
      if (LongValue != other.LongValue) return false;
      // object.Equals returns true when both sides are null, false when only one is, and otherwise
      // defers to the nested message's own Equals.
      if (!object.Equals(BoolArrayMessage, other.BoolArrayMessage)) return false;
      if (!object.Equals(IntArrayMessage, other.IntArrayMessage)) return false;
      if (!object.Equals(StringArrayMessage, other.StringArrayMessage)) return false;
      if (!object.Equals(ChannelPrintheadStatus, other.ChannelPrintheadStatus)) return false;
      if (!object.Equals(ChannelFloatMessage, other.ChannelFloatMessage)) return false;
      if (!object.Equals(ChannelBoolMessage, other.ChannelBoolMessage)) return false;
      if (!object.Equals(ChannelIntMessage, other.ChannelIntMessage)) return false;
      if (EPrinterStatusValue != other.EPrinterStatusValue) return false;
      if (!object.Equals(TimeSpanMessage, other.TimeSpanMessage)) return false;
      if (EPrintManagerStatusValue != other.EPrintManagerStatusValue) return false;
      if (!object.Equals(VersionMessage, other.VersionMessage)) return false;
      if (!object.Equals(PrintheadsMessage, other.PrintheadsMessage)) return false;
      if (!object.Equals(BlockHeatersMessage, other.BlockHeatersMessage)) return false;
      if (EApplicationStateValue != other.EApplicationStateValue) return false;
      if (!object.Equals(WetWasteInfo, other.WetWasteInfo)) return false;
      if (!object.Equals(MaterialMessage, other.MaterialMessage)) return false;
      if (!object.Equals(ChannelBayBoolMessage, other.ChannelBayBoolMessage)) return false;
      if (!object.Equals(ChannelBayUintMessage, other.ChannelBayUintMessage)) return false;
      if (!object.Equals(FirmwareUpdateManagerProgressMessage, other.FirmwareUpdateManagerProgressMessage)) return false;
      if (!object.Equals(ChannelStringMessage, other.ChannelStringMessage)) return false;
      // Needed wherever getter defaults coincide: a message with IntValue = 0 and one with no
      // value read equal in every getter above and differ only here, as case 3 against None.
      if (ValueCase != other.ValueCase) return false;
      // Binds to the static object.Equals, so two null unknown-field sets count as equal and a
      // single null counts as different.
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts from 1 and XORs in the name's hash, the active member's hash and the case number, so
    /// equal messages, which share name, case, value and unknown fields, always hash alike.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Skipping the empty name matches treating empty as unset.
      if (PropertyName.Length != 0) hash ^= PropertyName.GetHashCode();
      // Each getter is read only for the active case. For message cases this matters, because an
      // inactive getter returns null and calling GetHashCode on null would throw.
      if (valueCase_ == ValueOneofCase.BoolValue) hash ^= BoolValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.IntValue) hash ^= IntValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.FloatValue) hash ^= pbc::ProtobufEqualityComparers.BitwiseSingleEqualityComparer.GetHashCode(FloatValue);
      if (valueCase_ == ValueOneofCase.StringValue) hash ^= StringValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.UintValue) hash ^= UintValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.LongValue) hash ^= LongValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.BoolArrayMessage) hash ^= BoolArrayMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.IntArrayMessage) hash ^= IntArrayMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.StringArrayMessage) hash ^= StringArrayMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.ChannelPrintheadStatus) hash ^= ChannelPrintheadStatus.GetHashCode();
      if (valueCase_ == ValueOneofCase.ChannelFloatMessage) hash ^= ChannelFloatMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.ChannelBoolMessage) hash ^= ChannelBoolMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.ChannelIntMessage) hash ^= ChannelIntMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.EPrinterStatusValue) hash ^= EPrinterStatusValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.TimeSpanMessage) hash ^= TimeSpanMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.EPrintManagerStatusValue) hash ^= EPrintManagerStatusValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.VersionMessage) hash ^= VersionMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.PrintheadsMessage) hash ^= PrintheadsMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.BlockHeatersMessage) hash ^= BlockHeatersMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.EApplicationStateValue) hash ^= EApplicationStateValue.GetHashCode();
      if (valueCase_ == ValueOneofCase.WetWasteInfo) hash ^= WetWasteInfo.GetHashCode();
      if (valueCase_ == ValueOneofCase.MaterialMessage) hash ^= MaterialMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.ChannelBayBoolMessage) hash ^= ChannelBayBoolMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.ChannelBayUintMessage) hash ^= ChannelBayUintMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.FirmwareUpdateManagerProgressMessage) hash ^= FirmwareUpdateManagerProgressMessage.GetHashCode();
      if (valueCase_ == ValueOneofCase.ChannelStringMessage) hash ^= ChannelStringMessage.GetHashCode();
      // Mixing in the case number separates members whose values hash alike. With an empty name
      // and no unknown fields, IntValue = 0 gives 1 ^ 0 ^ 3 = 2, while UintValue = 0 gives 1 ^ 0 ^
      // 6 = 7.
      hash ^= (int) valueCase_;
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>
    /// Renders the message as JSON through the diagnostic formatter, for logs and debugging rather
    /// than for exchange.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Hands this message to the output stream, which calls back into InternalWriteTo below through
    /// IBufferMessage.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Writes in field-number order: the name if it is not empty, then only the active oneof
    /// member, then any unknown fields. Each raw tag is (field number &lt;&lt; 3) | wire type, so
    /// these constants must match the case labels in InternalMergeFrom and the tag sizes in
    /// CalculateSize.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (PropertyName.Length != 0) {
        // 10 = (1 << 3) | 2: field 1 with the length-delimited wire type, followed by the string's
        // length and its UTF-8 bytes.
        output.WriteRawTag(10);
        output.WriteString(PropertyName);
      }
      if (valueCase_ == ValueOneofCase.BoolValue) {
        // 16 = (2 << 3) | 0: field 2 as a varint, so the bool takes one byte after the tag.
        output.WriteRawTag(16);
        output.WriteBool(BoolValue);
      }
      if (valueCase_ == ValueOneofCase.IntValue) {
        // 24 = (3 << 3) | 0: field 3 as a varint of the signed value.
        output.WriteRawTag(24);
        output.WriteInt32(IntValue);
      }
      if (valueCase_ == ValueOneofCase.FloatValue) {
        // 37 = (4 << 3) | 5: field 4 with the fixed 32-bit wire type, so a float always costs four
        // bytes whatever its value.
        output.WriteRawTag(37);
        output.WriteFloat(FloatValue);
      }
      if (valueCase_ == ValueOneofCase.StringValue) {
        // 42 = (5 << 3) | 2: field 5, length-delimited like the name.
        output.WriteRawTag(42);
        output.WriteString(StringValue);
      }
      if (valueCase_ == ValueOneofCase.UintValue) {
        // 48 = (6 << 3) | 0 and, below, 56 = (7 << 3) | 0: unsigned and 64-bit integers both go
        // out as varints.
        output.WriteRawTag(48);
        output.WriteUInt32(UintValue);
      }
      if (valueCase_ == ValueOneofCase.LongValue) {
        output.WriteRawTag(56);
        output.WriteInt64(LongValue);
      }
      if (valueCase_ == ValueOneofCase.BoolArrayMessage) {
        // 66 = (8 << 3) | 2: nested messages are length-delimited, and WriteMessage emits the
        // nested size before the nested bytes.
        output.WriteRawTag(66);
        output.WriteMessage(BoolArrayMessage);
      }
      if (valueCase_ == ValueOneofCase.IntArrayMessage) {
        output.WriteRawTag(74);
        output.WriteMessage(IntArrayMessage);
      }
      if (valueCase_ == ValueOneofCase.StringArrayMessage) {
        output.WriteRawTag(82);
        output.WriteMessage(StringArrayMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelPrintheadStatus) {
        output.WriteRawTag(90);
        output.WriteMessage(ChannelPrintheadStatus);
      }
      if (valueCase_ == ValueOneofCase.ChannelFloatMessage) {
        output.WriteRawTag(98);
        output.WriteMessage(ChannelFloatMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelBoolMessage) {
        output.WriteRawTag(106);
        output.WriteMessage(ChannelBoolMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelIntMessage) {
        output.WriteRawTag(114);
        output.WriteMessage(ChannelIntMessage);
      }
      if (valueCase_ == ValueOneofCase.EPrinterStatusValue) {
        // 120 = (15 << 3) | 0: enums go out as varints of their numeric value.
        output.WriteRawTag(120);
        output.WriteEnum((int) EPrinterStatusValue);
      }
      if (valueCase_ == ValueOneofCase.TimeSpanMessage) {
        // Field 16 gives (16 << 3) | 2 = 130, which exceeds 127 and so becomes the two-byte varint
        // 130, 1: the low seven bits (2) with the continuation bit set make 0x82 = 130, then 130
        // >> 7 = 1.
        output.WriteRawTag(130, 1);
        output.WriteMessage(TimeSpanMessage);
      }
      if (valueCase_ == ValueOneofCase.EPrintManagerStatusValue) {
        // 136 = (17 << 3) | 0, split into the bytes 136, 1 in the same way.
        output.WriteRawTag(136, 1);
        output.WriteEnum((int) EPrintManagerStatusValue);
      }
      if (valueCase_ == ValueOneofCase.VersionMessage) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(VersionMessage);
      }
      if (valueCase_ == ValueOneofCase.PrintheadsMessage) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(PrintheadsMessage);
      }
      if (valueCase_ == ValueOneofCase.BlockHeatersMessage) {
        output.WriteRawTag(162, 1);
        output.WriteMessage(BlockHeatersMessage);
      }
      if (valueCase_ == ValueOneofCase.EApplicationStateValue) {
        output.WriteRawTag(168, 1);
        output.WriteEnum((int) EApplicationStateValue);
      }
      if (valueCase_ == ValueOneofCase.WetWasteInfo) {
        output.WriteRawTag(178, 1);
        output.WriteMessage(WetWasteInfo);
      }
      if (valueCase_ == ValueOneofCase.MaterialMessage) {
        output.WriteRawTag(186, 1);
        output.WriteMessage(MaterialMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelBayBoolMessage) {
        output.WriteRawTag(194, 1);
        output.WriteMessage(ChannelBayBoolMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelBayUintMessage) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(ChannelBayUintMessage);
      }
      if (valueCase_ == ValueOneofCase.FirmwareUpdateManagerProgressMessage) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(FirmwareUpdateManagerProgressMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelStringMessage) {
        output.WriteRawTag(218, 1);
        output.WriteMessage(ChannelStringMessage);
      }
      // Unknown fields go out last, after all known fields, whatever their field numbers.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Returns the exact byte count InternalWriteTo produces. Each term is the tag length (1 byte
    /// for fields 1 to 15, 2 for fields 16 to 27) plus the encoded value, and any change to the
    /// write path must be mirrored here or the length prefixes taken from this size will be wrong.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (PropertyName.Length != 0) {
        // For example, the name "abc" costs 1 tag byte + 1 length byte + 3 UTF-8 bytes = 5;
        // ComputeStringSize counts the length prefix and the bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PropertyName);
      }
      if (valueCase_ == ValueOneofCase.BoolValue) {
        // The tag plus a single varint byte for true or false.
        size += 1 + 1;
      }
      if (valueCase_ == ValueOneofCase.IntValue) {
        // Negative ints are sign-extended to ten varint bytes, so IntValue = -1 costs 1 + 10 = 11
        // bytes, while IntValue = 5 costs 1 + 1 = 2.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(IntValue);
      }
      if (valueCase_ == ValueOneofCase.FloatValue) {
        // The tag plus a fixed four bytes, whatever the value.
        size += 1 + 4;
      }
      if (valueCase_ == ValueOneofCase.StringValue) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(StringValue);
      }
      if (valueCase_ == ValueOneofCase.UintValue) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(UintValue);
      }
      if (valueCase_ == ValueOneofCase.LongValue) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LongValue);
      }
      if (valueCase_ == ValueOneofCase.BoolArrayMessage) {
        // ComputeMessageSize counts the nested length prefix as well as the nested body, so only
        // the tag byte is added here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(BoolArrayMessage);
      }
      if (valueCase_ == ValueOneofCase.IntArrayMessage) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IntArrayMessage);
      }
      if (valueCase_ == ValueOneofCase.StringArrayMessage) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(StringArrayMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelPrintheadStatus) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChannelPrintheadStatus);
      }
      if (valueCase_ == ValueOneofCase.ChannelFloatMessage) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChannelFloatMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelBoolMessage) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChannelBoolMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelIntMessage) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ChannelIntMessage);
      }
      if (valueCase_ == ValueOneofCase.EPrinterStatusValue) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) EPrinterStatusValue);
      }
      if (valueCase_ == ValueOneofCase.TimeSpanMessage) {
        // From field 16 on the tag itself takes two bytes, matching the two-byte WriteRawTag
        // calls.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TimeSpanMessage);
      }
      if (valueCase_ == ValueOneofCase.EPrintManagerStatusValue) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) EPrintManagerStatusValue);
      }
      if (valueCase_ == ValueOneofCase.VersionMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(VersionMessage);
      }
      if (valueCase_ == ValueOneofCase.PrintheadsMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(PrintheadsMessage);
      }
      if (valueCase_ == ValueOneofCase.BlockHeatersMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BlockHeatersMessage);
      }
      if (valueCase_ == ValueOneofCase.EApplicationStateValue) {
        size += 2 + pb::CodedOutputStream.ComputeEnumSize((int) EApplicationStateValue);
      }
      if (valueCase_ == ValueOneofCase.WetWasteInfo) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(WetWasteInfo);
      }
      if (valueCase_ == ValueOneofCase.MaterialMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MaterialMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelBayBoolMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChannelBayBoolMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelBayUintMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChannelBayUintMessage);
      }
      if (valueCase_ == ValueOneofCase.FirmwareUpdateManagerProgressMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(FirmwareUpdateManagerProgressMessage);
      }
      if (valueCase_ == ValueOneofCase.ChannelStringMessage) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChannelStringMessage);
      }
      if (_unknownFields != null) {
        // Unknown fields add the byte count they will write.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Folds other into this message: a null argument is ignored, a non-empty name overwrites, an
    /// active scalar or enum member overwrites whatever was here, and an active message member is
    /// merged into this message's member of the same case. If other holds no value, the current
    /// oneof is kept.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(PropertyChangedResponseMessage other) {
      if (other == null) {
        return;
      }
      // An empty name in other counts as unset and does not erase a name already here.
      if (other.PropertyName.Length != 0) {
        PropertyName = other.PropertyName;
      }
      switch (other.ValueCase) {
        case ValueOneofCase.BoolValue:
          BoolValue = other.BoolValue;
          break;
        case ValueOneofCase.IntValue:
          IntValue = other.IntValue;
          break;
        case ValueOneofCase.FloatValue:
          FloatValue = other.FloatValue;
          break;
        case ValueOneofCase.StringValue:
          StringValue = other.StringValue;
          break;
        case ValueOneofCase.UintValue:
          UintValue = other.UintValue;
          break;
        case ValueOneofCase.LongValue:
          LongValue = other.LongValue;
          break;
        case ValueOneofCase.BoolArrayMessage:
          // The getter returns null both when nothing is set and when a different member is
          // active, so in either case a new empty message is installed first, switching the case.
          // When the same case is already active, other's contents are merged into the existing
          // instance in place.
          if (BoolArrayMessage == null) {
            BoolArrayMessage = new global::GalleNo.BoolArrayMessage();
          }
          BoolArrayMessage.MergeFrom(other.BoolArrayMessage);
          break;
        case ValueOneofCase.IntArrayMessage:
          if (IntArrayMessage == null) {
            IntArrayMessage = new global::GalleNo.IntArrayMessage();
          }
          IntArrayMessage.MergeFrom(other.IntArrayMessage);
          break;
        case ValueOneofCase.StringArrayMessage:
          if (StringArrayMessage == null) {
            StringArrayMessage = new global::GalleNo.StringArrayMessage();
          }
          StringArrayMessage.MergeFrom(other.StringArrayMessage);
          break;
        case ValueOneofCase.ChannelPrintheadStatus:
          if (ChannelPrintheadStatus == null) {
            ChannelPrintheadStatus = new global::GalleNo.ChannelPrintheadStatus();
          }
          ChannelPrintheadStatus.MergeFrom(other.ChannelPrintheadStatus);
          break;
        case ValueOneofCase.ChannelFloatMessage:
          if (ChannelFloatMessage == null) {
            ChannelFloatMessage = new global::GalleNo.ChannelFloatMessage();
          }
          ChannelFloatMessage.MergeFrom(other.ChannelFloatMessage);
          break;
        case ValueOneofCase.ChannelBoolMessage:
          if (ChannelBoolMessage == null) {
            ChannelBoolMessage = new global::GalleNo.ChannelBoolMessage();
          }
          ChannelBoolMessage.MergeFrom(other.ChannelBoolMessage);
          break;
        case ValueOneofCase.ChannelIntMessage:
          if (ChannelIntMessage == null) {
            ChannelIntMessage = new global::GalleNo.ChannelIntMessage();
          }
          ChannelIntMessage.MergeFrom(other.ChannelIntMessage);
          break;
        case ValueOneofCase.EPrinterStatusValue:
          // Enum members overwrite like the scalars; there is nothing to merge.
          EPrinterStatusValue = other.EPrinterStatusValue;
          break;
        case ValueOneofCase.TimeSpanMessage:
          if (TimeSpanMessage == null) {
            TimeSpanMessage = new global::GalleNo.TimeSpanMessage();
          }
          TimeSpanMessage.MergeFrom(other.TimeSpanMessage);
          break;
        case ValueOneofCase.EPrintManagerStatusValue:
          EPrintManagerStatusValue = other.EPrintManagerStatusValue;
          break;
        case ValueOneofCase.VersionMessage:
          if (VersionMessage == null) {
            VersionMessage = new global::GalleNo.VersionResourceMessage();
          }
          VersionMessage.MergeFrom(other.VersionMessage);
          break;
        case ValueOneofCase.PrintheadsMessage:
          if (PrintheadsMessage == null) {
            PrintheadsMessage = new global::GalleNo.PrintheadsMessage();
          }
          PrintheadsMessage.MergeFrom(other.PrintheadsMessage);
          break;
        case ValueOneofCase.BlockHeatersMessage:
          if (BlockHeatersMessage == null) {
            BlockHeatersMessage = new global::GalleNo.ChannelHeatersMessage();
          }
          BlockHeatersMessage.MergeFrom(other.BlockHeatersMessage);
          break;
        case ValueOneofCase.EApplicationStateValue:
          EApplicationStateValue = other.EApplicationStateValue;
          break;
        case ValueOneofCase.WetWasteInfo:
          if (WetWasteInfo == null) {
            WetWasteInfo = new global::GalleNo.WasteInfo();
          }
          WetWasteInfo.MergeFrom(other.WetWasteInfo);
          break;
        case ValueOneofCase.MaterialMessage:
          if (MaterialMessage == null) {
            MaterialMessage = new global::GalleNo.MaterialMessage();
          }
          MaterialMessage.MergeFrom(other.MaterialMessage);
          break;
        case ValueOneofCase.ChannelBayBoolMessage:
          if (ChannelBayBoolMessage == null) {
            ChannelBayBoolMessage = new global::GalleNo.ChannelBayBoolMessage();
          }
          ChannelBayBoolMessage.MergeFrom(other.ChannelBayBoolMessage);
          break;
        case ValueOneofCase.ChannelBayUintMessage:
          if (ChannelBayUintMessage == null) {
            ChannelBayUintMessage = new global::GalleNo.ChannelBayUintMessage();
          }
          ChannelBayUintMessage.MergeFrom(other.ChannelBayUintMessage);
          break;
        case ValueOneofCase.FirmwareUpdateManagerProgressMessage:
          if (FirmwareUpdateManagerProgressMessage == null) {
            FirmwareUpdateManagerProgressMessage = new global::GalleNo.FirmwareUpdateManagerProgressMessage();
          }
          FirmwareUpdateManagerProgressMessage.MergeFrom(other.FirmwareUpdateManagerProgressMessage);
          break;
        case ValueOneofCase.ChannelStringMessage:
          if (ChannelStringMessage == null) {
            ChannelStringMessage = new global::GalleNo.ChannelStringMessage();
          }
          ChannelStringMessage.MergeFrom(other.ChannelStringMessage);
          break;
      }

      // Unknown fields from both messages are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Reads a message's fields from input by handing this instance to ReadRawMessage, which drives
    /// InternalMergeFrom. Values already set are merged with, not cleared first.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Decodes fields from the parse context into this instance, following the same oneof rules as
    /// the setters.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Reads tags until ReadTag returns 0, which marks the end of the current input or nested
      // message. The switch matches the full tag value, so each label combines the field number
      // and the wire type.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number arriving with a different wire
            // type (field 2 as length-delimited gives 18), is kept as an unknown field rather than
            // rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated name simply overwrites, so the last value in the stream wins.
            PropertyName = input.ReadString();
            break;
          }
          case 16: {
            // Each scalar case goes through its setter, so a later oneof member in the stream
            // replaces an earlier one.
            BoolValue = input.ReadBool();
            break;
          }
          case 24: {
            IntValue = input.ReadInt32();
            break;
          }
          case 37: {
            // 37 is field 4 with the fixed 32-bit wire type, matching WriteRawTag(37); a float
            // sent as a varint lands in the default branch instead.
            FloatValue = input.ReadFloat();
            break;
          }
          case 42: {
            // Goes through the StringValue setter, so the null check applies here as well.
            StringValue = input.ReadString();
            break;
          }
          case 48: {
            UintValue = input.ReadUInt32();
            break;
          }
          case 56: {
            LongValue = input.ReadInt64();
            break;
          }
          case 66: {
            // Builds a fresh nested message. If the same case is already active, its current
            // contents are merged in first, so two occurrences of field 8 in one stream combine,
            // while one that follows a different member starts empty.
            global::GalleNo.BoolArrayMessage subBuilder = new global::GalleNo.BoolArrayMessage();
            if (valueCase_ == ValueOneofCase.BoolArrayMessage) {
              subBuilder.MergeFrom(BoolArrayMessage);
            }
            // ReadMessage consumes the length prefix and parses exactly that many bytes into
            // subBuilder.
            input.ReadMessage(subBuilder);
            // Assigning through the setter switches the case to BoolArrayMessage and drops any
            // other member.
            BoolArrayMessage = subBuilder;
            break;
          }
          case 74: {
            global::GalleNo.IntArrayMessage subBuilder = new global::GalleNo.IntArrayMessage();
            if (valueCase_ == ValueOneofCase.IntArrayMessage) {
              subBuilder.MergeFrom(IntArrayMessage);
            }
            input.ReadMessage(subBuilder);
            IntArrayMessage = subBuilder;
            break;
          }
          case 82: {
            global::GalleNo.StringArrayMessage subBuilder = new global::GalleNo.StringArrayMessage();
            if (valueCase_ == ValueOneofCase.StringArrayMessage) {
              subBuilder.MergeFrom(StringArrayMessage);
            }
            input.ReadMessage(subBuilder);
            StringArrayMessage = subBuilder;
            break;
          }
          case 90: {
            global::GalleNo.ChannelPrintheadStatus subBuilder = new global::GalleNo.ChannelPrintheadStatus();
            if (valueCase_ == ValueOneofCase.ChannelPrintheadStatus) {
              subBuilder.MergeFrom(ChannelPrintheadStatus);
            }
            input.ReadMessage(subBuilder);
            ChannelPrintheadStatus = subBuilder;
            break;
          }
          case 98: {
            global::GalleNo.ChannelFloatMessage subBuilder = new global::GalleNo.ChannelFloatMessage();
            if (valueCase_ == ValueOneofCase.ChannelFloatMessage) {
              subBuilder.MergeFrom(ChannelFloatMessage);
            }
            input.ReadMessage(subBuilder);
            ChannelFloatMessage = subBuilder;
            break;
          }
          case 106: {
            global::GalleNo.ChannelBoolMessage subBuilder = new global::GalleNo.ChannelBoolMessage();
            if (valueCase_ == ValueOneofCase.ChannelBoolMessage) {
              subBuilder.MergeFrom(ChannelBoolMessage);
            }
            input.ReadMessage(subBuilder);
            ChannelBoolMessage = subBuilder;
            break;
          }
          case 114: {
            global::GalleNo.ChannelIntMessage subBuilder = new global::GalleNo.ChannelIntMessage();
            if (valueCase_ == ValueOneofCase.ChannelIntMessage) {
              subBuilder.MergeFrom(ChannelIntMessage);
            }
            input.ReadMessage(subBuilder);
            ChannelIntMessage = subBuilder;
            break;
          }
          case 120: {
            // Sets value_ and valueCase_ directly with the int that ReadEnum returns, without
            // going through the enum setter; the number is not checked against the enum's declared
            // members.
            value_ = input.ReadEnum();
            valueCase_ = ValueOneofCase.EPrinterStatusValue;
            break;
          }
          // 130 is the decoded two-byte tag 130, 1, field 16 length-delimited. ReadTag returns the
          // whole varint, so the label is the tag's value and not its first byte.
          case 130: {
            global::GalleNo.TimeSpanMessage subBuilder = new global::GalleNo.TimeSpanMessage();
            if (valueCase_ == ValueOneofCase.TimeSpanMessage) {
              subBuilder.MergeFrom(TimeSpanMessage);
            }
            input.ReadMessage(subBuilder);
            TimeSpanMessage = subBuilder;
            break;
          }
          case 136: {
            // 136 is field 17 with the varint wire type, stored as a raw int like tag 120 above.
            value_ = input.ReadEnum();
            valueCase_ = ValueOneofCase.EPrintManagerStatusValue;
            break;
          }
          case 146: {
            global::GalleNo.VersionResourceMessage subBuilder = new global::GalleNo.VersionResourceMessage();
            if (valueCase_ == ValueOneofCase.VersionMessage) {
              subBuilder.MergeFrom(VersionMessage);
            }
            input.ReadMessage(subBuilder);
            VersionMessage = subBuilder;
            break;
          }
          case 154: {
            global::GalleNo.PrintheadsMessage subBuilder = new global::GalleNo.PrintheadsMessage();
            if (valueCase_ == ValueOneofCase.PrintheadsMessage) {
              subBuilder.MergeFrom(PrintheadsMessage);
            }
            input.ReadMessage(subBuilder);
            PrintheadsMessage = subBuilder;
            break;
          }
          case 162: {
            // Field 20's tag is (20 << 3) | 2 = 162; as in the property, the stored type is
            // ChannelHeatersMessage.
            global::GalleNo.ChannelHeatersMessage subBuilder = new global::GalleNo.ChannelHeatersMessage();
            if (valueCase_ == ValueOneofCase.BlockHeatersMessage) {
              subBuilder.MergeFrom(BlockHeatersMessage);
            }
            input.ReadMessage(subBuilder);
            BlockHeatersMessage = subBuilder;
            break;
          }
          case 168: {
            // 168 = (21 << 3) | 0, the third enum member, read the same way as tags 120 and 136.
            value_ = input.ReadEnum();
            valueCase_ = ValueOneofCase.EApplicationStateValue;
            break;
          }
          case 178: {
            global::GalleNo.WasteInfo subBuilder = new global::GalleNo.WasteInfo();
            if (valueCase_ == ValueOneofCase.WetWasteInfo) {
              subBuilder.MergeFrom(WetWasteInfo);
            }
            input.ReadMessage(subBuilder);
            WetWasteInfo = subBuilder;
            break;
          }
          case 186: {
            global::GalleNo.MaterialMessage subBuilder = new global::GalleNo.MaterialMessage();
            if (valueCase_ == ValueOneofCase.MaterialMessage) {
              subBuilder.MergeFrom(MaterialMessage);
            }
            input.ReadMessage(subBuilder);
            MaterialMessage = subBuilder;
            break;
          }
          case 194: {
            global::GalleNo.ChannelBayBoolMessage subBuilder = new global::GalleNo.ChannelBayBoolMessage();
            if (valueCase_ == ValueOneofCase.ChannelBayBoolMessage) {
              subBuilder.MergeFrom(ChannelBayBoolMessage);
            }
            input.ReadMessage(subBuilder);
            ChannelBayBoolMessage = subBuilder;
            break;
          }
          case 202: {
            global::GalleNo.ChannelBayUintMessage subBuilder = new global::GalleNo.ChannelBayUintMessage();
            if (valueCase_ == ValueOneofCase.ChannelBayUintMessage) {
              subBuilder.MergeFrom(ChannelBayUintMessage);
            }
            input.ReadMessage(subBuilder);
            ChannelBayUintMessage = subBuilder;
            break;
          }
          case 210: {
            global::GalleNo.FirmwareUpdateManagerProgressMessage subBuilder = new global::GalleNo.FirmwareUpdateManagerProgressMessage();
            if (valueCase_ == ValueOneofCase.FirmwareUpdateManagerProgressMessage) {
              subBuilder.MergeFrom(FirmwareUpdateManagerProgressMessage);
            }
            input.ReadMessage(subBuilder);
            FirmwareUpdateManagerProgressMessage = subBuilder;
            break;
          }
          case 218: {
            // 218 = (27 << 3) | 2, the highest field number in the oneof.
            global::GalleNo.ChannelStringMessage subBuilder = new global::GalleNo.ChannelStringMessage();
            if (valueCase_ == ValueOneofCase.ChannelStringMessage) {
              subBuilder.MergeFrom(ChannelStringMessage);
            }
            input.ReadMessage(subBuilder);
            ChannelStringMessage = subBuilder;
            break;
          }
        }
      }
    }
  }

  #endregion


}

#endregion Designer generated code
