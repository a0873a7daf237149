/*
 * Holds one snapshot of printer status and converts it to and from the Protocol Buffers binary
 * format. The snapshot has a state number, the last printed slice, lists of model and support
 * containers, an optional waste container and a list of cartridges. Writing goes from WriteTo to
 * InternalWriteTo, and CalculateSize must follow that same path byte for byte. Reading goes from
 * Parser or MergeFrom(CodedInputStream) to InternalMergeFrom, which dispatches on each wire tag.
 * Zero scalars and a null waste container count as unset: they are not written, sized or hashed,
 * and they never overwrite anything on merge. Tags the parser does not recognise are kept in
 * _unknownFields and written back out.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace QuavaVio {

  /// <summary>
  ///PrinterCurrentStatusMessage
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class PrinterCurrentStatusMessage : pb::IMessage<PrinterCurrentStatusMessage>, pb::IBufferMessage /* @@protoc_insertion_point(class_annotations:QuavaVio.PrinterCurrentStatusMessage) */ {
    /// <summary>
    /// Shared static parser whose factory creates an empty message for each parse, which the merge
    /// path then fills.
    /// </summary>
    private static readonly pb::MessageParser<PrinterCurrentStatusMessage> _parser = new pb::MessageParser<PrinterCurrentStatusMessage>(() => new PrinterCurrentStatusMessage());
    /// <summary>
    /// Stays null until the parser meets a tag it does not handle; after that it holds those raw
    /// fields so that they are re-emitted on write and take part in Equals and GetHashCode.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<PrinterCurrentStatusMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Picks this message's entry, index 11, from the file-level descriptor list.
      // ResponseCodeMessage reads index 9 and StudioErrorMessage reads index 10, so each message
      // type has its own slot.
      get { return global::QuavaVio.QuavaVioMessagesReflection.Descriptor.MessageTypes[11]; }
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
    public PrinterCurrentStatusMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PrinterCurrentStatusMessage(PrinterCurrentStatusMessage other) : this() {
      printerState_ = other.printerState_;
      lastPrintedSlice_ = other.lastPrintedSlice_;
      // The lists and the waste container are cloned rather than shared, so adding to or removing
      // from the copy's lists leaves the original's lists unchanged.
      modelContainers_ = other.modelContainers_.Clone();
      supportContainers_ = other.supportContainers_.Clone();
      wasteContainer_ = other.wasteContainer_ != null ? other.wasteContainer_.Clone() : null;
      cartridges_ = other.cartridges_.Clone();
      // Unknown fields are cloned as well, so the copy serializes to the same bytes as the
      // original.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PrinterCurrentStatusMessage Clone() {
      return new PrinterCurrentStatusMessage(this);
    }

    /// <summary>Field number for the "printerState" field.</summary>
    public const int PrinterStateFieldNumber = 1;
    /// <summary>
    /// Sent as field 1 under tag 8 (1 &lt;&lt; 3, wire type 0 for varint). Zero is the default and
    /// is never written.
    /// </summary>
    private uint printerState_;
    /// <summary>
    ///Printer current state
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint PrinterState {
      get { return printerState_; }
      set {
        printerState_ = value;
      }
    }

    /// <summary>Field number for the "lastPrintedSlice" field.</summary>
    public const int LastPrintedSliceFieldNumber = 2;
    /// <summary>
    /// Field 2 under tag 16 = 2 &lt;&lt; 3 | 0 (varint). As with PrinterState, zero means unset.
    /// </summary>
    private uint lastPrintedSlice_;
    /// <summary>
    ///Last printed slice
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint LastPrintedSlice {
      get { return lastPrintedSlice_; }
      set {
        lastPrintedSlice_ = value;
      }
    }

    /// <summary>Field number for the "modelContainers" field.</summary>
    public const int ModelContainersFieldNumber = 3;
    /// <summary>
    /// Tag 26 = 3 * 8 + 2: field 3 with wire type 2 (length-delimited). Each list element becomes
    /// its own tag-plus-length record.
    /// </summary>
    private static readonly pb::FieldCodec<global::QuavaVio.TContainerInfo> _repeated_modelContainers_codec
        = pb::FieldCodec.ForMessage(26, global::QuavaVio.TContainerInfo.Parser);
    private readonly pbc::RepeatedField<global::QuavaVio.TContainerInfo> modelContainers_ = new pbc::RepeatedField<global::QuavaVio.TContainerInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuavaVio.TContainerInfo> ModelContainers {
      get { return modelContainers_; }
    }

    /// <summary>Field number for the "supportContainers" field.</summary>
    public const int SupportContainersFieldNumber = 4;
    /// <summary>
    /// Tag 34 = 4 * 8 + 2. The layout is the same as for model containers, but under field 4.
    /// </summary>
    private static readonly pb::FieldCodec<global::QuavaVio.TContainerInfo> _repeated_supportContainers_codec
        = pb::FieldCodec.ForMessage(34, global::QuavaVio.TContainerInfo.Parser);
    private readonly pbc::RepeatedField<global::QuavaVio.TContainerInfo> supportContainers_ = new pbc::RepeatedField<global::QuavaVio.TContainerInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuavaVio.TContainerInfo> SupportContainers {
      get { return supportContainers_; }
    }

    /// <summary>Field number for the "wasteContainer" field.</summary>
    public const int WasteContainerFieldNumber = 5;
    /// <summary>
    /// A single optional sub-message, field 5 under tag 42 = 5 * 8 + 2. Null means absent, and only
    /// a non-null value is written, sized or hashed.
    /// </summary>
    private global::QuavaVio.TContainerInfo wasteContainer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::QuavaVio.TContainerInfo WasteContainer {
      get { return wasteContainer_; }
      set {
        wasteContainer_ = value;
      }
    }

    /// <summary>Field number for the "cartridges" field.</summary>
    public const int CartridgesFieldNumber = 6;
    /// <summary>
    /// Tag 50 = 6 * 8 + 2, for field 6.
    /// </summary>
    private static readonly pb::FieldCodec<global::QuavaVio.TCartridgeInfo> _repeated_cartridges_codec
        = pb::FieldCodec.ForMessage(50, global::QuavaVio.TCartridgeInfo.Parser);
    private readonly pbc::RepeatedField<global::QuavaVio.TCartridgeInfo> cartridges_ = new pbc::RepeatedField<global::QuavaVio.TCartridgeInfo>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<global::QuavaVio.TCartridgeInfo> Cartridges {
      get { return cartridges_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      return Equals(other as PrinterCurrentStatusMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(PrinterCurrentStatusMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PrinterState != other.PrinterState) return false;
      if (LastPrintedSlice != other.LastPrintedSlice) return false;
      // RepeatedField equality compares elements one by one in order, so the same containers
      // listed in a different order make the two messages unequal.
      if(!modelContainers_.Equals(other.modelContainers_)) return false;
      if(!supportContainers_.Equals(other.supportContainers_)) return false;
      // object.Equals treats two null waste containers as equal and a null against a non-null as
      // unequal. Only when both are set does it call the sub-message's Equals.
      if (!object.Equals(WasteContainer, other.WasteContainer)) return false;
      if(!cartridges_.Equals(other.cartridges_)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Zero scalars and a null waste container add nothing to the hash, so two messages that
      // Equals reports as equal get the same hash.
      if (PrinterState != 0) hash ^= PrinterState.GetHashCode();
      if (LastPrintedSlice != 0) hash ^= LastPrintedSlice.GetHashCode();
      hash ^= modelContainers_.GetHashCode();
      hash ^= supportContainers_.GetHashCode();
      if (wasteContainer_ != null) hash ^= WasteContainer.GetHashCode();
      hash ^= cartridges_.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Goes through the buffer-based writer, which ends in InternalWriteTo below.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order and zero scalars are left out. For example,
      // PrinterState 3 with LastPrintedSlice 0 produces only the bytes 8, 3 for these two fields.
      if (PrinterState != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(PrinterState);
      }
      if (LastPrintedSlice != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(LastPrintedSlice);
      }
      // Each list writes one tagged record per element through its codec. An empty list writes
      // nothing.
      modelContainers_.WriteTo(ref output, _repeated_modelContainers_codec);
      supportContainers_.WriteTo(ref output, _repeated_supportContainers_codec);
      if (wasteContainer_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(WasteContainer);
      }
      cartridges_.WriteTo(ref output, _repeated_cartridges_codec);
      // Unknown fields captured during parsing are appended last, so they survive a
      // read-then-write round trip.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (PrinterState != 0) {
        // Adds one byte for the tag, since 8 fits in a single varint byte, plus the value's varint
        // length. For example, PrinterState 300 needs 2 value bytes, 3 bytes in all. The total is
        // what length-prefixes this message when it is nested, so every branch here must match
        // InternalWriteTo.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PrinterState);
      }
      if (LastPrintedSlice != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LastPrintedSlice);
      }
      // Each list's size covers its tag, length prefix and body for every element, and is 0 when
      // the list is empty.
      size += modelContainers_.CalculateSize(_repeated_modelContainers_codec);
      size += supportContainers_.CalculateSize(_repeated_supportContainers_codec);
      if (wasteContainer_ != null) {
        // The 1 is for tag 42. ComputeMessageSize adds the sub-message's own size plus its length
        // prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WasteContainer);
      }
      size += cartridges_.CalculateSize(_repeated_cartridges_codec);
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(PrinterCurrentStatusMessage other) {
      if (other == null) {
        return;
      }
      // Only nonzero values overwrite, so a merge can never reset PrinterState or LastPrintedSlice
      // back to zero.
      if (other.PrinterState != 0) {
        PrinterState = other.PrinterState;
      }
      if (other.LastPrintedSlice != 0) {
        LastPrintedSlice = other.LastPrintedSlice;
      }
      // Lists are appended to, not replaced. Merging a message holding 2 model containers into one
      // holding 3 leaves 5.
      modelContainers_.Add(other.modelContainers_);
      supportContainers_.Add(other.supportContainers_);
      // A waste container already present is merged field by field rather than replaced. A missing
      // one is first created empty so there is something to merge into.
      if (other.wasteContainer_ != null) {
        if (wasteContainer_ == null) {
          WasteContainer = new global::QuavaVio.TContainerInfo();
        }
        WasteContainer.MergeFrom(other.WasteContainer);
      }
      cartridges_.Add(other.cartridges_);
      // Unknown fields from both messages are combined rather than one set replacing the other.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Each tag encodes the field
      // number and wire type together, so a known field arriving with an unexpected wire type
      // falls through to default.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Unmatched tags are kept rather than dropped, so they can be written back out later.
          default:
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            PrinterState = input.ReadUInt32();
            break;
          }
          case 16: {
            LastPrintedSlice = input.ReadUInt32();
            break;
          }
          case 26: {
            // Every occurrence of tag 26 appends to the list. Repeated tags accumulate and never
            // replace earlier elements.
            modelContainers_.AddEntriesFrom(ref input, _repeated_modelContainers_codec);
            break;
          }
          case 34: {
            supportContainers_.AddEntriesFrom(ref input, _repeated_supportContainers_codec);
            break;
          }
          case 42: {
            // If tag 42 appears more than once, later occurrences merge into the same instance
            // instead of replacing it.
            if (wasteContainer_ == null) {
              WasteContainer = new global::QuavaVio.TContainerInfo();
            }
            input.ReadMessage(WasteContainer);
            break;
          }
          case 50: {
            cartridges_.AddEntriesFrom(ref input, _repeated_cartridges_codec);
            break;
          }
        }
      }
    }

    #region Nested types
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static partial class Types {
      /// <summary>
      /// Unknown has the value 0, the same as the default a zero state value carries.
      /// </summary>
      public enum PrinterState {
        [pbr::OriginalName("Unknown")] Unknown = 0,
        [pbr::OriginalName("Idle")] Idle = 1,
        [pbr::OriginalName("Ready")] Ready = 2,
        [pbr::OriginalName("Printing")] Printing = 3,
        [pbr::OriginalName("Cancelling")] Cancelling = 4,
        [pbr::OriginalName("Error")] Error = 5,
        [pbr::OriginalName("Fatal")] Fatal = 6,
      }

    }
    #endregion

  }

  #endregion Designer generated code
}
