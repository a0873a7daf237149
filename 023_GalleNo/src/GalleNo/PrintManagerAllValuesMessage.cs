/*
 * Holds two protobuf message types, PrintManagerAllValuesMessage and StateMachineAllValuesMessage,
 * which carry print-manager and state-machine values through Google.Protobuf's binary format.
 * Bytes come in through each type's static Parser, which makes an empty instance and fills it
 * through MergeFrom(CodedInputStream), ReadRawMessage and InternalMergeFrom. Output goes through
 * WriteTo, WriteRawMessage and InternalWriteTo, and CalculateSize must count the same bytes that
 * InternalWriteTo writes. Clone, Equals, GetHashCode and MergeFrom all go through the same fields,
 * and each also covers the unknown-field set. Each type gets its schema from
 * GrpcMessagesReflection.Descriptor by a fixed position in its message list.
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
  /// PrintManager
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class PrintManagerAllValuesMessage : pb::IMessage<PrintManagerAllValuesMessage>, pb::IBufferMessage {
    /// <summary>
    /// The shared parser's factory builds a fresh empty instance for each parse, so parsed data
    /// never lands in an instance that is already in use.
    /// </summary>
    private static readonly pb::MessageParser<PrintManagerAllValuesMessage> _parser = new pb::MessageParser<PrintManagerAllValuesMessage>(() => new PrintManagerAllValuesMessage());
    /// <summary>
    /// Keeps tagged fields that InternalMergeFrom does not recognise, so InternalWriteTo can write
    /// them back out unchanged. It stays null until the first such field is read or merged in.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Static entry point for decoding, for example
    /// PrintManagerAllValuesMessage.Parser.ParseFrom(bytes), which returns a new instance filled
    /// from the bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<PrintManagerAllValuesMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Relies on this message being entry 8 in the reflection descriptor's message list; the
      // entry at that position supplies the field metadata used by JSON formatting and reflection.
      get { return GrpcMessagesReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // Explicit interface member that returns the static descriptor, so code holding only an
      // IMessage can still reach the schema.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PrintManagerAllValuesMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PrintManagerAllValuesMessage(PrintManagerAllValuesMessage other) : this() {
      // Clones each non-null submessage so the copy shares no mutable sub-objects with the source.
      // A null stays null, so a field that is absent in the source is also absent in the copy.
      printManagerStatusMessage_ = other.printManagerStatusMessage_ != null ? other.printManagerStatusMessage_.Clone() : null;
      jobInProgress_ = other.jobInProgress_ != null ? other.jobInProgress_.Clone() : null;
      lastPrintedTravelId_ = other.lastPrintedTravelId_ != null ? other.lastPrintedTravelId_.Clone() : null;
      platterPositionMicrons_ = other.platterPositionMicrons_ != null ? other.platterPositionMicrons_.Clone() : null;
      printFileError_ = other.printFileError_ != null ? other.printFileError_.Clone() : null;
      percentComplete_ = other.percentComplete_ != null ? other.percentComplete_.Clone() : null;
      timeRemaining_ = other.timeRemaining_ != null ? other.timeRemaining_.Clone() : null;
      isPaused_ = other.isPaused_ != null ? other.isPaused_.Clone() : null;
      errorPending_ = other.errorPending_ != null ? other.errorPending_.Clone() : null;
      // The int32 fields are value types, so plain assignment copies them; only the message-typed
      // fields need Clone.
      areHeatersReady_ = other.areHeatersReady_;
      wetWasteInfo_ = other.wetWasteInfo_ != null ? other.wetWasteInfo_.Clone() : null;
      timeoutErrorCount_ = other.timeoutErrorCount_;
      // Copies the unknown fields too, so a clone writes the same bytes as its source, including
      // fields it does not recognise.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public PrintManagerAllValuesMessage Clone() {
      // Returns a deep copy built by the copy constructor. Changing a submessage of the clone, for
      // example JobInProgress, leaves the original untouched.
      return new PrintManagerAllValuesMessage(this);
    }

    /// <summary>Field number for the "PrintManagerStatusMessage" field.</summary>
    public const int PrintManagerStatusMessageFieldNumber = 1;
    /// <summary>
    /// A message-typed field: null means absent. Its setter stores whatever it is given, so setting
    /// null removes the field from Equals, GetHashCode, CalculateSize and the written output.
    /// </summary>
    private global::GalleNo.PrintManagerStatusMessage printManagerStatusMessage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.PrintManagerStatusMessage PrintManagerStatusMessage {
      get { return printManagerStatusMessage_; }
      set {
        printManagerStatusMessage_ = value;
      }
    }

    /// <summary>Field number for the "JobInProgress" field.</summary>
    public const int JobInProgressFieldNumber = 2;
    private global::GalleNo.BoolMessage jobInProgress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.BoolMessage JobInProgress {
      get { return jobInProgress_; }
      set {
        jobInProgress_ = value;
      }
    }

    /// <summary>Field number for the "LastPrintedTravelId" field.</summary>
    public const int LastPrintedTravelIdFieldNumber = 3;
    private global::GalleNo.IntMessage lastPrintedTravelId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.IntMessage LastPrintedTravelId {
      get { return lastPrintedTravelId_; }
      set {
        lastPrintedTravelId_ = value;
      }
    }

    /// <summary>Field number for the "PlatterPositionMicrons" field.</summary>
    public const int PlatterPositionMicronsFieldNumber = 4;
    private global::GalleNo.FloatMessage platterPositionMicrons_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.FloatMessage PlatterPositionMicrons {
      get { return platterPositionMicrons_; }
      set {
        platterPositionMicrons_ = value;
      }
    }

    /// <summary>Field number for the "PrintFileError" field.</summary>
    public const int PrintFileErrorFieldNumber = 5;
    private global::GalleNo.StringMessage printFileError_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.StringMessage PrintFileError {
      get { return printFileError_; }
      set {
        printFileError_ = value;
      }
    }

    /// <summary>Field number for the "PercentComplete" field.</summary>
    public const int PercentCompleteFieldNumber = 6;
    private global::GalleNo.IntMessage percentComplete_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.IntMessage PercentComplete {
      get { return percentComplete_; }
      set {
        percentComplete_ = value;
      }
    }

    /// <summary>Field number for the "TimeRemaining" field.</summary>
    public const int TimeRemainingFieldNumber = 7;
    private global::GalleNo.TimeSpanMessage timeRemaining_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.TimeSpanMessage TimeRemaining {
      get { return timeRemaining_; }
      set {
        timeRemaining_ = value;
      }
    }

    /// <summary>Field number for the "IsPaused" field.</summary>
    public const int IsPausedFieldNumber = 8;
    private global::GalleNo.BoolMessage isPaused_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.BoolMessage IsPaused {
      get { return isPaused_; }
      set {
        isPaused_ = value;
      }
    }

    /// <summary>Field number for the "ErrorPending" field.</summary>
    public const int ErrorPendingFieldNumber = 9;
    private global::GalleNo.BoolMessage errorPending_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.BoolMessage ErrorPending {
      get { return errorPending_; }
      set {
        errorPending_ = value;
      }
    }

    /// <summary>Field number for the "AreHeatersReady" field.</summary>
    public const int AreHeatersReadyFieldNumber = 10;
    /// <summary>
    /// Stored as a plain int32 with no presence tracking, so a value of 0 cannot be told apart from
    /// an absent field. A 0 is neither written nor hashed, and merging a 0 leaves the existing
    /// value in place.
    /// </summary>
    private int areHeatersReady_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int AreHeatersReady {
      get { return areHeatersReady_; }
      set {
        areHeatersReady_ = value;
      }
    }

    /// <summary>Field number for the "WetWasteInfo" field.</summary>
    public const int WetWasteInfoFieldNumber = 11;
    private global::GalleNo.WasteInfo wetWasteInfo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.WasteInfo WetWasteInfo {
      get { return wetWasteInfo_; }
      set {
        wetWasteInfo_ = value;
      }
    }

    /// <summary>Field number for the "TimeoutErrorCount" field.</summary>
    public const int TimeoutErrorCountFieldNumber = 12;
    /// <summary>
    /// Plain int32 like AreHeatersReady: 0 is the default and is skipped on write, hash and merge.
    /// </summary>
    private int timeoutErrorCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int TimeoutErrorCount {
      get { return timeoutErrorCount_; }
      set {
        timeoutErrorCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The `as` cast turns an object of any other type into null, and the typed overload returns
      // false for null.
      return Equals(other as PrintManagerAllValuesMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(PrintManagerAllValuesMessage other) {
      // A null argument is unequal; the same reference is equal without comparing any fields.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals counts two nulls as equal and one null as unequal; only when both sides are
      // set does it call the submessage's own Equals, which compares field by field.
      if (!object.Equals(PrintManagerStatusMessage, other.PrintManagerStatusMessage)) return false;
      if (!object.Equals(JobInProgress, other.JobInProgress)) return false;
      if (!object.Equals(LastPrintedTravelId, other.LastPrintedTravelId)) return false;
      if (!object.Equals(PlatterPositionMicrons, other.PlatterPositionMicrons)) return false;
      if (!object.Equals(PrintFileError, other.PrintFileError)) return false;
      if (!object.Equals(PercentComplete, other.PercentComplete)) return false;
      if (!object.Equals(TimeRemaining, other.TimeRemaining)) return false;
      if (!object.Equals(IsPaused, other.IsPaused)) return false;
      if (!object.Equals(ErrorPending, other.ErrorPending)) return false;
      // The int fields are compared by value, so 0 on one side and an absent field on the other
      // are equal, as they are on the wire.
      if (AreHeatersReady != other.AreHeatersReady) return false;
      if (!object.Equals(WetWasteInfo, other.WetWasteInfo)) return false;
      if (TimeoutErrorCount != other.TimeoutErrorCount) return false;
      // Unknown fields count as well: two messages with equal known fields but different
      // unrecognised data are not equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts at 1 and XORs in the hash of each present field, skipping null submessages and zero
      // ints in the same way Equals treats them. Messages that compare equal therefore get equal
      // hashes.
      int hash = 1;
      if (printManagerStatusMessage_ != null) hash ^= PrintManagerStatusMessage.GetHashCode();
      if (jobInProgress_ != null) hash ^= JobInProgress.GetHashCode();
      if (lastPrintedTravelId_ != null) hash ^= LastPrintedTravelId.GetHashCode();
      if (platterPositionMicrons_ != null) hash ^= PlatterPositionMicrons.GetHashCode();
      if (printFileError_ != null) hash ^= PrintFileError.GetHashCode();
      if (percentComplete_ != null) hash ^= PercentComplete.GetHashCode();
      if (timeRemaining_ != null) hash ^= TimeRemaining.GetHashCode();
      if (isPaused_ != null) hash ^= IsPaused.GetHashCode();
      if (errorPending_ != null) hash ^= ErrorPending.GetHashCode();
      // Skipping 0 keeps the hash the same whether the field was never set or set to 0, which
      // Equals also treats as the same.
      if (AreHeatersReady != 0) hash ^= AreHeatersReady.GetHashCode();
      if (wetWasteInfo_ != null) hash ^= WetWasteInfo.GetHashCode();
      if (TimeoutErrorCount != 0) hash ^= TimeoutErrorCount.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Returns the message as diagnostic JSON text, using field names from the descriptor.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands this message to the stream's WriteRawMessage, which reaches InternalWriteTo below
      // through IBufferMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order and only when present: non-null for submessages,
      // non-zero for ints.
      if (printManagerStatusMessage_ != null) {
        // A protobuf tag is (field number << 3) | wire type. Field 1 with wire type 2
        // (length-delimited) gives 1 << 3 | 2 = 10. WriteMessage then writes the submessage's
        // length followed by its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(PrintManagerStatusMessage);
      }
      if (jobInProgress_ != null) {
        // Field 2, length-delimited: 2 << 3 | 2 = 18. The tags for fields 3 to 9 go up in steps of
        // 8 (26, 34 and so on up to 74).
        output.WriteRawTag(18);
        output.WriteMessage(JobInProgress);
      }
      if (lastPrintedTravelId_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(LastPrintedTravelId);
      }
      if (platterPositionMicrons_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(PlatterPositionMicrons);
      }
      if (printFileError_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(PrintFileError);
      }
      if (percentComplete_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(PercentComplete);
      }
      if (timeRemaining_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(TimeRemaining);
      }
      if (isPaused_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(IsPaused);
      }
      if (errorPending_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(ErrorPending);
      }
      if (AreHeatersReady != 0) {
        // Field 10 is an int32, so it uses wire type 0 (varint): 10 << 3 | 0 = 80.
        output.WriteRawTag(80);
        output.WriteInt32(AreHeatersReady);
      }
      if (wetWasteInfo_ != null) {
        // Field 11 is a submessage again: 11 << 3 | 2 = 90.
        output.WriteRawTag(90);
        output.WriteMessage(WetWasteInfo);
      }
      if (TimeoutErrorCount != 0) {
        // Field 12 is a varint: 12 << 3 | 0 = 96.
        output.WriteRawTag(96);
        output.WriteInt32(TimeoutErrorCount);
      }
      if (_unknownFields != null) {
        // Unknown fields go last, after every known field, keeping their own tags and order.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must match InternalWriteTo byte for byte, because the size goes into the length prefix
      // when this message is nested in another. Each present field costs one tag byte, since every
      // tag here is below 128 and fits in one varint byte, plus its encoded value.
      int size = 0;
      if (printManagerStatusMessage_ != null) {
        // ComputeMessageSize counts the length prefix as well as the body. A submessage whose body
        // is 3 bytes adds 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrintManagerStatusMessage);
      }
      if (jobInProgress_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(JobInProgress);
      }
      if (lastPrintedTravelId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LastPrintedTravelId);
      }
      if (platterPositionMicrons_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PlatterPositionMicrons);
      }
      if (printFileError_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PrintFileError);
      }
      if (percentComplete_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PercentComplete);
      }
      if (timeRemaining_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TimeRemaining);
      }
      if (isPaused_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(IsPaused);
      }
      if (errorPending_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ErrorPending);
      }
      if (AreHeatersReady != 0) {
        // Int32 values are varints: AreHeatersReady = 1 adds 1 + 1 = 2 bytes. A negative value is
        // sign-extended to 64 bits and takes 10 bytes, so -1 adds 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AreHeatersReady);
      }
      if (wetWasteInfo_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WetWasteInfo);
      }
      if (TimeoutErrorCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TimeoutErrorCount);
      }
      if (_unknownFields != null) {
        // Unknown fields bring their own tags and lengths, so their size is added without any
        // extra tag byte.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(PrintManagerAllValuesMessage other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // Only fields present in other are touched, so fields absent from other keep their current
      // values.
      if (other.printManagerStatusMessage_ != null) {
        // When this side lacks the submessage, a new empty one is created and other's values are
        // merged into it. This keeps the two messages from sharing a submessage instance.
        if (printManagerStatusMessage_ == null) {
          PrintManagerStatusMessage = new global::GalleNo.PrintManagerStatusMessage();
        }
        // Merging into an existing submessage overlays it field by field rather than replacing it.
        // Fields set only on this side's submessage survive.
        PrintManagerStatusMessage.MergeFrom(other.PrintManagerStatusMessage);
      }
      if (other.jobInProgress_ != null) {
        if (jobInProgress_ == null) {
          JobInProgress = new global::GalleNo.BoolMessage();
        }
        JobInProgress.MergeFrom(other.JobInProgress);
      }
      if (other.lastPrintedTravelId_ != null) {
        if (lastPrintedTravelId_ == null) {
          LastPrintedTravelId = new global::GalleNo.IntMessage();
        }
        LastPrintedTravelId.MergeFrom(other.LastPrintedTravelId);
      }
      if (other.platterPositionMicrons_ != null) {
        if (platterPositionMicrons_ == null) {
          PlatterPositionMicrons = new global::GalleNo.FloatMessage();
        }
        PlatterPositionMicrons.MergeFrom(other.PlatterPositionMicrons);
      }
      if (other.printFileError_ != null) {
        if (printFileError_ == null) {
          PrintFileError = new global::GalleNo.StringMessage();
        }
        PrintFileError.MergeFrom(other.PrintFileError);
      }
      if (other.percentComplete_ != null) {
        if (percentComplete_ == null) {
          PercentComplete = new global::GalleNo.IntMessage();
        }
        PercentComplete.MergeFrom(other.PercentComplete);
      }
      if (other.timeRemaining_ != null) {
        if (timeRemaining_ == null) {
          TimeRemaining = new global::GalleNo.TimeSpanMessage();
        }
        TimeRemaining.MergeFrom(other.TimeRemaining);
      }
      if (other.isPaused_ != null) {
        if (isPaused_ == null) {
          IsPaused = new global::GalleNo.BoolMessage();
        }
        IsPaused.MergeFrom(other.IsPaused);
      }
      if (other.errorPending_ != null) {
        if (errorPending_ == null) {
          ErrorPending = new global::GalleNo.BoolMessage();
        }
        ErrorPending.MergeFrom(other.ErrorPending);
      }
      // A zero in other counts as absent, so a merge can overwrite a non-zero value but cannot
      // reset it to 0.
      if (other.AreHeatersReady != 0) {
        AreHeatersReady = other.AreHeatersReady;
      }
      if (other.wetWasteInfo_ != null) {
        if (wetWasteInfo_ == null) {
          WetWasteInfo = new global::GalleNo.WasteInfo();
        }
        WetWasteInfo.MergeFrom(other.WetWasteInfo);
      }
      if (other.TimeoutErrorCount != 0) {
        TimeoutErrorCount = other.TimeoutErrorCount;
      }
      // Combines both unknown-field sets and stores the result, which may be a new set when this
      // side had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Reads from the stream through ReadRawMessage, which reaches InternalMergeFrom below.
      // Fields already set are merged into rather than cleared.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the current length-limited
      // submessage, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below goes to the unknown-field set. This includes a known field
            // number with a different wire type: field 10 sent as length-delimited arrives as tag
            // 10 << 3 | 2 = 82, not 80, and is kept as unknown.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // If the same field appears twice in the input, the second occurrence is merged into
            // the instance made by the first rather than replacing it, matching the merge rule for
            // embedded messages.
            if (printManagerStatusMessage_ == null) {
              PrintManagerStatusMessage = new global::GalleNo.PrintManagerStatusMessage();
            }
            input.ReadMessage(PrintManagerStatusMessage);
            break;
          }
          case 18: {
            if (jobInProgress_ == null) {
              JobInProgress = new global::GalleNo.BoolMessage();
            }
            input.ReadMessage(JobInProgress);
            break;
          }
          case 26: {
            if (lastPrintedTravelId_ == null) {
              LastPrintedTravelId = new global::GalleNo.IntMessage();
            }
            input.ReadMessage(LastPrintedTravelId);
            break;
          }
          case 34: {
            if (platterPositionMicrons_ == null) {
              PlatterPositionMicrons = new global::GalleNo.FloatMessage();
            }
            input.ReadMessage(PlatterPositionMicrons);
            break;
          }
          case 42: {
            if (printFileError_ == null) {
              PrintFileError = new global::GalleNo.StringMessage();
            }
            input.ReadMessage(PrintFileError);
            break;
          }
          case 50: {
            if (percentComplete_ == null) {
              PercentComplete = new global::GalleNo.IntMessage();
            }
            input.ReadMessage(PercentComplete);
            break;
          }
          case 58: {
            if (timeRemaining_ == null) {
              TimeRemaining = new global::GalleNo.TimeSpanMessage();
            }
            input.ReadMessage(TimeRemaining);
            break;
          }
          case 66: {
            if (isPaused_ == null) {
              IsPaused = new global::GalleNo.BoolMessage();
            }
            input.ReadMessage(IsPaused);
            break;
          }
          case 74: {
            if (errorPending_ == null) {
              ErrorPending = new global::GalleNo.BoolMessage();
            }
            input.ReadMessage(ErrorPending);
            break;
          }
          case 80: {
            // A repeated occurrence of a scalar field simply overwrites the value: the last one
            // read wins.
            AreHeatersReady = input.ReadInt32();
            break;
          }
          case 90: {
            if (wetWasteInfo_ == null) {
              WetWasteInfo = new global::GalleNo.WasteInfo();
            }
            input.ReadMessage(WetWasteInfo);
            break;
          }
          case 96: {
            // Same last-one-wins rule as for AreHeatersReady; a negative count arrives as a
            // 10-byte varint and still reads back as the same int32.
            TimeoutErrorCount = input.ReadInt32();
            break;
          }
        }
      }
    }

    }

  /// <summary>
  /// StateMachine
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class StateMachineAllValuesMessage : pb::IMessage<StateMachineAllValuesMessage>, pb::IBufferMessage {
    /// <summary>
    /// Parser for the state-machine message; like the one above, it starts every parse from a new
    /// empty instance.
    /// </summary>
    private static readonly pb::MessageParser<StateMachineAllValuesMessage> _parser = new pb::MessageParser<StateMachineAllValuesMessage>(() => new StateMachineAllValuesMessage());
    /// <summary>
    /// Unrecognised fields are kept here and written back out, as in the print-manager message.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<StateMachineAllValuesMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Relies on this message being entry 9 in the same descriptor list, right after the
      // print-manager message at 8.
      get { return GrpcMessagesReflection.Descriptor.MessageTypes[9]; }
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
    public StateMachineAllValuesMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StateMachineAllValuesMessage(StateMachineAllValuesMessage other) : this() {
      // Both fields are submessages, so each is cloned when present and left null when absent.
      // Unknown fields are copied on the next line.
      applicationStateMessage_ = other.applicationStateMessage_ != null ? other.applicationStateMessage_.Clone() : null;
      currentError_ = other.currentError_ != null ? other.currentError_.Clone() : null;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public StateMachineAllValuesMessage Clone() {
      // Deep copy through the copy constructor, so the two instances can be changed independently.
      return new StateMachineAllValuesMessage(this);
    }

    /// <summary>Field number for the "ApplicationStateMessage" field.</summary>
    public const int ApplicationStateMessageFieldNumber = 1;
    /// <summary>
    /// Null means absent; the setter stores null without complaint, and the field then drops out of
    /// equality, size and output.
    /// </summary>
    private global::GalleNo.ApplicationStateMessage applicationStateMessage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.ApplicationStateMessage ApplicationStateMessage {
      get { return applicationStateMessage_; }
      set {
        applicationStateMessage_ = value;
      }
    }

    /// <summary>Field number for the "CurrentError" field.</summary>
    public const int CurrentErrorFieldNumber = 2;
    /// <summary>
    /// CurrentError is wrapped in a message rather than stored as a bare integer, so null (absent)
    /// can be told apart from a set value of zero.
    /// </summary>
    private global::GalleNo.UintMessage currentError_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::GalleNo.UintMessage CurrentError {
      get { return currentError_; }
      set {
        currentError_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // An object of any other type casts to null and so compares unequal.
      return Equals(other as StateMachineAllValuesMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(StateMachineAllValuesMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Null on both sides is equal; otherwise the submessages' own Equals decides. Unknown fields
      // take part in the comparison as well.
      if (!object.Equals(ApplicationStateMessage, other.ApplicationStateMessage)) return false;
      if (!object.Equals(CurrentError, other.CurrentError)) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // XORs the hashes of the present fields onto a starting value of 1, skipping absent ones as
      // Equals does, so equal messages hash alike.
      int hash = 1;
      if (applicationStateMessage_ != null) hash ^= ApplicationStateMessage.GetHashCode();
      if (currentError_ != null) hash ^= CurrentError.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Diagnostic JSON rendering built from the descriptor's field names.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Reaches InternalWriteTo through the stream's WriteRawMessage.
      output.WriteRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (applicationStateMessage_ != null) {
        // Field 1 length-delimited: 1 << 3 | 2 = 10, then the length-prefixed submessage.
        output.WriteRawTag(10);
        output.WriteMessage(ApplicationStateMessage);
      }
      if (currentError_ != null) {
        // Field 2 length-delimited: 2 << 3 | 2 = 18.
        output.WriteRawTag(18);
        output.WriteMessage(CurrentError);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after the known ones, unchanged.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // One tag byte per present field plus the length-prefixed submessage size. For example, a
      // CurrentError whose body is 2 bytes adds 1 + (1 + 2) = 4.
      int size = 0;
      if (applicationStateMessage_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ApplicationStateMessage);
      }
      if (currentError_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CurrentError);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(StateMachineAllValuesMessage other) {
      // A null source is ignored.
      if (other == null) {
        return;
      }
      // Present submessages are merged field by field into this side's instance, which is created
      // first if missing, so other's instances are never taken over.
      if (other.applicationStateMessage_ != null) {
        if (applicationStateMessage_ == null) {
          ApplicationStateMessage = new global::GalleNo.ApplicationStateMessage();
        }
        ApplicationStateMessage.MergeFrom(other.ApplicationStateMessage);
      }
      if (other.currentError_ != null) {
        if (currentError_ == null) {
          CurrentError = new global::GalleNo.UintMessage();
        }
        CurrentError.MergeFrom(other.CurrentError);
      }
      // Unknown fields from both sides are combined; the result may be a newly created set.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Merges the decoded bytes into the current contents instead of clearing them first.
      input.ReadRawMessage(this);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input or of the enclosing
      // submessage.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags other than 10 and 18, including fields 1 or 2 with an unexpected wire type, are
            // kept as unknown fields instead of being dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated field 1 in the input merges into the instance that already exists rather
            // than replacing it.
            if (applicationStateMessage_ == null) {
              ApplicationStateMessage = new global::GalleNo.ApplicationStateMessage();
            }
            input.ReadMessage(ApplicationStateMessage);
            break;
          }
          case 18: {
            if (currentError_ == null) {
              CurrentError = new global::GalleNo.UintMessage();
            }
            input.ReadMessage(CurrentError);
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
