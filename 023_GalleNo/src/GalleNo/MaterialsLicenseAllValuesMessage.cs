/*
 * Defines a Google.Protobuf message with fifteen fields: nine repeated lists (eight of strings and
 * one of unsigned integers), one unsigned integer and five strings. It also keeps any unrecognised
 * wire data so that data survives a round trip. Serialisation goes through WriteTo and then
 * InternalWriteTo. CalculateSize must predict the exact byte count that InternalWriteTo produces.
 * Parsing goes through Parser or MergeFrom(CodedInputStream) and then InternalMergeFrom, which
 * dispatches on each wire tag. The copy constructor, Equals, GetHashCode and both MergeFrom
 * overloads each visit every field, so adding a field means updating all of them together.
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
  /// Sealed message type that the protobuf runtime handles through IMessage and IBufferMessage; the
  /// runtime calls the buffer-based InternalWriteTo and InternalMergeFrom rather than the stream
  /// methods directly.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public sealed class MaterialsLicenseAllValuesMessage : pb::IMessage<MaterialsLicenseAllValuesMessage>
      , pb::IBufferMessage
   {
    /// <summary>
    /// A single shared parser whose factory creates an empty instance for each parse, and
    /// InternalMergeFrom then fills it; every caller of Parser gets this same instance.
    /// </summary>
    private static readonly pb::MessageParser<MaterialsLicenseAllValuesMessage> _parser = new pb::MessageParser<MaterialsLicenseAllValuesMessage>(() => new MaterialsLicenseAllValuesMessage());
    /// <summary>
    /// Stays null until InternalMergeFrom meets a tag it has no case for, or a merge brings in
    /// unknown data; GetHashCode, InternalWriteTo and CalculateSize all check for null before using
    /// it.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<MaterialsLicenseAllValuesMessage> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Looks up entry 16 in the message-type list of the file-level descriptor from
      // GrpcMessagesReflection, so this depends on that list's order matching the schema.
      get { return global::GalleNo.GrpcMessagesReflection.Descriptor.MessageTypes[16]; }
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
    public MaterialsLicenseAllValuesMessage() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MaterialsLicenseAllValuesMessage(MaterialsLicenseAllValuesMessage other) : this() {
      // Each list is cloned so the copy gets its own RepeatedField; adding to the copy's list
      // later does not change the source's list.
      licensedPackageNameList_ = other.licensedPackageNameList_.Clone();
      licensedPackagesTypeList_ = other.licensedPackagesTypeList_.Clone();
      licensedHaspFeatureList_ = other.licensedHaspFeatureList_.Clone();
      licensedMaterialList_ = other.licensedMaterialList_.Clone();
      licensedDigitalMaterialsList_ = other.licensedDigitalMaterialsList_.Clone();
      licensedTrayPropertiesName_ = other.licensedTrayPropertiesName_.Clone();
      // The integer and the strings are assigned directly, because they are a value type or
      // immutable strings and need no copy.
      licensedTrayPropertiesBitMask_ = other.licensedTrayPropertiesBitMask_;
      licensedAdditionalHostParamsList_ = other.licensedAdditionalHostParamsList_;
      licensedModesListShortName_ = other.licensedModesListShortName_.Clone();
      licensedModesListFullName_ = other.licensedModesListFullName_.Clone();
      licensedModesListTag_ = other.licensedModesListTag_.Clone();
      hostName_ = other.hostName_;
      plugId_ = other.plugId_;
      plugModel_ = other.plugModel_;
      licenseType_ = other.licenseType_;
      // The unknown-field set is cloned as well, so data kept from an earlier parse is written
      // again when the copy is serialised.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public MaterialsLicenseAllValuesMessage Clone() {
      // Gives an independent copy through the copy constructor; compare with MergeFrom, which
      // appends to the lists instead of replacing them.
      return new MaterialsLicenseAllValuesMessage(this);
    }

    /// <summary>Field number for the "LicensedPackageNameList" field.</summary>
    public const int LicensedPackageNameListFieldNumber = 1;
    /// <summary>
    /// The codec carries the full wire tag 10, which is field 1 shifted left by three with wire
    /// type 2 (length-delimited): 1&lt;&lt;3|2 = 10; the other string codecs follow the same rule,
    /// for example field 9 gives 9&lt;&lt;3|2 = 74.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_licensedPackageNameList_codec
        = pb::FieldCodec.ForString(10);
    /// <summary>
    /// The list is readonly and has no setter, so callers change its contents in place rather than
    /// replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<string> licensedPackageNameList_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedPackageNameList {
      get { return licensedPackageNameList_; }
    }

    /// <summary>Field number for the "LicensedPackagesTypeList" field.</summary>
    public const int LicensedPackagesTypeListFieldNumber = 2;
    private static readonly pb::FieldCodec<string> _repeated_licensedPackagesTypeList_codec
        = pb::FieldCodec.ForString(18);
    private readonly pbc::RepeatedField<string> licensedPackagesTypeList_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedPackagesTypeList {
      get { return licensedPackagesTypeList_; }
    }

    /// <summary>Field number for the "LicensedHaspFeatureList" field.</summary>
    public const int LicensedHaspFeatureListFieldNumber = 3;
    /// <summary>
    /// Tag 26 is field 3 with wire type 2, so this unsigned-integer list is written packed, as one
    /// length-prefixed block of varints.
    /// </summary>
    private static readonly pb::FieldCodec<uint> _repeated_licensedHaspFeatureList_codec
        = pb::FieldCodec.ForUInt32(26);
    private readonly pbc::RepeatedField<uint> licensedHaspFeatureList_ = new pbc::RepeatedField<uint>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<uint> LicensedHaspFeatureList {
      get { return licensedHaspFeatureList_; }
    }

    /// <summary>Field number for the "LicensedMaterialList" field.</summary>
    public const int LicensedMaterialListFieldNumber = 4;
    private static readonly pb::FieldCodec<string> _repeated_licensedMaterialList_codec
        = pb::FieldCodec.ForString(34);
    private readonly pbc::RepeatedField<string> licensedMaterialList_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedMaterialList {
      get { return licensedMaterialList_; }
    }

    /// <summary>Field number for the "LicensedDigitalMaterialsList" field.</summary>
    public const int LicensedDigitalMaterialsListFieldNumber = 5;
    private static readonly pb::FieldCodec<string> _repeated_licensedDigitalMaterialsList_codec
        = pb::FieldCodec.ForString(42);
    private readonly pbc::RepeatedField<string> licensedDigitalMaterialsList_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedDigitalMaterialsList {
      get { return licensedDigitalMaterialsList_; }
    }

    /// <summary>Field number for the "LicensedTrayPropertiesName" field.</summary>
    public const int LicensedTrayPropertiesNameFieldNumber = 6;
    private static readonly pb::FieldCodec<string> _repeated_licensedTrayPropertiesName_codec
        = pb::FieldCodec.ForString(50);
    private readonly pbc::RepeatedField<string> licensedTrayPropertiesName_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedTrayPropertiesName {
      get { return licensedTrayPropertiesName_; }
    }

    /// <summary>Field number for the "LicensedTrayPropertiesBitMask" field.</summary>
    public const int LicensedTrayPropertiesBitMaskFieldNumber = 7;
    /// <summary>
    /// A plain unsigned integer; zero is the default and is treated as "not present" when writing,
    /// hashing and merging.
    /// </summary>
    private uint licensedTrayPropertiesBitMask_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint LicensedTrayPropertiesBitMask {
      get { return licensedTrayPropertiesBitMask_; }
      set {
        licensedTrayPropertiesBitMask_ = value;
      }
    }

    /// <summary>Field number for the "LicensedAdditionalHostParamsList" field.</summary>
    public const int LicensedAdditionalHostParamsListFieldNumber = 8;
    /// <summary>
    /// Holds a single string, not a list, and starts as "" so the getter never returns null.
    /// </summary>
    private string licensedAdditionalHostParamsList_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string LicensedAdditionalHostParamsList {
      get { return licensedAdditionalHostParamsList_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so the field keeps a non-null value;
        // clearing it means setting "".
        licensedAdditionalHostParamsList_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LicensedModesListShortName" field.</summary>
    public const int LicensedModesListShortNameFieldNumber = 9;
    private static readonly pb::FieldCodec<string> _repeated_licensedModesListShortName_codec
        = pb::FieldCodec.ForString(74);
    private readonly pbc::RepeatedField<string> licensedModesListShortName_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedModesListShortName {
      get { return licensedModesListShortName_; }
    }

    /// <summary>Field number for the "LicensedModesListFullName" field.</summary>
    public const int LicensedModesListFullNameFieldNumber = 10;
    private static readonly pb::FieldCodec<string> _repeated_licensedModesListFullName_codec
        = pb::FieldCodec.ForString(82);
    private readonly pbc::RepeatedField<string> licensedModesListFullName_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedModesListFullName {
      get { return licensedModesListFullName_; }
    }

    /// <summary>Field number for the "LicensedModesListTag" field.</summary>
    public const int LicensedModesListTagFieldNumber = 11;
    private static readonly pb::FieldCodec<string> _repeated_licensedModesListTag_codec
        = pb::FieldCodec.ForString(90);
    private readonly pbc::RepeatedField<string> licensedModesListTag_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public pbc::RepeatedField<string> LicensedModesListTag {
      get { return licensedModesListTag_; }
    }

    /// <summary>Field number for the "HostName" field.</summary>
    public const int HostNameFieldNumber = 12;
    private string hostName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string HostName {
      get { return hostName_; }
      set {
        hostName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlugId" field.</summary>
    public const int PlugIdFieldNumber = 13;
    private string plugId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PlugId {
      get { return plugId_; }
      set {
        plugId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "PlugModel" field.</summary>
    public const int PlugModelFieldNumber = 14;
    private string plugModel_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string PlugModel {
      get { return plugModel_; }
      set {
        plugModel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "LicenseType" field.</summary>
    public const int LicenseTypeFieldNumber = 15;
    private string licenseType_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public string LicenseType {
      get { return licenseType_; }
      set {
        licenseType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override bool Equals(object other) {
      // A null or non-matching type becomes null after the `as` cast, and the typed overload then
      // returns false for it.
      return Equals(other as MaterialsLicenseAllValuesMessage);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public bool Equals(MaterialsLicenseAllValuesMessage other) {
      // Null is never equal; the same reference is always equal and skips the field-by-field
      // checks.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // RepeatedField equality compares count and then elements in order, so two lists with the
      // same items in a different order are not equal.
      if(!licensedPackageNameList_.Equals(other.licensedPackageNameList_)) return false;
      if(!licensedPackagesTypeList_.Equals(other.licensedPackagesTypeList_)) return false;
      if(!licensedHaspFeatureList_.Equals(other.licensedHaspFeatureList_)) return false;
      if(!licensedMaterialList_.Equals(other.licensedMaterialList_)) return false;
      if(!licensedDigitalMaterialsList_.Equals(other.licensedDigitalMaterialsList_)) return false;
      if(!licensedTrayPropertiesName_.Equals(other.licensedTrayPropertiesName_)) return false;
      if (LicensedTrayPropertiesBitMask != other.LicensedTrayPropertiesBitMask) return false;
      // The string operator != compares contents ordinally, not by reference.
      if (LicensedAdditionalHostParamsList != other.LicensedAdditionalHostParamsList) return false;
      if(!licensedModesListShortName_.Equals(other.licensedModesListShortName_)) return false;
      if(!licensedModesListFullName_.Equals(other.licensedModesListFullName_)) return false;
      if(!licensedModesListTag_.Equals(other.licensedModesListTag_)) return false;
      if (HostName != other.HostName) return false;
      if (PlugId != other.PlugId) return false;
      if (PlugModel != other.PlugModel) return false;
      if (LicenseType != other.LicenseType) return false;
      // The static Equals treats two null unknown-field sets as equal, so messages without unknown
      // data still compare equal.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      // Combines the field hashes with XOR, starting from 1.
      int hash = 1;
      hash ^= licensedPackageNameList_.GetHashCode();
      hash ^= licensedPackagesTypeList_.GetHashCode();
      hash ^= licensedHaspFeatureList_.GetHashCode();
      hash ^= licensedMaterialList_.GetHashCode();
      hash ^= licensedDigitalMaterialsList_.GetHashCode();
      hash ^= licensedTrayPropertiesName_.GetHashCode();
      // A zero integer or an empty string adds nothing to the hash, which matches Equals, since a
      // default value on both sides compares equal anyway.
      if (LicensedTrayPropertiesBitMask != 0) hash ^= LicensedTrayPropertiesBitMask.GetHashCode();
      if (LicensedAdditionalHostParamsList.Length != 0) hash ^= LicensedAdditionalHostParamsList.GetHashCode();
      hash ^= licensedModesListShortName_.GetHashCode();
      hash ^= licensedModesListFullName_.GetHashCode();
      hash ^= licensedModesListTag_.GetHashCode();
      if (HostName.Length != 0) hash ^= HostName.GetHashCode();
      if (PlugId.Length != 0) hash ^= PlugId.GetHashCode();
      if (PlugModel.Length != 0) hash ^= PlugModel.GetHashCode();
      if (LicenseType.Length != 0) hash ^= LicenseType.GetHashCode();
      // Unknown fields take part in the hash as they do in Equals, so equal messages still hash
      // alike.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Gives a JSON rendering meant for logs and debugging rather than for parsing.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands off to the runtime, which calls InternalWriteTo with a write context built over the
      // stream.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Fields are written in field-number order. Each repeated field writes nothing when its list
      // is empty, and otherwise writes its own tag through its codec.
      licensedPackageNameList_.WriteTo(ref output, _repeated_licensedPackageNameList_codec);
      licensedPackagesTypeList_.WriteTo(ref output, _repeated_licensedPackagesTypeList_codec);
      licensedHaspFeatureList_.WriteTo(ref output, _repeated_licensedHaspFeatureList_codec);
      licensedMaterialList_.WriteTo(ref output, _repeated_licensedMaterialList_codec);
      licensedDigitalMaterialsList_.WriteTo(ref output, _repeated_licensedDigitalMaterialsList_codec);
      licensedTrayPropertiesName_.WriteTo(ref output, _repeated_licensedTrayPropertiesName_codec);
      // Default values are left out of the output. After a round trip, a zero or an empty string
      // cannot be told apart from a field that was never set.
      if (LicensedTrayPropertiesBitMask != 0) {
        // Raw tag 56 is field 7 with wire type 0 (varint): 7<<3|0 = 56.
        output.WriteRawTag(56);
        output.WriteUInt32(LicensedTrayPropertiesBitMask);
      }
      if (LicensedAdditionalHostParamsList.Length != 0) {
        // Raw tag 66 is field 8, length-delimited: 8<<3|2 = 66; it is followed by a varint length
        // and the UTF-8 bytes.
        output.WriteRawTag(66);
        output.WriteString(LicensedAdditionalHostParamsList);
      }
      licensedModesListShortName_.WriteTo(ref output, _repeated_licensedModesListShortName_codec);
      licensedModesListFullName_.WriteTo(ref output, _repeated_licensedModesListFullName_codec);
      licensedModesListTag_.WriteTo(ref output, _repeated_licensedModesListTag_codec);
      if (HostName.Length != 0) {
        // Tags 98, 106, 114 and 122 are fields 12 to 15 with wire type 2, for example 12<<3|2 =
        // 98. Each fits in one byte because it is below 128.
        output.WriteRawTag(98);
        output.WriteString(HostName);
      }
      if (PlugId.Length != 0) {
        output.WriteRawTag(106);
        output.WriteString(PlugId);
      }
      if (PlugModel.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(PlugModel);
      }
      if (LicenseType.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(LicenseType);
      }
      // Unknown fields are written last, after all known fields, as they were read.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public int CalculateSize() {
      // Must add up exactly what InternalWriteTo writes, field for field. Any mismatch gives wrong
      // length prefixes when this message is nested or delimited.
      int size = 0;
      size += licensedPackageNameList_.CalculateSize(_repeated_licensedPackageNameList_codec);
      size += licensedPackagesTypeList_.CalculateSize(_repeated_licensedPackagesTypeList_codec);
      size += licensedHaspFeatureList_.CalculateSize(_repeated_licensedHaspFeatureList_codec);
      size += licensedMaterialList_.CalculateSize(_repeated_licensedMaterialList_codec);
      size += licensedDigitalMaterialsList_.CalculateSize(_repeated_licensedDigitalMaterialsList_codec);
      size += licensedTrayPropertiesName_.CalculateSize(_repeated_licensedTrayPropertiesName_codec);
      if (LicensedTrayPropertiesBitMask != 0) {
        // The 1 is the single-byte tag. For example, a bit mask of 300 needs a two-byte varint, so
        // it adds 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LicensedTrayPropertiesBitMask);
      }
      if (LicensedAdditionalHostParamsList.Length != 0) {
        // The string size covers the length prefix plus the UTF-8 bytes. For example, "ab" gives 1
        // + 2 = 3, so the field adds 1 + 3 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LicensedAdditionalHostParamsList);
      }
      size += licensedModesListShortName_.CalculateSize(_repeated_licensedModesListShortName_codec);
      size += licensedModesListFullName_.CalculateSize(_repeated_licensedModesListFullName_codec);
      size += licensedModesListTag_.CalculateSize(_repeated_licensedModesListTag_codec);
      if (HostName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HostName);
      }
      if (PlugId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlugId);
      }
      if (PlugModel.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PlugModel);
      }
      if (LicenseType.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(LicenseType);
      }
      if (_unknownFields != null) {
        // Adds the bytes the kept unknown fields will take when they are written last.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(MaterialsLicenseAllValuesMessage other) {
      // Merging null changes nothing.
      if (other == null) {
        return;
      }
      // Repeated fields are appended, not replaced. For example, merging ["b"] into ["a"] gives
      // ["a","b"], and duplicates are kept.
      licensedPackageNameList_.Add(other.licensedPackageNameList_);
      licensedPackagesTypeList_.Add(other.licensedPackagesTypeList_);
      licensedHaspFeatureList_.Add(other.licensedHaspFeatureList_);
      licensedMaterialList_.Add(other.licensedMaterialList_);
      licensedDigitalMaterialsList_.Add(other.licensedDigitalMaterialsList_);
      licensedTrayPropertiesName_.Add(other.licensedTrayPropertiesName_);
      // A singular field is overwritten only when the source holds a non-default value. For
      // example, if this HostName is "a" and the other's is "", the result stays "a", so a merge
      // can never clear a field.
      if (other.LicensedTrayPropertiesBitMask != 0) {
        LicensedTrayPropertiesBitMask = other.LicensedTrayPropertiesBitMask;
      }
      if (other.LicensedAdditionalHostParamsList.Length != 0) {
        LicensedAdditionalHostParamsList = other.LicensedAdditionalHostParamsList;
      }
      licensedModesListShortName_.Add(other.licensedModesListShortName_);
      licensedModesListFullName_.Add(other.licensedModesListFullName_);
      licensedModesListTag_.Add(other.licensedModesListTag_);
      if (other.HostName.Length != 0) {
        HostName = other.HostName;
      }
      if (other.PlugId.Length != 0) {
        PlugId = other.PlugId;
      }
      if (other.PlugModel.Length != 0) {
        PlugModel = other.PlugModel;
      }
      if (other.LicenseType.Length != 0) {
        LicenseType = other.LicenseType;
      }
      // Combines both unknown-field sets, creating one if this message had none.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands off to the runtime, which calls InternalMergeFrom with a parse context over the
      // stream.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order and may repeat.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag without a case, including fields from a newer schema, is kept in
            // _unknownFields rather than dropped.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            licensedPackageNameList_.AddEntriesFrom(ref input, _repeated_licensedPackageNameList_codec);
            break;
          }
          case 18: {
            licensedPackagesTypeList_.AddEntriesFrom(ref input, _repeated_licensedPackagesTypeList_codec);
            break;
          }
          // Both encodings of field 3 are accepted: 26 is the packed form (3<<3|2) and 24 is one
          // varint per element (3<<3|0). The codec reads either one and appends.
          case 26:
          case 24: {
            licensedHaspFeatureList_.AddEntriesFrom(ref input, _repeated_licensedHaspFeatureList_codec);
            break;
          }
          case 34: {
            licensedMaterialList_.AddEntriesFrom(ref input, _repeated_licensedMaterialList_codec);
            break;
          }
          case 42: {
            licensedDigitalMaterialsList_.AddEntriesFrom(ref input, _repeated_licensedDigitalMaterialsList_codec);
            break;
          }
          case 50: {
            licensedTrayPropertiesName_.AddEntriesFrom(ref input, _repeated_licensedTrayPropertiesName_codec);
            break;
          }
          case 56: {
            // A singular field that appears more than once keeps its last value, because each
            // occurrence goes through the setter again.
            LicensedTrayPropertiesBitMask = input.ReadUInt32();
            break;
          }
          case 66: {
            // Read strings go through the null-checking setters and replace any earlier value.
            // Repeated string tags instead append one entry each.
            LicensedAdditionalHostParamsList = input.ReadString();
            break;
          }
          case 74: {
            licensedModesListShortName_.AddEntriesFrom(ref input, _repeated_licensedModesListShortName_codec);
            break;
          }
          case 82: {
            licensedModesListFullName_.AddEntriesFrom(ref input, _repeated_licensedModesListFullName_codec);
            break;
          }
          case 90: {
            licensedModesListTag_.AddEntriesFrom(ref input, _repeated_licensedModesListTag_codec);
            break;
          }
          case 98: {
            // Tags 98 to 122 set the four trailing strings (fields 12 to 15). A tag with another
            // wire type for these fields does not match a case and falls to the unknown-field
            // branch.
            HostName = input.ReadString();
            break;
          }
          case 106: {
            PlugId = input.ReadString();
            break;
          }
          case 114: {
            PlugModel = input.ReadString();
            break;
          }
          case 122: {
            LicenseType = input.ReadString();
            break;
          }
        }
      }
    }
  }

  #endregion

}

#endregion Designer generated code
