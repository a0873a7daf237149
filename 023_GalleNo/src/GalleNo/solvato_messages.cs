/*
 * Defines four small message types that carry signed integer fields and, in two of them, a double,
 * and gives each the full Google.Protobuf message contract: parse, write, size, merge, clone,
 * equality and diagnostic text. Bytes come in through Parser or MergeFrom(CodedInputStream), which
 * hand off to the InternalMergeFrom tag loop, and go out through WriteTo, which hands off to
 * InternalWriteTo. CalculateSize has to predict exactly the byte count that InternalWriteTo
 * produces. Integers are encoded as ZigZag sint32 varints and doubles as 8 fixed bytes. A field
 * holding zero is treated as absent, and any unrecognised tag is kept in a per-instance
 * unknown-field set that is written back out.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace GalleNo {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed partial class WasteCureMessage : pb::IMessage<WasteCureMessage>, pb::IBufferMessage {
    /// <summary>
    /// One parser is shared by every caller. Its factory lambda builds an empty WasteCureMessage,
    /// and parsing then fills that instance through the merge path below.
    /// </summary>
    static readonly pb::MessageParser<WasteCureMessage> _parser = new pb::MessageParser<WasteCureMessage>(() => new WasteCureMessage());
    /// <summary>
    /// Keeps wire fields whose tags this class does not recognise. It stays null until such a field
    /// is read, so every use either checks for null or goes through UnknownFieldSet helpers that
    /// take a possibly-null set.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<WasteCureMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 32 of the message list in the file-level descriptor. JsonFormatter, used by
      // ToString, reads field names and types through this descriptor, so that entry has to
      // describe the same two fields as this class.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[32]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member, so code that only holds an IMessage reaches the same static
      // descriptor.
      get { return Descriptor; }
    }

    /// <summary>
    /// Hook called from the constructor. Because it is a partial void method, the call is dropped
    /// entirely when no implementing declaration exists.
    /// </summary>
    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public WasteCureMessage() {
      // The copy constructor chains here through this(), so copies also run the hook, and they run
      // it before their fields are overwritten.
      OnConstruction();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public WasteCureMessage(WasteCureMessage other) : this() {
      // Both fields are plain ints, so assigning them gives the copy fully independent values.
      sideDuty_ = other.sideDuty_;
      topDuty_ = other.topDuty_;
      // The copy gets its own unknown-field set, so a later merge into the copy leaves the
      // source's set unchanged.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public WasteCureMessage Clone() {
      // Deep copy through the copy constructor. Changing the clone's fields or unknown fields
      // never affects this instance.
      return new WasteCureMessage(this);
    }

    /// <summary>Field number for the "side_duty" field.</summary>
    public const int SideDutyFieldNumber = 1;
    /// <summary>
    /// Backing store for field number 1. Zero is both the default and the "absent" value, so a
    /// stored zero is never serialized and never overrides anything in MergeFrom.
    /// </summary>
    private int sideDuty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int SideDuty {
      get { return sideDuty_; }
      set {
        // No range check is applied, and any int is accepted. Negative values still encode
        // compactly because the field is written as sint32.
        sideDuty_ = value;
      }
    }

    /// <summary>Field number for the "top_duty" field.</summary>
    public const int TopDutyFieldNumber = 2;
    /// <summary>
    /// Backing store for field number 2, with the same zero-means-absent rule as sideDuty_.
    /// </summary>
    private int topDuty_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int TopDuty {
      get { return topDuty_; }
      set {
        topDuty_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // The as cast yields null for an object of any other type, and the typed overload then
      // returns false.
      return Equals(other as WasteCureMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(WasteCureMessage other) {
      // A null argument is never equal, even to an all-default instance.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same-reference shortcut that skips the field comparisons.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (SideDuty != other.SideDuty) return false;
      if (TopDuty != other.TopDuty) return false;
      // Unknown fields take part in equality, so two messages with equal known fields but
      // different unrecognised wire data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each non-zero field. Skipping zeros keeps an unset
      // field and an explicit zero hashing alike, which matches Equals. Example: SideDuty 7 and
      // TopDuty 7 cancel out to 1, the same as an empty message; such a collision is allowed by
      // the hash contract.
      int hash = 1;
      if (SideDuty != 0) hash ^= SideDuty.GetHashCode();
      if (TopDuty != 0) hash ^= TopDuty.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Renders the message as JSON text through the descriptor, intended for logs and debugging
      // rather than for the wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // The output stream calls back into InternalWriteTo through IBufferMessage, so the byte
      // layout is defined there alone.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields equal to zero are skipped entirely, which is why a zero sent by a peer and a field
      // never set cannot be told apart after parsing.
      if (SideDuty != 0) {
        // Tag 8 is field 1 with wire type 0 (varint), computed as 1 << 3 | 0.
        output.WriteRawTag(8);
        // ZigZag encoding maps -1 to 1, 1 to 2 and -2 to 3, so values from -64 to 63 fit in one
        // byte, while 64 maps to 128 and needs two.
        output.WriteSInt32(SideDuty);
      }
      if (TopDuty != 0) {
        // Tag 16 is field 2 with wire type 0, computed as 2 << 3 | 0.
        output.WriteRawTag(16);
        output.WriteSInt32(TopDuty);
      }
      if (_unknownFields != null) {
        // Unknown fields are written last, so data this class could not interpret survives a
        // parse-then-write round trip.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      // Must match InternalWriteTo byte for byte, so any change to one needs the same change to
      // the other. Example: SideDuty -3 becomes ZigZag 5, which is one byte plus a one-byte tag,
      // giving 2. TopDuty 100 becomes ZigZag 200, which needs two varint bytes plus the tag,
      // giving 3. The total is 5.
      int size = 0;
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
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(WasteCureMessage other) {
      // A null source leaves this instance untouched instead of throwing.
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite. Example: if this has SideDuty 5 and other has SideDuty 0
      // and TopDuty 9, the result is SideDuty 5 and TopDuty 9.
      if (other.SideDuty != 0) {
        SideDuty = other.SideDuty;
      }
      if (other.TopDuty != 0) {
        TopDuty = other.TopDuty;
      }
      // Unknown fields from both sides are combined rather than replaced.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads into the existing instance, so fields already set stay unless the input carries a
      // new non-zero value for them.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the current length limit, and that ends
      // the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed is stored as unknown. This includes a known field number arriving
            // with a different wire type: for example, tag 13 (field 1 as fixed32) lands here and
            // SideDuty is left unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If field 1 appears more than once, each read overwrites the last, so the final
            // occurrence wins.
            SideDuty = input.ReadSInt32();
            break;
          }
          case 16: {
            TopDuty = input.ReadSInt32();
            break;
          }
        }
      }
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed partial class MoveAxisMessage : pb::IMessage<MoveAxisMessage>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory creates an empty MoveAxisMessage for each parse.
    /// </summary>
    static readonly pb::MessageParser<MoveAxisMessage> _parser = new pb::MessageParser<MoveAxisMessage>(() => new MoveAxisMessage());
    /// <summary>
    /// Unrecognised wire fields, null until the first one is read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<MoveAxisMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 33 of the file descriptor's message list, which has to describe the three
      // fields below.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[33]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MoveAxisMessage() {
      OnConstruction();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MoveAxisMessage(MoveAxisMessage other) : this() {
      // All three fields are value types, so the copy shares no state apart from the unknown-field
      // set, which is cloned separately.
      axis_ = other.axis_;
      location_ = other.location_;
      speed_ = other.speed_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public MoveAxisMessage Clone() {
      return new MoveAxisMessage(this);
    }

    /// <summary>Field number for the "axis" field.</summary>
    public const int AxisFieldNumber = 1;
    /// <summary>
    /// Field 1, a sint32 whose zero value is treated as absent.
    /// </summary>
    private int axis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int Axis {
      get { return axis_; }
      set {
        axis_ = value;
      }
    }

    /// <summary>Field number for the "location" field.</summary>
    public const int LocationFieldNumber = 2;
    /// <summary>
    /// Field 2, a double sent as 8 fixed bytes. It is skipped on write whenever it compares equal
    /// to 0D.
    /// </summary>
    private double location_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public double Location {
      get { return location_; }
      set {
        // Any double is stored as given, including NaN and infinities, and those are serialized
        // because they do not compare equal to 0D.
        location_ = value;
      }
    }

    /// <summary>Field number for the "speed" field.</summary>
    public const int SpeedFieldNumber = 3;
    /// <summary>
    /// Field 3, a sint32 whose zero value is treated as absent.
    /// </summary>
    private int speed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int Speed {
      get { return speed_; }
      set {
        speed_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // Objects of other types become null through the as cast and compare unequal.
      return Equals(other as MoveAxisMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(MoveAxisMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Axis != other.Axis) return false;
      // Compares the raw bit patterns instead of using ==. This makes a NaN equal to a NaN with
      // identical bits, and it makes 0.0 and -0.0 unequal.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Location, other.Location)) return false;
      if (Speed != other.Speed) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Axis != 0) hash ^= Axis.GetHashCode();
      // Uses the same bitwise comparer for the hash so it stays consistent with Equals. Negative
      // zero passes the != 0D test as false and is left out, which is allowed because unequal
      // values may share a hash.
      if (Location != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Location);
      if (Speed != 0) hash ^= Speed.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Writes fields in ascending field-number order, skipping zeros.
      if (Axis != 0) {
        output.WriteRawTag(8);
        output.WriteSInt32(Axis);
      }
      // -0.0 compares equal to 0D in C#, so a negative zero is not written and reads back as the
      // default 0.0.
      if (Location != 0D) {
        // Tag 17 is field 2 with wire type 1 (64-bit fixed), computed as 2 << 3 | 1.
        output.WriteRawTag(17);
        output.WriteDouble(Location);
      }
      if (Speed != 0) {
        // Tag 24 is field 3 with wire type 0, computed as 3 << 3 | 0.
        output.WriteRawTag(24);
        output.WriteSInt32(Speed);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Axis != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Axis);
      }
      if (Location != 0D) {
        // A double always costs one tag byte plus 8 value bytes, whatever its value. Example: Axis
        // 2 (ZigZag 4) takes 2 bytes, Location 1.5 takes 9 and Speed 0 takes 0, for a total of 11.
        size += 1 + 8;
      }
      if (Speed != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Speed);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(MoveAxisMessage other) {
      if (other == null) {
        return;
      }
      if (other.Axis != 0) {
        Axis = other.Axis;
      }
      // Uses the same 0D test as the writer, so a source holding -0.0 does not overwrite this
      // Location.
      if (other.Location != 0D) {
        Location = other.Location;
      }
      if (other.Speed != 0) {
        Speed = other.Speed;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unlisted tags, including field 2 sent with a varint wire type, are kept as unknown
            // fields, and Location is left unchanged.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Axis = input.ReadSInt32();
            break;
          }
          case 17: {
            // Reads exactly 8 bytes as a little-endian IEEE double, which matches wire type 1 from
            // tag 17.
            Location = input.ReadDouble();
            break;
          }
          case 24: {
            // A later occurrence of field 3 replaces an earlier one.
            Speed = input.ReadSInt32();
            break;
          }
        }
      }
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed partial class SpinAxisMessage : pb::IMessage<SpinAxisMessage>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory creates an empty SpinAxisMessage.
    /// </summary>
    static readonly pb::MessageParser<SpinAxisMessage> _parser = new pb::MessageParser<SpinAxisMessage>(() => new SpinAxisMessage());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<SpinAxisMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 34 of the file descriptor's message list, which has to describe Axis and Rps.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[34]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SpinAxisMessage() {
      OnConstruction();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SpinAxisMessage(SpinAxisMessage other) : this() {
      // Copies both value fields. The unknown-field set is cloned on the next line, so the copy
      // does not share it.
      axis_ = other.axis_;
      rps_ = other.rps_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public SpinAxisMessage Clone() {
      return new SpinAxisMessage(this);
    }

    /// <summary>Field number for the "axis" field.</summary>
    public const int AxisFieldNumber = 1;
    /// <summary>
    /// Field 1, a sint32 with zero treated as absent.
    /// </summary>
    private int axis_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int Axis {
      get { return axis_; }
      set {
        axis_ = value;
      }
    }

    /// <summary>Field number for the "rps" field.</summary>
    public const int RpsFieldNumber = 2;
    /// <summary>
    /// Field 2, a double sent as 8 fixed bytes and omitted when it compares equal to 0D.
    /// </summary>
    private double rps_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public double Rps {
      get { return rps_; }
      set {
        // The value is stored unchecked, so NaN or a negative value is kept and serialized as
        // given.
        rps_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as SpinAxisMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(SpinAxisMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Axis != other.Axis) return false;
      // Bitwise comparison, so 0.0 and -0.0 differ here even though neither is ever written to the
      // wire.
      if (!pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.Equals(Rps, other.Rps)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      if (Axis != 0) hash ^= Axis.GetHashCode();
      // Rps is hashed with the same bitwise comparer that Equals uses.
      if (Rps != 0D) hash ^= pbc::ProtobufEqualityComparers.BitwiseDoubleEqualityComparer.GetHashCode(Rps);
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 8 is field 1 as a ZigZag varint.
      if (Axis != 0) {
        output.WriteRawTag(8);
        output.WriteSInt32(Axis);
      }
      // A value equal to 0D, including -0.0, produces no bytes at all.
      if (Rps != 0D) {
        // Tag 17 is field 2 with the 64-bit fixed wire type.
        output.WriteRawTag(17);
        output.WriteDouble(Rps);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Axis != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Axis);
      }
      if (Rps != 0D) {
        // Fixed cost of 9 bytes. Example: Axis -1 (ZigZag 1) takes 2 bytes and Rps 2.0 takes 9,
        // for a total of 11.
        size += 1 + 8;
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(SpinAxisMessage other) {
      if (other == null) {
        return;
      }
      if (other.Axis != 0) {
        Axis = other.Axis;
      }
      // Zero in the source never overwrites, so merging an empty message changes nothing but the
      // unknown fields.
      if (other.Rps != 0D) {
        Rps = other.Rps;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      // Dispatches on the full tag, which combines field number and wire type, so a right field
      // number with the wrong wire type goes to default.
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            Axis = input.ReadSInt32();
            break;
          }
          case 17: {
            // The last occurrence of field 2 in the input wins.
            Rps = input.ReadDouble();
            break;
          }
        }
      }
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed partial class CategoryMessage : pb::IMessage<CategoryMessage>, pb::IBufferMessage {
    /// <summary>
    /// Shared parser whose factory creates an empty CategoryMessage.
    /// </summary>
    static readonly pb::MessageParser<CategoryMessage> _parser = new pb::MessageParser<CategoryMessage>(() => new CategoryMessage());
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<CategoryMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Takes entry 35 of the file descriptor's message list, which has to describe Category and
      // SubCategory.
      get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[35]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    partial void OnConstruction();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CategoryMessage() {
      OnConstruction();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CategoryMessage(CategoryMessage other) : this() {
      // Plain int copies. The unknown fields are cloned on the next line.
      category_ = other.category_;
      subCategory_ = other.subCategory_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public CategoryMessage Clone() {
      return new CategoryMessage(this);
    }

    /// <summary>Field number for the "category" field.</summary>
    public const int CategoryFieldNumber = 1;
    /// <summary>
    /// Field 1, a sint32, so negative values stay short on the wire. Zero means absent.
    /// </summary>
    private int category_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int Category {
      get { return category_; }
      set {
        category_ = value;
      }
    }

    /// <summary>Field number for the "sub_category" field.</summary>
    public const int SubCategoryFieldNumber = 2;
    /// <summary>
    /// Field 2, a sint32 with zero treated as absent.
    /// </summary>
    private int subCategory_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int SubCategory {
      get { return subCategory_; }
      set {
        subCategory_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as CategoryMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(CategoryMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Both fields are compared by value before the unknown fields are compared.
      if (Category != other.Category) return false;
      if (SubCategory != other.SubCategory) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // The XOR of non-zero fields means swapping the values, such as Category 3 with SubCategory
      // 5 versus Category 5 with SubCategory 3, gives the same hash, while Equals still tells them
      // apart.
      if (Category != 0) hash ^= Category.GetHashCode();
      if (SubCategory != 0) hash ^= SubCategory.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Tag 8 is field 1 and tag 16 is field 2, both with varint wire type and ZigZag values.
      if (Category != 0) {
        output.WriteRawTag(8);
        output.WriteSInt32(Category);
      }
      if (SubCategory != 0) {
        output.WriteRawTag(16);
        output.WriteSInt32(SubCategory);
      }
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (Category != 0) {
        // Example: Category 3 becomes ZigZag 6, which is one byte plus the tag, giving 2.
        // SubCategory -100 becomes ZigZag 199, which is two bytes plus the tag, giving 3. The
        // total is 5.
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(Category);
      }
      if (SubCategory != 0) {
        size += 1 + pb::CodedOutputStream.ComputeSInt32Size(SubCategory);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(CategoryMessage other) {
      if (other == null) {
        return;
      }
      // Each field is copied only when the source value is non-zero, so a source cannot reset a
      // field back to zero.
      if (other.Category != 0) {
        Category = other.Category;
      }
      if (other.SubCategory != 0) {
        SubCategory = other.SubCategory;
      }
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of the message, processing tags in whatever order
      // they arrive.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // ReadSInt32 undoes the ZigZag mapping, so a wire value of 199 reads back as -100.
            Category = input.ReadSInt32();
            break;
          }
          case 16: {
            SubCategory = input.ReadSInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
