/*
 * Holds one record of twenty-four protobuf fields, two 64-bit integers (Id and Code) and
 * twenty-two strings named after states such as idle, printing, paused and error, and converts it
 * to and from the protobuf binary wire format. Values come in through the property setters, the
 * copy constructor, MergeFrom with another instance, or parsing. In parsing, the static Parser
 * makes an empty instance and InternalMergeFrom fills it tag by tag. Values go out through
 * InternalWriteTo, whose byte count CalculateSize must predict exactly. Every path skips fields
 * that hold their default (0 or the empty string), so an unset field and one set to its default
 * look the same on the wire, in Equals and in GetHashCode. Tags the parser does not recognise are
 * kept in _unknownFields and written back out, so a parse followed by a write keeps them.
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
  /// Implementing IBufferMessage lets the protobuf library call InternalWriteTo and
  /// InternalMergeFrom directly with its ref-struct contexts, which the stream-based WriteTo and
  /// MergeFrom below hand off to.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class ErrorInStateRecoveryMessage : pb::IMessage<ErrorInStateRecoveryMessage>
      , pb::IBufferMessage
       {
    /// <summary>
    /// Each parse starts from a fresh instance built by this factory lambda, so parsed messages
    /// never share field state with one another.
    /// </summary>
    private static readonly pb::MessageParser<ErrorInStateRecoveryMessage> _parser = new pb::MessageParser<ErrorInStateRecoveryMessage>(() => new ErrorInStateRecoveryMessage());
    /// <summary>
    /// Stays null until a tag outside the parser's switch is read or merged in; every use below
    /// either checks for null or passes it to an UnknownFieldSet helper.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ErrorInStateRecoveryMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position 65 in the message list of GrpcMessagesReflection's
      // file descriptor, so that position must name this type or reflection-based code such as the
      // JSON text from ToString would describe the wrong message.
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[65]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The explicit interface member returns the same static descriptor, so code holding the
      // message as pb::IMessage sees the same metadata as code using the type directly.
      get { return Descriptor; }
    }


    /// <summary>
    /// Field number for the "id" field; id_ starts at 0, which is also the value treated as absent
    /// when writing, sizing, hashing and merging.
    /// </summary>
    public const int IdFieldNumber = 1;
    private long id_;

    /// <summary>Field number for the "prepareForReady" field.</summary>
    public const int PrepareForReadyFieldNumber = 2;
    /// <summary>
    /// Every string field starts as "" rather than null, and every string setter rejects null, so
    /// the .Length checks in the methods below never need a null test.
    /// </summary>
    private string prepareForReady_ = "";

    /// <summary>Field number for the "transitioning" field.</summary>
    public const int TransitioningFieldNumber = 3;
    private string transitioning_ = "";

    /// <summary>Field number for the "errorHandler" field.</summary>
    public const int ErrorHandlerFieldNumber = 4;
    private string errorHandler_ = "";

    /// <summary>Field number for the "error" field.</summary>
    public const int ErrorFieldNumber = 5;
    private string error_ = "";

    /// <summary>Field number for the "alert" field.</summary>
    public const int AlertFieldNumber = 6;
    private string alert_ = "";

    /// <summary>Field number for the "shutdown" field.</summary>
    public const int ShutdownFieldNumber = 7;
    private string shutdown_ = "";

    /// <summary>Field number for the "firmwareUpdate" field.</summary>
    public const int FirmwareUpdateFieldNumber = 8;
    private string firmwareUpdate_ = "";

    /// <summary>Field number for the "postPrint" field.</summary>
    public const int PostPrintFieldNumber = 9;
    private string postPrint_ = "";

    /// <summary>Field number for the "resuming" field.</summary>
    public const int ResumingFieldNumber = 10;
    private string resuming_ = "";

    /// <summary>Field number for the "paused" field.</summary>
    public const int PausedFieldNumber = 11;
    private string paused_ = "";

    /// <summary>Field number for the "pausing" field.</summary>
    public const int PausingFieldNumber = 12;
    private string pausing_ = "";

    /// <summary>Field number for the "inJobMaintenance" field.</summary>
    public const int InJobMaintenanceFieldNumber = 13;
    private string inJobMaintenance_ = "";

    /// <summary>Field number for the "printing" field.</summary>
    public const int PrintingFieldNumber = 14;
    private string printing_ = "";

    /// <summary>Field number for the "prePrint" field.</summary>
    public const int PrePrintFieldNumber = 15;
    private string prePrint_ = "";

    /// <summary>Field number for the "maintenance" field.</summary>
    public const int MaintenanceFieldNumber = 16;
    private string maintenance_ = "";

    /// <summary>Field number for the "idle" field.</summary>
    public const int IdleFieldNumber = 17;
    private string idle_ = "";

    /// <summary>Field number for the "powerUp" field.</summary>
    public const int PowerUpFieldNumber = 18;
    private string powerUp_ = "";

    /// <summary>Field number for the "source" field.</summary>
    public const int SourceFieldNumber = 19;
    private string source_ = "";

    /// <summary>Field number for the "priority" field.</summary>
    public const int PriorityFieldNumber = 20;
    private string priority_ = "";

    /// <summary>Field number for the "code" field.</summary>
    public const int CodeFieldNumber = 21;
    /// <summary>
    /// Second 64-bit integer field; its number is 16 or more, so its tag takes two bytes on the
    /// wire, unlike Id's one.
    /// </summary>
    private long code_;

    /// <summary>Field number for the "description" field.</summary>
    public const int DescriptionFieldNumber = 22;
    private string description_ = "";

    /// <summary>Field number for the "readyToPrint" field.</summary>
    public const int ReadyToPrintFieldNumber = 23;
    private string readyToPrint_ = "";

    /// <summary>Field number for the "service" field.</summary>
    public const int ServiceFieldNumber = 24;
    private string service_ = "";

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ErrorInStateRecoveryMessage() {
    }

    /// <summary>
    /// Strings are immutable, so sharing their references is enough for a full copy; the unknown
    /// field set is cloned so that later merges into the copy do not change the original's set.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ErrorInStateRecoveryMessage(ErrorInStateRecoveryMessage other) : this() {
      id_ = other.id_;
      prepareForReady_ = other.prepareForReady_;
      transitioning_ = other.transitioning_;
      errorHandler_ = other.errorHandler_;
      error_ = other.error_;
      alert_ = other.alert_;
      shutdown_ = other.shutdown_;
      firmwareUpdate_ = other.firmwareUpdate_;
      postPrint_ = other.postPrint_;
      resuming_ = other.resuming_;
      paused_ = other.paused_;
      pausing_ = other.pausing_;
      inJobMaintenance_ = other.inJobMaintenance_;
      printing_ = other.printing_;
      prePrint_ = other.prePrint_;
      maintenance_ = other.maintenance_;
      idle_ = other.idle_;
      powerUp_ = other.powerUp_;
      source_ = other.source_;
      priority_ = other.priority_;
      code_ = other.code_;
      description_ = other.description_;
      readyToPrint_ = other.readyToPrint_;
      service_ = other.service_;
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ErrorInStateRecoveryMessage Clone() {
      // Returns an independent copy through the copy constructor; changing the clone's properties
      // leaves this instance as it was.
      return new ErrorInStateRecoveryMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long Id {
      get { return id_; }
      set {
        // Any long is accepted, including negatives; a negative Id is encoded as a ten-byte varint
        // by WriteInt64, which CalculateSize accounts for.
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PrepareForReady {
      get { return prepareForReady_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null invariant
        // that Equals, GetHashCode, CalculateSize and InternalWriteTo rely on; the empty string is
        // allowed and means "not set".
        prepareForReady_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Transitioning {
      get { return transitioning_; }
      set {
        transitioning_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ErrorHandler {
      get { return errorHandler_; }
      set {
        errorHandler_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Error {
      get { return error_; }
      set {
        error_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Alert {
      get { return alert_; }
      set {
        alert_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Shutdown {
      get { return shutdown_; }
      set {
        shutdown_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string FirmwareUpdate {
      get { return firmwareUpdate_; }
      set {
        firmwareUpdate_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PostPrint {
      get { return postPrint_; }
      set {
        postPrint_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Resuming {
      get { return resuming_; }
      set {
        resuming_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Paused {
      get { return paused_; }
      set {
        paused_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Pausing {
      get { return pausing_; }
      set {
        pausing_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string InJobMaintenance {
      get { return inJobMaintenance_; }
      set {
        inJobMaintenance_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Printing {
      get { return printing_; }
      set {
        printing_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PrePrint {
      get { return prePrint_; }
      set {
        prePrint_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Maintenance {
      get { return maintenance_; }
      set {
        maintenance_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Idle {
      get { return idle_; }
      set {
        idle_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PowerUp {
      get { return powerUp_; }
      set {
        powerUp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Source {
      get { return source_; }
      set {
        source_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Priority {
      get { return priority_; }
      set {
        priority_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public long Code {
      get { return code_; }
      set {
        // Code is stored and compared like Id: zero is treated as absent on the wire and in
        // merges.
        code_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Description {
      get { return description_; }
      set {
        description_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string ReadyToPrint {
      get { return readyToPrint_; }
      set {
        readyToPrint_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string Service {
      get { return service_; }
      set {
        service_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // The `as` cast yields null for any object of another type, and the typed overload then
      // returns false.
      return Equals(other as ErrorInStateRecoveryMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(ErrorInStateRecoveryMessage other) {
      // A null argument is never equal, even though this instance may hold only default values.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // Same reference short-circuits the field-by-field comparison.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      // String inequality in C# is an ordinal, case-sensitive value comparison, so "Idle" and
      // "idle" make two messages unequal.
      if (PrepareForReady != other.PrepareForReady) return false;
      if (Transitioning != other.Transitioning) return false;
      if (ErrorHandler != other.ErrorHandler) return false;
      if (Error != other.Error) return false;
      if (Alert != other.Alert) return false;
      if (Shutdown != other.Shutdown) return false;
      if (FirmwareUpdate != other.FirmwareUpdate) return false;
      if (PostPrint != other.PostPrint) return false;
      if (Resuming != other.Resuming) return false;
      if (Paused != other.Paused) return false;
      if (Pausing != other.Pausing) return false;
      if (InJobMaintenance != other.InJobMaintenance) return false;
      if (Printing != other.Printing) return false;
      if (PrePrint != other.PrePrint) return false;
      if (Maintenance != other.Maintenance) return false;
      if (Idle != other.Idle) return false;
      if (PowerUp != other.PowerUp) return false;
      if (Source != other.Source) return false;
      if (Priority != other.Priority) return false;
      if (Code != other.Code) return false;
      if (Description != other.Description) return false;
      if (ReadyToPrint != other.ReadyToPrint) return false;
      if (Service != other.Service) return false;
      // Unrecognised data counts toward equality: two messages with the same known fields but
      // different unknown fields compare unequal; the static object.Equals also handles one or
      // both sets being null.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Starts from 1 and XORs in the hash of each non-default field, skipping defaults the same
      // way the wire format does, so two instances that Equals treats as equal give the same hash.
      int hash = 1;
      if (Id != 0L) hash ^= Id.GetHashCode();
      // On .NET Core string hash codes differ between process runs, so this value suits in-memory
      // dictionaries only and should not be stored.
      if (PrepareForReady.Length != 0) hash ^= PrepareForReady.GetHashCode();
      if (Transitioning.Length != 0) hash ^= Transitioning.GetHashCode();
      if (ErrorHandler.Length != 0) hash ^= ErrorHandler.GetHashCode();
      if (Error.Length != 0) hash ^= Error.GetHashCode();
      if (Alert.Length != 0) hash ^= Alert.GetHashCode();
      if (Shutdown.Length != 0) hash ^= Shutdown.GetHashCode();
      if (FirmwareUpdate.Length != 0) hash ^= FirmwareUpdate.GetHashCode();
      if (PostPrint.Length != 0) hash ^= PostPrint.GetHashCode();
      if (Resuming.Length != 0) hash ^= Resuming.GetHashCode();
      if (Paused.Length != 0) hash ^= Paused.GetHashCode();
      if (Pausing.Length != 0) hash ^= Pausing.GetHashCode();
      if (InJobMaintenance.Length != 0) hash ^= InJobMaintenance.GetHashCode();
      if (Printing.Length != 0) hash ^= Printing.GetHashCode();
      if (PrePrint.Length != 0) hash ^= PrePrint.GetHashCode();
      if (Maintenance.Length != 0) hash ^= Maintenance.GetHashCode();
      if (Idle.Length != 0) hash ^= Idle.GetHashCode();
      if (PowerUp.Length != 0) hash ^= PowerUp.GetHashCode();
      if (Source.Length != 0) hash ^= Source.GetHashCode();
      if (Priority.Length != 0) hash ^= Priority.GetHashCode();
      if (Code != 0L) hash ^= Code.GetHashCode();
      if (Description.Length != 0) hash ^= Description.GetHashCode();
      if (ReadyToPrint.Length != 0) hash ^= ReadyToPrint.GetHashCode();
      if (Service.Length != 0) hash ^= Service.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Gives a JSON rendering of the set fields through the library's diagnostic formatter, meant
      // for logs and debugging rather than as a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage calls back into InternalWriteTo through IBufferMessage; callers normally
      // size the buffer first with CalculateSize.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in ascending field-number order, each only when non-default; each tag
      // is (field number << 3) | wire type, so Id, field 1 with varint type 0, gives tag 8.
      if (Id != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(Id);
      }
      if (PrepareForReady.Length != 0) {
        // Field 2 with length-delimited type 2 gives (2 << 3) | 2 = 18; each later string field up
        // to 15 adds 8, ending at 122 for field 15.
        output.WriteRawTag(18);
        output.WriteString(PrepareForReady);
      }
      if (Transitioning.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Transitioning);
      }
      if (ErrorHandler.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(ErrorHandler);
      }
      if (Error.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(Error);
      }
      if (Alert.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Alert);
      }
      if (Shutdown.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(Shutdown);
      }
      if (FirmwareUpdate.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(FirmwareUpdate);
      }
      if (PostPrint.Length != 0) {
        output.WriteRawTag(74);
        output.WriteString(PostPrint);
      }
      if (Resuming.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(Resuming);
      }
      if (Paused.Length != 0) {
        output.WriteRawTag(90);
        output.WriteString(Paused);
      }
      if (Pausing.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(Pausing);
      }
      if (InJobMaintenance.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(InJobMaintenance);
      }
      if (Printing.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(Printing);
      }
      if (PrePrint.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(PrePrint);
      }
      if (Maintenance.Length != 0) {
        // Field 16 gives (16 << 3) | 2 = 130, which exceeds 127, so the tag is a two-byte varint:
        // low seven bits 2 with the continuation bit set make 130, then 1 (2 + 1 × 128 = 130).
        output.WriteRawTag(130, 1);
        output.WriteString(Maintenance);
      }
      if (Idle.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(Idle);
      }
      if (PowerUp.Length != 0) {
        output.WriteRawTag(146, 1);
        output.WriteString(PowerUp);
      }
      if (Source.Length != 0) {
        output.WriteRawTag(154, 1);
        output.WriteString(Source);
      }
      if (Priority.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(Priority);
      }
      if (Code != 0L) {
        // Code, field 21 with varint type 0, gives tag 168, encoded as 168 and 1 (low seven bits
        // 40 plus the continuation bit make 168; 40 + 1 × 128 = 168).
        output.WriteRawTag(168, 1);
        output.WriteInt64(Code);
      }
      if (Description.Length != 0) {
        output.WriteRawTag(178, 1);
        output.WriteString(Description);
      }
      if (ReadyToPrint.Length != 0) {
        output.WriteRawTag(186, 1);
        output.WriteString(ReadyToPrint);
      }
      if (Service.Length != 0) {
        // Field 24 gives (24 << 3) | 2 = 194, encoded as 194 then 1 (66 + 1 × 128 = 194).
        output.WriteRawTag(194, 1);
        output.WriteString(Service);
      }
      // Unknown fields go after all known ones, so a parse-and-write round trip may change field
      // order but not content.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must agree byte for byte with InternalWriteTo: a field added to one needs the same
      // condition and tag length in the other, or writes into a buffer sized here will overrun or
      // leave a gap.
      int size = 0;
      if (Id != 0L) {
        // One tag byte plus the varint length, e.g. Id = 300 needs nine bits, so two varint bytes,
        // giving 3; Id = -1 takes ten varint bytes, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Id);
      }
      if (PrepareForReady.Length != 0) {
        // ComputeStringSize counts the length-prefix varint plus the UTF-8 byte count, so "abc"
        // adds 1 + 1 + 3 = 5, while each non-ASCII character adds two or more bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PrepareForReady);
      }
      if (Transitioning.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Transitioning);
      }
      if (ErrorHandler.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ErrorHandler);
      }
      if (Error.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Error);
      }
      if (Alert.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Alert);
      }
      if (Shutdown.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Shutdown);
      }
      if (FirmwareUpdate.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FirmwareUpdate);
      }
      if (PostPrint.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PostPrint);
      }
      if (Resuming.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Resuming);
      }
      if (Paused.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Paused);
      }
      if (Pausing.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Pausing);
      }
      if (InJobMaintenance.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(InJobMaintenance);
      }
      if (Printing.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Printing);
      }
      if (PrePrint.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PrePrint);
      }
      if (Maintenance.Length != 0) {
        // From field 16 on the tag is two bytes, matching the two-byte WriteRawTag calls.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Maintenance);
      }
      if (Idle.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Idle);
      }
      if (PowerUp.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(PowerUp);
      }
      if (Source.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Source);
      }
      if (Priority.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Priority);
      }
      if (Code != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(Code);
      }
      if (Description.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Description);
      }
      if (ReadyToPrint.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ReadyToPrint);
      }
      if (Service.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(Service);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ErrorInStateRecoveryMessage other) {
      // Merging from null changes nothing.
      if (other == null) {
        return;
      }
      // Only non-default values are copied across, so a merge can set fields but never clear them:
      // merging an instance whose Error is "" leaves this Error unchanged.
      if (other.Id != 0L) {
        Id = other.Id;
      }
      if (other.PrepareForReady.Length != 0) {
        // The assignment goes through the setter, whose null check always passes here because
        // source strings are never null.
        PrepareForReady = other.PrepareForReady;
      }
      if (other.Transitioning.Length != 0) {
        Transitioning = other.Transitioning;
      }
      if (other.ErrorHandler.Length != 0) {
        ErrorHandler = other.ErrorHandler;
      }
      if (other.Error.Length != 0) {
        Error = other.Error;
      }
      if (other.Alert.Length != 0) {
        Alert = other.Alert;
      }
      if (other.Shutdown.Length != 0) {
        Shutdown = other.Shutdown;
      }
      if (other.FirmwareUpdate.Length != 0) {
        FirmwareUpdate = other.FirmwareUpdate;
      }
      if (other.PostPrint.Length != 0) {
        PostPrint = other.PostPrint;
      }
      if (other.Resuming.Length != 0) {
        Resuming = other.Resuming;
      }
      if (other.Paused.Length != 0) {
        Paused = other.Paused;
      }
      if (other.Pausing.Length != 0) {
        Pausing = other.Pausing;
      }
      if (other.InJobMaintenance.Length != 0) {
        InJobMaintenance = other.InJobMaintenance;
      }
      if (other.Printing.Length != 0) {
        Printing = other.Printing;
      }
      if (other.PrePrint.Length != 0) {
        PrePrint = other.PrePrint;
      }
      if (other.Maintenance.Length != 0) {
        Maintenance = other.Maintenance;
      }
      if (other.Idle.Length != 0) {
        Idle = other.Idle;
      }
      if (other.PowerUp.Length != 0) {
        PowerUp = other.PowerUp;
      }
      if (other.Source.Length != 0) {
        Source = other.Source;
      }
      if (other.Priority.Length != 0) {
        Priority = other.Priority;
      }
      if (other.Code != 0L) {
        Code = other.Code;
      }
      if (other.Description.Length != 0) {
        Description = other.Description;
      }
      if (other.ReadyToPrint.Length != 0) {
        ReadyToPrint = other.ReadyToPrint;
      }
      if (other.Service.Length != 0) {
        Service = other.Service;
      }
      // Unknown fields from both sides are combined rather than replaced, so data unknown to
      // either message survives the merge.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage drives InternalMergeFrom; values are merged into the current ones, so
      // parsing into a reused instance keeps any field the input does not contain.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
      // loop; every other value is a full decoded tag.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a known field number with an unexpected wire type such
            // as field 1 as length-delimited (tag 10), is stored in the unknown field set instead
            // of failing.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // If the same field appears more than once in the input, each read overwrites the
            // last, so the final occurrence wins.
            Id = input.ReadInt64();
            break;
          }
          case 18: {
            // ReadString decodes UTF-8 bytes, and the setter stores the result; an empty string on
            // the wire leaves the field at its default.
            PrepareForReady = input.ReadString();
            break;
          }
          case 26: {
            Transitioning = input.ReadString();
            break;
          }
          case 34: {
            ErrorHandler = input.ReadString();
            break;
          }
          case 42: {
            Error = input.ReadString();
            break;
          }
          case 50: {
            Alert = input.ReadString();
            break;
          }
          case 58: {
            Shutdown = input.ReadString();
            break;
          }
          case 66: {
            FirmwareUpdate = input.ReadString();
            break;
          }
          case 74: {
            PostPrint = input.ReadString();
            break;
          }
          case 82: {
            Resuming = input.ReadString();
            break;
          }
          case 90: {
            Paused = input.ReadString();
            break;
          }
          case 98: {
            Pausing = input.ReadString();
            break;
          }
          case 106: {
            InJobMaintenance = input.ReadString();
            break;
          }
          case 114: {
            Printing = input.ReadString();
            break;
          }
          case 122: {
            PrePrint = input.ReadString();
            break;
          }
          case 130: {
            // ReadTag decodes the whole varint, so the two bytes 130 and 1 written for field 16
            // arrive here as the single value 130.
            Maintenance = input.ReadString();
            break;
          }
          case 138: {
            Idle = input.ReadString();
            break;
          }
          case 146: {
            PowerUp = input.ReadString();
            break;
          }
          case 154: {
            Source = input.ReadString();
            break;
          }
          case 162: {
            Priority = input.ReadString();
            break;
          }
          case 168: {
            // Tag 168 is field 21 with varint type 0, the same value InternalWriteTo emits for
            // Code.
            Code = input.ReadInt64();
            break;
          }
          case 178: {
            Description = input.ReadString();
            break;
          }
          case 186: {
            ReadyToPrint = input.ReadString();
            break;
          }
          case 194: {
            // Tag 194 is field 24, the highest known field; larger tags fall to the default branch
            // above.
            Service = input.ReadString();
            break;
          }
        }
      }
    }

  }

  #endregion

}

#endregion Designer generated code
