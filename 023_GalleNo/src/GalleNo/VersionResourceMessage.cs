/*
 * Holds one version report of twenty-one numbered fields (an unsigned error code, a flag, fourteen
 * strings, three nested resource messages and two timestamps) and converts it to and from the
 * protobuf binary format. Property setters store values; InternalWriteTo and CalculateSize read
 * them back and must agree byte for byte, because the library sizes a message before writing it.
 * Parsing goes through the static Parser or MergeFrom(CodedInputStream), which both end in
 * InternalMergeFrom, and MergeFrom(VersionResourceMessage) folds another instance in field by
 * field. Fields still at their default (0, empty string, false or null) are skipped when writing,
 * hashing and merging.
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
  /// The class implements IBufferMessage, so the library's reader and writer call InternalMergeFrom
  /// and InternalWriteTo directly on a ParseContext or WriteContext instead of going through
  /// streams. A new instance starts with every string empty, Error at 0, HasTcl false and every
  /// nested message null.
  /// </summary>
  public sealed class VersionResourceMessage : pb::IMessage<VersionResourceMessage>, pb::IBufferMessage {
    public VersionResourceMessage() {
    }

    /// <summary>
    /// Makes a deep copy. Scalars and strings are assigned directly, which is harmless because
    /// strings are immutable. Nested messages and timestamps are cloned, so later edits to the copy
    /// never reach the source. A null nested field stays null, so the copy keeps "absent" as
    /// absent.
    /// </summary>
    public VersionResourceMessage(VersionResourceMessage other) : this() {
      error_ = other.error_;
      buildTime_ = other.buildTime_;
      branch_ = other.branch_;
      bootRevision_ = other.bootRevision_;
      compilerVersion_ = other.compilerVersion_;
      firmwareVersion_ = other.firmwareVersion_;
      partId_ = other.partId_;
      serialNumber_ = other.serialNumber_;
      hasTcl_ = other.hasTcl_;
      mainBoardFpgaVersion_ = other.mainBoardFpgaVersion_;
      headboard_ = other.headboard_ != null ? other.headboard_.Clone() : null;
      expansionBoardVersion_ = other.expansionBoardVersion_;
      tmb_ = other.tmb_ != null ? other.tmb_.Clone() : null;
      daughterBoardVersion_ = other.daughterBoardVersion_ != null ? other.daughterBoardVersion_.Clone() : null;
      boardRevision_ = other.boardRevision_;
      daughterBoardType_ = other.daughterBoardType_;
      currentSecondaryBoard_ = other.currentSecondaryBoard_;
      miniBootLoaderVersion_ = other.miniBootLoaderVersion_ != null ? other.miniBootLoaderVersion_.Clone() : null;
      bootLoaderVersion_ = other.bootLoaderVersion_ != null ? other.bootLoaderVersion_.Clone() : null;
      expansionBoardHwVersion_ = other.expansionBoardHwVersion_;
      expansionBoardFwVersion_ = other.expansionBoardFwVersion_;
      // Unknown fields are cloned as well, so a copy re-serializes to the same bytes as its
      // source, including tags this class does not recognise.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Clone goes through the copy constructor, so it inherits its deep-copy rules for nested
    /// messages and unknown fields.
    /// </summary>
    public VersionResourceMessage Clone() {
      return new VersionResourceMessage(this);
    }


    /// <summary>
    /// Collects fields whose tags match no case in InternalMergeFrom. They are written back at the
    /// end of InternalWriteTo and counted in CalculateSize, so data from a sender with a larger
    /// schema survives a parse and re-send. The field stays null until the first unknown tag is
    /// read.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>Field number for the "Error" field.</summary>
    public const int ErrorFieldNumber = 1;

    /// <summary>
    /// Zero doubles as "not set": a message with Error 0 writes no bytes for this field, and
    /// merging in a 0 never overwrites an existing value.
    /// </summary>
    private uint error_;
    public uint Error {
      get { return error_; }
      set {
        error_ = value;
      }
    }

    /// <summary>Field number for the "BuildTime" field.</summary>
    public const int BuildTimeFieldNumber = 2;

    private string buildTime_ = "";
    public string BuildTime {
      get { return buildTime_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, so every string field holds at least
        // "". That rule lets GetHashCode, CalculateSize, InternalWriteTo and MergeFrom read
        // .Length without a null check. Every string setter in this class uses the same guard.
        buildTime_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Branch" field.</summary>
    public const int BranchFieldNumber = 3;

    private string branch_ = "";
    public string Branch {
      get { return branch_; }
      set {
        branch_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "BootRevision" field.</summary>
    public const int BootRevisionFieldNumber = 4;

    private string bootRevision_ = "";
    public string BootRevision {
      get { return bootRevision_; }
      set {
        bootRevision_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CompilerVersion" field.</summary>
    public const int CompilerVersionFieldNumber = 5;

    private string compilerVersion_ = "";
    public string CompilerVersion {
      get { return compilerVersion_; }
      set {
        compilerVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "FirmwareVersion" field.</summary>
    public const int FirmwareVersionFieldNumber = 6;

    private string firmwareVersion_ = "";
    public string FirmwareVersion {
      get { return firmwareVersion_; }
      set {
        firmwareVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PartId" field.</summary>
    public const int PartIdFieldNumber = 7;

    private string partId_ = "";
    public string PartId {
      get { return partId_; }
      set {
        partId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "SerialNumber" field.</summary>
    public const int SerialNumberFieldNumber = 8;

    private string serialNumber_ = "";
    public string SerialNumber {
      get { return serialNumber_; }
      set {
        serialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "HasTcl" field.</summary>
    public const int HasTclFieldNumber = 9;

    private bool hasTcl_;
    public bool HasTcl {
      get { return hasTcl_; }
      set {
        // false is the default, so only true is written, hashed or merged. Merging a message whose
        // HasTcl is false cannot clear a true value.
        hasTcl_ = value;
      }
    }

    /// <summary>Field number for the "MainBoardFpgaVersion" field.</summary>
    public const int MainBoardFpgaVersionFieldNumber = 10;

    private string mainBoardFpgaVersion_ = "";
    public string MainBoardFpgaVersion {
      get { return mainBoardFpgaVersion_; }
      set {
        mainBoardFpgaVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Headboard" field.</summary>
    public const int HeadboardFieldNumber = 11;

    private HeadboardResource headboard_;
    public HeadboardResource Headboard {
      get { return headboard_; }
      set {
        // Nested message setters accept null, and null means the field is absent. An instance that
        // is present but empty is still written as a zero-length nested message, so null and
        // "empty" give different bytes.
        headboard_ = value;
      }
    }

    /// <summary>Field number for the "ExpansionBoardVersion" field.</summary>
    public const int ExpansionBoardVersionFieldNumber = 12;

    private string expansionBoardVersion_ = "";
    public string ExpansionBoardVersion {
      get { return expansionBoardVersion_; }
      set {
        expansionBoardVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "Tmb" field.</summary>
    public const int TmbFieldNumber = 13;

    private TmbResource tmb_;
    public TmbResource Tmb {
      get { return tmb_; }
      set {
        tmb_ = value;
      }
    }

    /// <summary>Field number for the "DaughterBoardVersion" field.</summary>
    public const int DaughterBoardVersionFieldNumber = 14;

    private DaughterBoardResource daughterBoardVersion_;
    public DaughterBoardResource DaughterBoardVersion {
      get { return daughterBoardVersion_; }
      set {
        daughterBoardVersion_ = value;
      }
    }

    /// <summary>Field number for the "BoardRevision" field.</summary>
    public const int BoardRevisionFieldNumber = 15;

    private string boardRevision_ = "";
    public string BoardRevision {
      get { return boardRevision_; }
      set {
        boardRevision_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "DaughterBoardType" field.</summary>
    public const int DaughterBoardTypeFieldNumber = 16;

    private string daughterBoardType_ = "";
    public string DaughterBoardType {
      get { return daughterBoardType_; }
      set {
        daughterBoardType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "CurrentSecondaryBoard" field.</summary>
    public const int CurrentSecondaryBoardFieldNumber = 17;

    private string currentSecondaryBoard_ = "";
    public string CurrentSecondaryBoard {
      get { return currentSecondaryBoard_; }
      set {
        currentSecondaryBoard_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "MiniBootLoaderVersion" field.</summary>
    public const int MiniBootLoaderVersionFieldNumber = 18;

    /// <summary>
    /// The two version fields use the well-known Timestamp type and follow the same rule as the
    /// other nested messages: null is absent, and anything else is serialized, compared and merged
    /// as a nested message.
    /// </summary>
    private global::Google.Protobuf.WellKnownTypes.Timestamp miniBootLoaderVersion_;
    public global::Google.Protobuf.WellKnownTypes.Timestamp MiniBootLoaderVersion {
      get { return miniBootLoaderVersion_; }
      set {
        miniBootLoaderVersion_ = value;
      }
    }

    /// <summary>Field number for the "BootLoaderVersion" field.</summary>
    public const int BootLoaderVersionFieldNumber = 19;

    private global::Google.Protobuf.WellKnownTypes.Timestamp bootLoaderVersion_;
    public global::Google.Protobuf.WellKnownTypes.Timestamp BootLoaderVersion {
      get { return bootLoaderVersion_; }
      set {
        bootLoaderVersion_ = value;
      }
    }

    /// <summary>Field number for the "ExpansionBoardHwVersion" field.</summary>
    public const int ExpansionBoardHwVersionFieldNumber = 20;

    private string expansionBoardHwVersion_ = "";
    public string ExpansionBoardHwVersion {
      get { return expansionBoardHwVersion_; }
      set {
        expansionBoardHwVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "ExpansionBoardFwVersion" field.</summary>
    public const int ExpansionBoardFwVersionFieldNumber = 21;

    private string expansionBoardFwVersion_ = "";
    public string ExpansionBoardFwVersion {
      get { return expansionBoardFwVersion_; }
      set {
        expansionBoardFwVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// The parser's factory returns a fresh empty instance for each parse, which InternalMergeFrom
    /// then fills. Because of this, ParseFrom never merges into shared state.
    /// </summary>
    private static readonly pb::MessageParser<VersionResourceMessage> _parser = new pb::MessageParser<VersionResourceMessage>(() => new VersionResourceMessage());
    public static pb::MessageParser<VersionResourceMessage> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is taken by position 23 in the reflection file's message list. That index
      // has to match where this message sits in GrpcMessagesReflection, because reflection-based
      // formatting such as ToString reads field names from it.
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[23]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public override bool Equals(object other) {
      return Equals(other as VersionResourceMessage);
    }

    /// <summary>
    /// Compares field by field in declaration order and returns at the first difference. Strings
    /// use value equality, and nested messages use object.Equals, which treats two nulls as equal
    /// and null versus non-null as unequal. Two instances that differ only in unrecognised data are
    /// unequal, because _unknownFields is compared too.
    /// </summary>
    public bool Equals(VersionResourceMessage other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Error != other.Error) return false;
      if (BuildTime != other.BuildTime) return false;
      if (Branch != other.Branch) return false;
      if (BootRevision != other.BootRevision) return false;
      if (CompilerVersion != other.CompilerVersion) return false;
      if (FirmwareVersion != other.FirmwareVersion) return false;
      if (PartId != other.PartId) return false;
      if (SerialNumber != other.SerialNumber) return false;
      if (HasTcl != other.HasTcl) return false;
      if (MainBoardFpgaVersion != other.MainBoardFpgaVersion) return false;
      if (!object.Equals(Headboard, other.Headboard)) return false;
      if (ExpansionBoardVersion != other.ExpansionBoardVersion) return false;
      if (!object.Equals(Tmb, other.Tmb)) return false;
      if (!object.Equals(DaughterBoardVersion, other.DaughterBoardVersion)) return false;
      if (BoardRevision != other.BoardRevision) return false;
      if (DaughterBoardType != other.DaughterBoardType) return false;
      if (CurrentSecondaryBoard != other.CurrentSecondaryBoard) return false;
      if (!object.Equals(MiniBootLoaderVersion, other.MiniBootLoaderVersion)) return false;
      if (!object.Equals(BootLoaderVersion, other.BootLoaderVersion)) return false;
      if (ExpansionBoardHwVersion != other.ExpansionBoardHwVersion) return false;
      if (ExpansionBoardFwVersion != other.ExpansionBoardFwVersion) return false;
      return Equals(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each field that is not at its default. Equal messages
    /// skip the same fields, so they produce equal hashes. For example, a message with only HasTcl
    /// = true hashes to 1 ^ true.GetHashCode(). XOR ignores order, so reordering these lines would
    /// not change the result.
    /// </summary>
    public override int GetHashCode() {
      int hash = 1;
      if (Error != 0) hash ^= Error.GetHashCode();
      if (BuildTime.Length != 0) hash ^= BuildTime.GetHashCode();
      if (Branch.Length != 0) hash ^= Branch.GetHashCode();
      if (BootRevision.Length != 0) hash ^= BootRevision.GetHashCode();
      if (CompilerVersion.Length != 0) hash ^= CompilerVersion.GetHashCode();
      if (FirmwareVersion.Length != 0) hash ^= FirmwareVersion.GetHashCode();
      if (PartId.Length != 0) hash ^= PartId.GetHashCode();
      if (SerialNumber.Length != 0) hash ^= SerialNumber.GetHashCode();
      if (HasTcl != false) hash ^= HasTcl.GetHashCode();
      if (MainBoardFpgaVersion.Length != 0) hash ^= MainBoardFpgaVersion.GetHashCode();
      if (headboard_ != null) hash ^= Headboard.GetHashCode();
      if (ExpansionBoardVersion.Length != 0) hash ^= ExpansionBoardVersion.GetHashCode();
      if (tmb_ != null) hash ^= Tmb.GetHashCode();
      if (daughterBoardVersion_ != null) hash ^= DaughterBoardVersion.GetHashCode();
      if (BoardRevision.Length != 0) hash ^= BoardRevision.GetHashCode();
      if (DaughterBoardType.Length != 0) hash ^= DaughterBoardType.GetHashCode();
      if (CurrentSecondaryBoard.Length != 0) hash ^= CurrentSecondaryBoard.GetHashCode();
      if (miniBootLoaderVersion_ != null) hash ^= MiniBootLoaderVersion.GetHashCode();
      if (bootLoaderVersion_ != null) hash ^= BootLoaderVersion.GetHashCode();
      if (ExpansionBoardHwVersion.Length != 0) hash ^= ExpansionBoardHwVersion.GetHashCode();
      if (ExpansionBoardFwVersion.Length != 0) hash ^= ExpansionBoardFwVersion.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    public override string ToString() {
      // ToDiagnosticString renders the message as JSON using the descriptor's field names. It is
      // meant for logs and debugging, not as a wire format.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      // WriteRawMessage wraps the stream in a WriteContext and calls InternalWriteTo below, so
      // both paths produce identical bytes.
      output.WriteRawMessage(this);
    }

    /// <summary>
    /// Each raw tag is (field number &lt;&lt; 3) | wire type, written as a varint. For Error, field
    /// 1 with wire type 0 (varint) gives 8. For BuildTime, field 2 with wire type 2
    /// (length-delimited) gives 18. Fields are written in field-number order, and any field at its
    /// default is left out entirely.
    /// </summary>
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (Error != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(Error);
      }
      if (BuildTime.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(BuildTime);
      }
      if (Branch.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Branch);
      }
      if (BootRevision.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(BootRevision);
      }
      if (CompilerVersion.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(CompilerVersion);
      }
      if (FirmwareVersion.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(FirmwareVersion);
      }
      if (PartId.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(PartId);
      }
      if (SerialNumber.Length != 0) {
        output.WriteRawTag(66);
        output.WriteString(SerialNumber);
      }
      if (HasTcl != false) {
        output.WriteRawTag(72);
        output.WriteBool(HasTcl);
      }
      if (MainBoardFpgaVersion.Length != 0) {
        output.WriteRawTag(82);
        output.WriteString(MainBoardFpgaVersion);
      }
      if (headboard_ != null) {
        // Tag 90 is field 11 with wire type 2. WriteMessage writes the nested message's length and
        // then its own fields, so Headboard's size is computed before its bytes are written.
        output.WriteRawTag(90);
        output.WriteMessage(Headboard);
      }
      if (ExpansionBoardVersion.Length != 0) {
        output.WriteRawTag(98);
        output.WriteString(ExpansionBoardVersion);
      }
      if (tmb_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(Tmb);
      }
      if (daughterBoardVersion_ != null) {
        output.WriteRawTag(114);
        output.WriteMessage(DaughterBoardVersion);
      }
      if (BoardRevision.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(BoardRevision);
      }
      if (DaughterBoardType.Length != 0) {
        // Field numbers of 16 and above give a tag of 128 or more, which needs two varint bytes.
        // Field 16 gives (16 << 3) | 2 = 130; the low seven bits are 2, written as 2 | 0x80 = 130,
        // and the remaining 130 >> 7 = 1 follows as the second byte.
        output.WriteRawTag(130, 1);
        output.WriteString(DaughterBoardType);
      }
      if (CurrentSecondaryBoard.Length != 0) {
        output.WriteRawTag(138, 1);
        output.WriteString(CurrentSecondaryBoard);
      }
      if (miniBootLoaderVersion_ != null) {
        output.WriteRawTag(146, 1);
        output.WriteMessage(MiniBootLoaderVersion);
      }
      if (bootLoaderVersion_ != null) {
        output.WriteRawTag(154, 1);
        output.WriteMessage(BootLoaderVersion);
      }
      if (ExpansionBoardHwVersion.Length != 0) {
        output.WriteRawTag(162, 1);
        output.WriteString(ExpansionBoardHwVersion);
      }
      if (ExpansionBoardFwVersion.Length != 0) {
        output.WriteRawTag(170, 1);
        output.WriteString(ExpansionBoardFwVersion);
      }
      if (_unknownFields != null) {
        // Unknown fields go after all known ones, keeping the bytes they were read with. They
        // always appear last, even if they originally sat between known fields.
        _unknownFields.WriteTo(ref output);
      }
    }

    /// <summary>
    /// Sums exactly what InternalWriteTo would emit, checking the same conditions in the same way.
    /// Any field added to one method must be added to the other, or nested lengths will be written
    /// wrong. Each term is the tag size plus the value size, and ComputeStringSize already includes
    /// the length prefix.
    /// </summary>
    public int CalculateSize() {
      int size = 0;
      if (Error != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Error);
      }
      if (BuildTime.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BuildTime);
      }
      if (Branch.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Branch);
      }
      if (BootRevision.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BootRevision);
      }
      if (CompilerVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CompilerVersion);
      }
      if (FirmwareVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(FirmwareVersion);
      }
      if (PartId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PartId);
      }
      if (SerialNumber.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SerialNumber);
      }
      if (HasTcl != false) {
        // A bool costs a one-byte tag (72) plus a one-byte varint, since true encodes as 1.
        size += 1 + 1;
      }
      if (MainBoardFpgaVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MainBoardFpgaVersion);
      }
      if (headboard_ != null) {
        // ComputeMessageSize counts the nested message's bytes plus its length prefix. It does not
        // count the one-byte tag for field 11, which is added separately.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Headboard);
      }
      if (ExpansionBoardVersion.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(ExpansionBoardVersion);
      }
      if (tmb_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Tmb);
      }
      if (daughterBoardVersion_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DaughterBoardVersion);
      }
      if (BoardRevision.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(BoardRevision);
      }
      if (DaughterBoardType.Length != 0) {
        // Fields 16 to 21 add 2 rather than 1 because their tags exceed 127 and take two varint
        // bytes. For example, tag 130 is encoded as 130, 1.
        size += 2 + pb::CodedOutputStream.ComputeStringSize(DaughterBoardType);
      }
      if (CurrentSecondaryBoard.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(CurrentSecondaryBoard);
      }
      if (miniBootLoaderVersion_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MiniBootLoaderVersion);
      }
      if (bootLoaderVersion_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(BootLoaderVersion);
      }
      if (ExpansionBoardHwVersion.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ExpansionBoardHwVersion);
      }
      if (ExpansionBoardFwVersion.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeStringSize(ExpansionBoardFwVersion);
      }
      if (_unknownFields != null) {
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    /// <summary>
    /// Copies into this instance only the fields of other that are not at their default. Scalars
    /// and strings are overwritten; nested messages are merged recursively rather than replaced.
    /// For example, merging a message with only Branch = "x" changes Branch and leaves everything
    /// else as it was. A null other changes nothing.
    /// </summary>
    public void MergeFrom(VersionResourceMessage other) {
      if (other == null) {
        return;
      }
      if (other.Error != 0) {
        Error = other.Error;
      }
      if (other.BuildTime.Length != 0) {
        BuildTime = other.BuildTime;
      }
      if (other.Branch.Length != 0) {
        Branch = other.Branch;
      }
      if (other.BootRevision.Length != 0) {
        BootRevision = other.BootRevision;
      }
      if (other.CompilerVersion.Length != 0) {
        CompilerVersion = other.CompilerVersion;
      }
      if (other.FirmwareVersion.Length != 0) {
        FirmwareVersion = other.FirmwareVersion;
      }
      if (other.PartId.Length != 0) {
        PartId = other.PartId;
      }
      if (other.SerialNumber.Length != 0) {
        SerialNumber = other.SerialNumber;
      }
      if (other.HasTcl != false) {
        HasTcl = other.HasTcl;
      }
      if (other.MainBoardFpgaVersion.Length != 0) {
        MainBoardFpgaVersion = other.MainBoardFpgaVersion;
      }
      // If this side has no Headboard yet, an empty one is created first and then merged into.
      // This means the result never shares an instance with other, and fields already set on an
      // existing Headboard are kept unless other overrides them.
      if (other.headboard_ != null) {
        if (headboard_ == null) {
          Headboard = new global::GalleNo.HeadboardResource();
        }
        Headboard.MergeFrom(other.Headboard);
      }
      if (other.ExpansionBoardVersion.Length != 0) {
        ExpansionBoardVersion = other.ExpansionBoardVersion;
      }
      if (other.tmb_ != null) {
        if (tmb_ == null) {
          Tmb = new global::GalleNo.TmbResource();
        }
        Tmb.MergeFrom(other.Tmb);
      }
      if (other.daughterBoardVersion_ != null) {
        if (daughterBoardVersion_ == null) {
          DaughterBoardVersion = new global::GalleNo.DaughterBoardResource();
        }
        DaughterBoardVersion.MergeFrom(other.DaughterBoardVersion);
      }
      if (other.BoardRevision.Length != 0) {
        BoardRevision = other.BoardRevision;
      }
      if (other.DaughterBoardType.Length != 0) {
        DaughterBoardType = other.DaughterBoardType;
      }
      if (other.CurrentSecondaryBoard.Length != 0) {
        CurrentSecondaryBoard = other.CurrentSecondaryBoard;
      }
      if (other.miniBootLoaderVersion_ != null) {
        // Timestamps are merged the same way, so other's seconds and nanos overwrite this side's
        // only where they are not zero.
        if (miniBootLoaderVersion_ == null) {
          MiniBootLoaderVersion = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        MiniBootLoaderVersion.MergeFrom(other.MiniBootLoaderVersion);
      }
      if (other.bootLoaderVersion_ != null) {
        if (bootLoaderVersion_ == null) {
          BootLoaderVersion = new global::Google.Protobuf.WellKnownTypes.Timestamp();
        }
        BootLoaderVersion.MergeFrom(other.BootLoaderVersion);
      }
      if (other.ExpansionBoardHwVersion.Length != 0) {
        ExpansionBoardHwVersion = other.ExpansionBoardHwVersion;
      }
      if (other.ExpansionBoardFwVersion.Length != 0) {
        ExpansionBoardFwVersion = other.ExpansionBoardFwVersion;
      }
      // UnknownFieldSet.MergeFrom combines both sets and copes with either side being null, so
      // unrecognised data from both messages is kept.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      // ReadRawMessage sets up a ParseContext over the stream and calls InternalMergeFrom. As the
      // name says, it merges: any fields already set on this instance stay unless the input
      // overrides them.
      input.ReadRawMessage(this);
    }

    /// <summary>
    /// Reads tags until ReadTag returns 0, which marks the end of the input or of the enclosing
    /// length-delimited block. Each case matches a tag computed as in InternalWriteTo. When a
    /// scalar or string tag appears more than once, the last value wins.
    /// </summary>
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below, including a known field number sent with an unexpected
            // wire type, is read and kept in _unknownFields rather than discarded or rejected.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 8: {
            // Tag 8 is field 1 with wire type 0; ReadUInt32 reads one varint.
            Error = input.ReadUInt32();
            break;
          }
          case 18: {
            BuildTime = input.ReadString();
            break;
          }
          case 26: {
            Branch = input.ReadString();
            break;
          }
          case 34: {
            BootRevision = input.ReadString();
            break;
          }
          case 42: {
            CompilerVersion = input.ReadString();
            break;
          }
          case 50: {
            FirmwareVersion = input.ReadString();
            break;
          }
          case 58: {
            PartId = input.ReadString();
            break;
          }
          case 66: {
            SerialNumber = input.ReadString();
            break;
          }
          case 72: {
            HasTcl = input.ReadBool();
            break;
          }
          case 82: {
            MainBoardFpgaVersion = input.ReadString();
            break;
          }
          case 90: {
            // A repeated occurrence of tag 90 merges into the Headboard already present instead of
            // replacing it, because the instance is created only when it is missing.
            if (headboard_ == null) {
              Headboard = new global::GalleNo.HeadboardResource();
            }
            input.ReadMessage(Headboard);
            break;
          }
          case 98: {
            ExpansionBoardVersion = input.ReadString();
            break;
          }
          case 106: {
            if (tmb_ == null) {
              Tmb = new global::GalleNo.TmbResource();
            }
            input.ReadMessage(Tmb);
            break;
          }
          case 114: {
            if (daughterBoardVersion_ == null) {
              DaughterBoardVersion = new global::GalleNo.DaughterBoardResource();
            }
            input.ReadMessage(DaughterBoardVersion);
            break;
          }
          case 122: {
            BoardRevision = input.ReadString();
            break;
          }
          // ReadTag returns the decoded varint, so the two wire bytes 130, 1 arrive here as the
          // single value 130, which is field 16 with wire type 2.
          case 130: {
            DaughterBoardType = input.ReadString();
            break;
          }
          case 138: {
            CurrentSecondaryBoard = input.ReadString();
            break;
          }
          case 146: {
            // Same create-if-missing step as the other nested fields, so split occurrences of tag
            // 146 add up into one Timestamp.
            if (miniBootLoaderVersion_ == null) {
              MiniBootLoaderVersion = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(MiniBootLoaderVersion);
            break;
          }
          case 154: {
            if (bootLoaderVersion_ == null) {
              BootLoaderVersion = new global::Google.Protobuf.WellKnownTypes.Timestamp();
            }
            input.ReadMessage(BootLoaderVersion);
            break;
          }
          case 162: {
            ExpansionBoardHwVersion = input.ReadString();
            break;
          }
          case 170: {
            // Tag 170 is field 21 with wire type 2: (21 << 3) | 2 = 170. It is the last field this
            // class recognises, and any higher tag goes to the default case.
            ExpansionBoardFwVersion = input.ReadString();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
