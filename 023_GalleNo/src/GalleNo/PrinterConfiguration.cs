/*
 * Holds one printer configuration message and moves it to and from the protobuf wire format
 * through the Google.Protobuf buffer interfaces. Scalar strings and bools, string and sint32
 * lists, and two nested messages live in private fields. String setters reject null, and lists are
 * exposed only as mutable collections. Writing runs WriteTo → WriteRawMessage → InternalWriteTo,
 * which skips empty strings, false bools and null messages; CalculateSize must apply the same
 * skips. Reading runs through Parser or MergeFrom(CodedInputStream) into InternalMergeFrom, which
 * dispatches on each tag and keeps unrecognised ones in _unknownFields. Clone, Equals,
 * GetHashCode, MergeFrom and the write and size methods all walk the same fields, so a new field
 * needs an entry in each.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace GalleNo
{
    /// <summary>
    ///  A printer configuration, parameters that are constant for a given printer
    /// </summary>
    public sealed class PrinterConfiguration : pb::IMessage<PrinterConfiguration>
        , pb::IBufferMessage
    {
        /// <summary>
        /// One shared parser whose factory creates an empty instance. Parsing fills that instance
        /// through InternalMergeFrom, so every field starts at its default before input is read.
        /// </summary>
        private static readonly pb::MessageParser<PrinterConfiguration> _parser = new pb::MessageParser<PrinterConfiguration>(() => new PrinterConfiguration());
        /// <summary>
        /// Holds fields read with tags this class has no case for. It stays null until the first
        /// such field arrives. It is written back after all known fields, so unrecognised data
        /// survives a read-then-write round trip.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// Entry point for parsing bytes or streams into a new instance. It returns the single
        /// static parser.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pb::MessageParser<PrinterConfiguration> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public static pbr::MessageDescriptor Descriptor {
            // Finds this message's descriptor by its position, 108, in the message list of the
            // SolvatoMessagesReflection file descriptor. Reflection-based code, such as the JSON
            // formatter used by ToString, reads field names from it.
            get { return global::GalleNo.SolvatoMessagesReflection.Descriptor.MessageTypes[108]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
            // Explicit IMessage member, so callers holding the interface see the same static
            // descriptor.
            get { return Descriptor; }
        }

        /// <summary>
        /// Field number for the "ShareFolderPath" field.
        /// </summary>
        public const int ShareFolderPathFieldNumber = 1;
        /// <summary>
        /// Starts as the empty string rather than null. Throughout the class, an empty string
        /// counts as unset: it is not written, not sized, not hashed and not copied by MergeFrom.
        /// </summary>
        private string shareFolderPath_ = "";

        /// <summary>
        /// Field number for the "MaintenanceOperations" field.
        /// </summary>
        public const int MaintenanceOperationsFieldNumber = 2;
        /// <summary>
        /// Codec for field 2. Its tag 18 is (2 &lt;&lt; 3) | 2, meaning field number 2 with wire
        /// type 2 (length-delimited). Each string is therefore written as its own tagged,
        /// length-prefixed entry.
        /// </summary>
        private static readonly pb::FieldCodec<string> _repeated_maintenanceOperations_codec
            = pb::FieldCodec.ForString(18);
        /// <summary>
        /// The field is readonly, so only a constructor can replace the list. Callers change its
        /// contents through MaintenanceOperations.
        /// </summary>
        private readonly pbc::RepeatedField<string> maintenanceOperations_ = new pbc::RepeatedField<string>();

        /// <summary>
        /// Field number for the "LicensedPackages" field.
        /// </summary>
        public const int LicensedPackagesFieldNumber = 3;
        /// <summary>
        /// Tag 26 = (3 &lt;&lt; 3) | 2: field 3, length-delimited, one entry per string.
        /// </summary>
        private static readonly pb::FieldCodec<string> _repeated_licensedPackages_codec
            = pb::FieldCodec.ForString(26);
        private readonly pbc::RepeatedField<string> licensedPackages_ = new pbc::RepeatedField<string>();

        /// <summary>
        /// Field number for the "LicensedMaterials" field.
        /// </summary>
        public const int LicensedMaterialsFieldNumber = 4;
        /// <summary>
        /// Tag 34 = (4 &lt;&lt; 3) | 2: field 4, length-delimited, one entry per string.
        /// </summary>
        private static readonly pb::FieldCodec<string> _repeated_licensedMaterials_codec
            = pb::FieldCodec.ForString(34);
        private readonly pbc::RepeatedField<string> licensedMaterials_ = new pbc::RepeatedField<string>();

        /// <summary>
        /// Field number for the "LicensedMaterialsInfo" field.
        /// </summary>
        public const int LicensedMaterialsInfoFieldNumber = 5;
        /// <summary>
        /// Message codec with tag 42 = (5 &lt;&lt; 3) | 2. Each incoming element is parsed with
        /// LicensedMaterialsInfo.Parser into a new instance before being appended.
        /// </summary>
        private static readonly pb::FieldCodec<global::GalleNo.LicensedMaterialsInfo> _repeated_licensedMaterialsInfo_codec
            = pb::FieldCodec.ForMessage(42, global::GalleNo.LicensedMaterialsInfo.Parser);
        private readonly pbc::RepeatedField<global::GalleNo.LicensedMaterialsInfo> licensedMaterialsInfo_ = new pbc::RepeatedField<global::GalleNo.LicensedMaterialsInfo>();

        /// <summary>
        /// Field number for the "LicensedTrayProperties" field.
        /// </summary>
        public const int LicensedTrayPropertiesFieldNumber = 6;
        /// <summary>
        /// Tag 50 = (6 &lt;&lt; 3) | 2: field 6, one entry per string.
        /// </summary>
        private static readonly pb::FieldCodec<string> _repeated_licensedTrayProperties_codec
            = pb::FieldCodec.ForString(50);
        private readonly pbc::RepeatedField<string> licensedTrayProperties_ = new pbc::RepeatedField<string>();

        /// <summary>
        /// Field number for the "LicensedModes" field.
        /// </summary>
        public const int LicensedModesFieldNumber = 7;
        /// <summary>
        /// Tag 58 = (7 &lt;&lt; 3) | 2: field 7, one entry per string.
        /// </summary>
        private static readonly pb::FieldCodec<string> _repeated_licensedModes_codec
            = pb::FieldCodec.ForString(58);
        private readonly pbc::RepeatedField<string> licensedModes_ = new pbc::RepeatedField<string>();

        /// <summary>
        /// Field number for the "DongleInfo" field.
        /// </summary>
        public const int DongleInfoFieldNumber = 8;
        /// <summary>
        /// Null means the nested message is absent. Unlike the strings it has no empty default, so
        /// every method checks for null before using it.
        /// </summary>
        private global::GalleNo.LicenseDongle dongleInfo_;

        /// <summary>
        /// Field number for the "PrinterSerialNumber" field.
        /// </summary>
        public const int PrinterSerialNumberFieldNumber = 9;
        /// <summary>
        /// Field 9. Its one-byte tag 74 = (9 &lt;&lt; 3) | 2 is used by the write, size and read
        /// code below.
        /// </summary>
        private string printerSerialNumber_ = "";

        /// <summary>
        /// Field number for the "CycloneVersion" field.
        /// </summary>
        public const int CycloneVersionFieldNumber = 10;
        private string cycloneVersion_ = "";

        /// <summary>
        /// Field number for the "SolvatoModel" field.
        /// </summary>
        public const int SolvatoModelFieldNumber = 11;
        private string solvatoModel_ = "";

        /// <summary>
        /// Field number for the "FWVersion" field.
        /// </summary>
        public const int FwVersionFieldNumber = 12;
        private string fwVersion_ = "";

        /// <summary>
        /// Field number for the "FPGAVersion" field.
        /// </summary>
        public const int FpgaVersionFieldNumber = 13;
        private string fpgaVersion_ = "";

        /// <summary>
        /// Field number for the "ExpansionBoardVersion" field.
        /// </summary>
        public const int ExpansionBoardVersionFieldNumber = 14;
        private string expansionBoardVersion_ = "";

        /// <summary>
        /// Field number for the "HeadBoardVersion" field.
        /// </summary>
        public const int HeadBoardVersionFieldNumber = 15;
        private string headBoardVersion_ = "";

        /// <summary>
        /// Field number for the "CurrentLanguage" field.
        /// </summary>
        public const int CurrentLanguageFieldNumber = 16;
        /// <summary>
        /// From field 16 on, tags no longer fit in one varint byte. This field and the later ones
        /// cost two tag bytes when written and sized.
        /// </summary>
        private string currentLanguage_ = "";

        /// <summary>
        /// Field number for the "TMBVersion" field.
        /// </summary>
        public const int TmbVersionFieldNumber = 17;
        private string tmbVersion_ = "";

        /// <summary>
        /// Field number for the "ProAeroIsInstalled" field.
        /// </summary>
        public const int ProAeroIsInstalledFieldNumber = 18;
        /// <summary>
        /// False is the default and counts as unset. It is not written, hashed or copied by
        /// MergeFrom, so only true ever reaches the wire.
        /// </summary>
        private bool proAeroIsInstalled_;

        /// <summary>
        /// Field number for the "IsInitialPrinterSetupWizardEnable" field.
        /// </summary>
        public const int IsInitialPrinterSetupWizardEnableFieldNumber = 19;
        private bool isInitialPrinterSetupWizardEnable_;

        /// <summary>
        /// Field number for the "DaughterBoardVersion" field.
        /// </summary>
        public const int DaughterBoardVersionFieldNumber = 20;
        private string daughterBoardVersion_ = "";

        /// <summary>
        /// Field number for the "MainBoardHardwareRevision" field.
        /// </summary>
        public const int MainBoardHardwareRevisionFieldNumber = 21;
        private string mainBoardHardwareRevision_ = "";

        /// <summary>
        /// Field number for the "HeadBoardAssemblyVersion" field.
        /// </summary>
        public const int HeadBoardAssemblyVersionFieldNumber = 22;
        private string headBoardAssemblyVersion_ = "";

        /// <summary>
        /// Field number for the "SupportedModes" field.
        /// </summary>
        public const int SupportedModesFieldNumber = 23;
        /// <summary>
        /// sint32 codec, which zigzag-encodes values so small negative numbers stay short. Tag 186
        /// = (23 &lt;&lt; 3) | 2 selects the packed form: all values go in one length-delimited
        /// block.
        /// </summary>
        private static readonly pb::FieldCodec<int> _repeated_supportedModes_codec
            = pb::FieldCodec.ForSInt32(186);
        private readonly pbc::RepeatedField<int> supportedModes_ = new pbc::RepeatedField<int>();

        /// <summary>
        /// Field number for the "CustomerSupportPortal" field.
        /// </summary>
        public const int CustomerSupportPortalFieldNumber = 24;
        private string customerSupportPortal_ = "";

        /// <summary>
        /// Field number for the "CurrentSupportedModes" field.
        /// </summary>
        public const int CurrentSupportedModesFieldNumber = 25;
        /// <summary>
        /// Same layout as SupportedModes, but for field 25. Tag 202 = (25 &lt;&lt; 3) | 2 selects
        /// packed sint32 values.
        /// </summary>
        private static readonly pb::FieldCodec<int> _repeated_currentSupportedModes_codec
            = pb::FieldCodec.ForSInt32(202);
        private readonly pbc::RepeatedField<int> currentSupportedModes_ = new pbc::RepeatedField<int>();

        /// <summary>
        /// Field number for the "HardwareInfo" field.
        /// </summary>
        public const int HardwareInfoFieldNumber = 26;
        /// <summary>
        /// Null when absent, like dongleInfo_. Field number 26 gives it a two-byte tag.
        /// </summary>
        private global::GalleNo.HardwareInformation hardwareInfo_;

        /// <summary>
        /// Leaves every string empty, both bools false, all lists empty and both nested messages
        /// null.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public PrinterConfiguration() {
        }

        /// <summary>
        /// Makes a deep copy. Lists and nested messages are cloned, so later changes to the copy
        /// never reach other. Strings are assigned directly because .NET strings are immutable. A
        /// null other throws NullReferenceException on the first field access.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public PrinterConfiguration(PrinterConfiguration other) : this() {
            shareFolderPath_ = other.shareFolderPath_;
            // RepeatedField.Clone gives a new list. For LicensedMaterialsInfo, each element
            // message is cloned as well.
            maintenanceOperations_ = other.maintenanceOperations_.Clone();
            licensedPackages_ = other.licensedPackages_.Clone();
            licensedMaterials_ = other.licensedMaterials_.Clone();
            licensedMaterialsInfo_ = other.licensedMaterialsInfo_.Clone();
            licensedTrayProperties_ = other.licensedTrayProperties_.Clone();
            licensedModes_ = other.licensedModes_.Clone();
            // A null nested message stays null in the copy rather than becoming an empty instance,
            // so Equals and the written bytes match the source.
            dongleInfo_ = other.dongleInfo_ != null ? other.dongleInfo_.Clone() : null;
            printerSerialNumber_ = other.printerSerialNumber_;
            cycloneVersion_ = other.cycloneVersion_;
            solvatoModel_ = other.solvatoModel_;
            fwVersion_ = other.fwVersion_;
            fpgaVersion_ = other.fpgaVersion_;
            expansionBoardVersion_ = other.expansionBoardVersion_;
            headBoardVersion_ = other.headBoardVersion_;
            currentLanguage_ = other.currentLanguage_;
            tmbVersion_ = other.tmbVersion_;
            // Bools are value types and are copied as is.
            proAeroIsInstalled_ = other.proAeroIsInstalled_;
            isInitialPrinterSetupWizardEnable_ = other.isInitialPrinterSetupWizardEnable_;
            daughterBoardVersion_ = other.daughterBoardVersion_;
            mainBoardHardwareRevision_ = other.mainBoardHardwareRevision_;
            headBoardAssemblyVersion_ = other.headBoardAssemblyVersion_;
            // The int lists are cloned like the string lists, so appending to the copy's modes
            // leaves the source unchanged.
            supportedModes_ = other.supportedModes_.Clone();
            customerSupportPortal_ = other.customerSupportPortal_;
            currentSupportedModes_ = other.currentSupportedModes_.Clone();
            hardwareInfo_ = other.hardwareInfo_ != null ? other.hardwareInfo_.Clone() : null;
            // Unknown fields are copied too, so a clone writes the same bytes as its source,
            // unrecognised data included.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public PrinterConfiguration Clone() {
            // Goes through the copy constructor. The result shares no list or nested message with
            // this instance.
            return new PrinterConfiguration(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ShareFolderPath {
            get { return shareFolderPath_; }
            set {
                // CheckNotNull throws ArgumentNullException for null. These string fields are
                // therefore never null, and the Length checks in the other methods cannot fail.
                // Assign "" to clear a field.
                shareFolderPath_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<string> MaintenanceOperations {
            // Getter only: the list can be edited in place but never replaced, and it is never
            // null.
            get { return maintenanceOperations_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<string> LicensedPackages {
            get { return licensedPackages_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<string> LicensedMaterials {
            get { return licensedMaterials_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<global::GalleNo.LicensedMaterialsInfo> LicensedMaterialsInfo {
            // Each entry is written under its own tag 42 with a length prefix, so order is kept on
            // the wire.
            get { return licensedMaterialsInfo_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<string> LicensedTrayProperties {
            get { return licensedTrayProperties_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<string> LicensedModes {
            get { return licensedModes_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::GalleNo.LicenseDongle DongleInfo {
            get { return dongleInfo_; }
            set {
                // No null check here. Assigning null removes the nested message, which is then
                // neither written, sized nor hashed.
                dongleInfo_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string PrinterSerialNumber {
            get { return printerSerialNumber_; }
            set {
                // Same null rule as every string setter: null throws, and "" means unset.
                printerSerialNumber_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string CycloneVersion {
            get { return cycloneVersion_; }
            set {
                cycloneVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string SolvatoModel {
            get { return solvatoModel_; }
            set {
                solvatoModel_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string FwVersion {
            get { return fwVersion_; }
            set {
                fwVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string FpgaVersion {
            get { return fpgaVersion_; }
            set {
                fpgaVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string ExpansionBoardVersion {
            get { return expansionBoardVersion_; }
            set {
                expansionBoardVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string HeadBoardVersion {
            get { return headBoardVersion_; }
            set {
                headBoardVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string CurrentLanguage {
            get { return currentLanguage_; }
            set {
                currentLanguage_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string TmbVersion {
            get { return tmbVersion_; }
            set {
                tmbVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool ProAeroIsInstalled {
            get { return proAeroIsInstalled_; }
            set {
                proAeroIsInstalled_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool IsInitialPrinterSetupWizardEnable {
            get { return isInitialPrinterSetupWizardEnable_; }
            set {
                // No validation. False and unset are the same state for this field.
                isInitialPrinterSetupWizardEnable_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string DaughterBoardVersion {
            get { return daughterBoardVersion_; }
            set {
                daughterBoardVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string MainBoardHardwareRevision {
            get { return mainBoardHardwareRevision_; }
            set {
                mainBoardHardwareRevision_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string HeadBoardAssemblyVersion {
            get { return headBoardAssemblyVersion_; }
            set {
                headBoardAssemblyVersion_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<int> SupportedModes {
            // Holds raw ints, which the codec zigzag-encodes on write. For example, -1 becomes 1
            // and costs one byte instead of the ten a plain negative int32 varint takes.
            get { return supportedModes_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public string CustomerSupportPortal {
            get { return customerSupportPortal_; }
            set {
                customerSupportPortal_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public pbc::RepeatedField<int> CurrentSupportedModes {
            // A separate list from SupportedModes. Both lists are appended to on merge and
            // compared in order by Equals.
            get { return currentSupportedModes_; }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public global::GalleNo.HardwareInformation HardwareInfo {
            get { return hardwareInfo_; }
            set {
                // Same null rule as DongleInfo: null clears the nested message.
                hardwareInfo_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override bool Equals(object other) {
            // Any object that is not a PrinterConfiguration, including null, falls through to the
            // typed overload as null and gives false.
            return Equals(other as PrinterConfiguration);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public bool Equals(PrinterConfiguration other) {
            // Null is never equal, and the same reference is equal without comparing any fields.
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // Strings compare by value with !=, which in C# is ordinal and case-sensitive.
            if (ShareFolderPath != other.ShareFolderPath) return false;
            // RepeatedField.Equals compares elements pairwise in order. The same items in a
            // different order make the messages unequal.
            if(!maintenanceOperations_.Equals(other.maintenanceOperations_)) return false;
            if(!licensedPackages_.Equals(other.licensedPackages_)) return false;
            if(!licensedMaterials_.Equals(other.licensedMaterials_)) return false;
            if(!licensedMaterialsInfo_.Equals(other.licensedMaterialsInfo_)) return false;
            if(!licensedTrayProperties_.Equals(other.licensedTrayProperties_)) return false;
            if(!licensedModes_.Equals(other.licensedModes_)) return false;
            // object.Equals treats two nulls as equal and otherwise calls LicenseDongle's own
            // Equals. A null and an empty instance are therefore not equal.
            if (!object.Equals(DongleInfo, other.DongleInfo)) return false;
            if (PrinterSerialNumber != other.PrinterSerialNumber) return false;
            if (CycloneVersion != other.CycloneVersion) return false;
            if (SolvatoModel != other.SolvatoModel) return false;
            if (FwVersion != other.FwVersion) return false;
            if (FpgaVersion != other.FpgaVersion) return false;
            if (ExpansionBoardVersion != other.ExpansionBoardVersion) return false;
            if (HeadBoardVersion != other.HeadBoardVersion) return false;
            if (CurrentLanguage != other.CurrentLanguage) return false;
            if (TmbVersion != other.TmbVersion) return false;
            // Plain value comparison; false and unset cannot be told apart.
            if (ProAeroIsInstalled != other.ProAeroIsInstalled) return false;
            if (IsInitialPrinterSetupWizardEnable != other.IsInitialPrinterSetupWizardEnable) return false;
            if (DaughterBoardVersion != other.DaughterBoardVersion) return false;
            if (MainBoardHardwareRevision != other.MainBoardHardwareRevision) return false;
            if (HeadBoardAssemblyVersion != other.HeadBoardAssemblyVersion) return false;
            // The int lists are also compared in order, element by element.
            if(!supportedModes_.Equals(other.supportedModes_)) return false;
            if (CustomerSupportPortal != other.CustomerSupportPortal) return false;
            if(!currentSupportedModes_.Equals(other.currentSupportedModes_)) return false;
            if (!object.Equals(HardwareInfo, other.HardwareInfo)) return false;
            // Unknown fields take part as well, so two messages that differ only in unrecognised
            // data are unequal.
            return Equals(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override int GetHashCode() {
            // Starts at 1 and XORs in each field's hash. Default strings, false bools and null
            // messages are skipped, which keeps the hash consistent with Equals.
            int hash = 1;
            if (ShareFolderPath.Length != 0) hash ^= ShareFolderPath.GetHashCode();
            // Lists are hashed even when empty, and their hash is built from their elements.
            hash ^= maintenanceOperations_.GetHashCode();
            hash ^= licensedPackages_.GetHashCode();
            hash ^= licensedMaterials_.GetHashCode();
            hash ^= licensedMaterialsInfo_.GetHashCode();
            hash ^= licensedTrayProperties_.GetHashCode();
            hash ^= licensedModes_.GetHashCode();
            // Tests the backing field for null before hashing the nested message.
            if (dongleInfo_ != null) hash ^= DongleInfo.GetHashCode();
            if (PrinterSerialNumber.Length != 0) hash ^= PrinterSerialNumber.GetHashCode();
            if (CycloneVersion.Length != 0) hash ^= CycloneVersion.GetHashCode();
            if (SolvatoModel.Length != 0) hash ^= SolvatoModel.GetHashCode();
            if (FwVersion.Length != 0) hash ^= FwVersion.GetHashCode();
            if (FpgaVersion.Length != 0) hash ^= FpgaVersion.GetHashCode();
            if (ExpansionBoardVersion.Length != 0) hash ^= ExpansionBoardVersion.GetHashCode();
            if (HeadBoardVersion.Length != 0) hash ^= HeadBoardVersion.GetHashCode();
            if (CurrentLanguage.Length != 0) hash ^= CurrentLanguage.GetHashCode();
            if (TmbVersion.Length != 0) hash ^= TmbVersion.GetHashCode();
            // Only true adds to the hash, matching the rule that false counts as unset.
            if (ProAeroIsInstalled != false) hash ^= ProAeroIsInstalled.GetHashCode();
            if (IsInitialPrinterSetupWizardEnable != false) hash ^= IsInitialPrinterSetupWizardEnable.GetHashCode();
            if (DaughterBoardVersion.Length != 0) hash ^= DaughterBoardVersion.GetHashCode();
            if (MainBoardHardwareRevision.Length != 0) hash ^= MainBoardHardwareRevision.GetHashCode();
            if (HeadBoardAssemblyVersion.Length != 0) hash ^= HeadBoardAssemblyVersion.GetHashCode();
            hash ^= supportedModes_.GetHashCode();
            if (CustomerSupportPortal.Length != 0) hash ^= CustomerSupportPortal.GetHashCode();
            hash ^= currentSupportedModes_.GetHashCode();
            if (hardwareInfo_ != null) hash ^= HardwareInfo.GetHashCode();
            // Unknown fields are hashed only once any have been read or merged.
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public override string ToString() {
            // Returns a JSON rendering of the message, built from the descriptor's field names.
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void WriteTo(pb::CodedOutputStream output) {
            // WriteRawMessage wraps the stream in a WriteContext and calls back into
            // InternalWriteTo below, so all field writing happens there.
            output.WriteRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            // Emits fields in ascending field-number order and skips defaults. Tag 10 = (1 << 3) |
            // 2 marks a length-delimited string, and CalculateSize counts it as one tag byte.
            if (ShareFolderPath.Length != 0) {
                output.WriteRawTag(10);
                output.WriteString(ShareFolderPath);
            }
            // Each repeated field writes nothing when empty. A string list writes its tag and then
            // the string for each element.
            maintenanceOperations_.WriteTo(ref output, _repeated_maintenanceOperations_codec);
            licensedPackages_.WriteTo(ref output, _repeated_licensedPackages_codec);
            licensedMaterials_.WriteTo(ref output, _repeated_licensedMaterials_codec);
            licensedMaterialsInfo_.WriteTo(ref output, _repeated_licensedMaterialsInfo_codec);
            licensedTrayProperties_.WriteTo(ref output, _repeated_licensedTrayProperties_codec);
            licensedModes_.WriteTo(ref output, _repeated_licensedModes_codec);
            if (dongleInfo_ != null) {
                // Tag 66 = (8 << 3) | 2. WriteMessage writes the nested message's length and then
                // its bytes.
                output.WriteRawTag(66);
                output.WriteMessage(DongleInfo);
            }
            if (PrinterSerialNumber.Length != 0) {
                // Tag 74 = (9 << 3) | 2. The other single-byte string tags through 122 follow the
                // same pattern for fields 10 to 15.
                output.WriteRawTag(74);
                output.WriteString(PrinterSerialNumber);
            }
            if (CycloneVersion.Length != 0) {
                output.WriteRawTag(82);
                output.WriteString(CycloneVersion);
            }
            if (SolvatoModel.Length != 0) {
                output.WriteRawTag(90);
                output.WriteString(SolvatoModel);
            }
            if (FwVersion.Length != 0) {
                output.WriteRawTag(98);
                output.WriteString(FwVersion);
            }
            if (FpgaVersion.Length != 0) {
                output.WriteRawTag(106);
                output.WriteString(FpgaVersion);
            }
            if (ExpansionBoardVersion.Length != 0) {
                output.WriteRawTag(114);
                output.WriteString(ExpansionBoardVersion);
            }
            if (HeadBoardVersion.Length != 0) {
                output.WriteRawTag(122);
                output.WriteString(HeadBoardVersion);
            }
            if (CurrentLanguage.Length != 0) {
                // Field 16's tag is 130 = (16 << 3) | 2. As a varint this needs two bytes: 0x82,
                // which is 130, then 0x01. That is why WriteRawTag takes two arguments here.
                output.WriteRawTag(130, 1);
                output.WriteString(CurrentLanguage);
            }
            if (TmbVersion.Length != 0) {
                output.WriteRawTag(138, 1);
                output.WriteString(TmbVersion);
            }
            if (ProAeroIsInstalled != false) {
                // Tag 144 = (18 << 3) | 0, the varint wire type. Only true is written, as the
                // single byte 1.
                output.WriteRawTag(144, 1);
                output.WriteBool(ProAeroIsInstalled);
            }
            if (IsInitialPrinterSetupWizardEnable != false) {
                // Tag 152 = (19 << 3) | 0, written as bytes 152, 1, and again only when true.
                output.WriteRawTag(152, 1);
                output.WriteBool(IsInitialPrinterSetupWizardEnable);
            }
            if (DaughterBoardVersion.Length != 0) {
                output.WriteRawTag(162, 1);
                output.WriteString(DaughterBoardVersion);
            }
            if (MainBoardHardwareRevision.Length != 0) {
                output.WriteRawTag(170, 1);
                output.WriteString(MainBoardHardwareRevision);
            }
            if (HeadBoardAssemblyVersion.Length != 0) {
                output.WriteRawTag(178, 1);
                output.WriteString(HeadBoardAssemblyVersion);
            }
            // Packed write: one tag 186, a length, then the zigzag varints of all values. An empty
            // list writes nothing, not even the tag.
            supportedModes_.WriteTo(ref output, _repeated_supportedModes_codec);
            if (CustomerSupportPortal.Length != 0) {
                output.WriteRawTag(194, 1);
                output.WriteString(CustomerSupportPortal);
            }
            // Packed write of field 25 under tag 202, skipped entirely when the list is empty.
            currentSupportedModes_.WriteTo(ref output, _repeated_currentSupportedModes_codec);
            if (hardwareInfo_ != null) {
                // Tag 210 = (26 << 3) | 2, written as the bytes 210, 1.
                output.WriteRawTag(210, 1);
                output.WriteMessage(HardwareInfo);
            }
            // Unknown fields are written last, after all known ones, in the order they were read.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public int CalculateSize() {
            // Must total exactly the bytes InternalWriteTo emits, because nested writes use it as
            // the length prefix. Any change to one method needs the same change in the other.
            int size = 0;
            if (ShareFolderPath.Length != 0) {
                // One tag byte plus ComputeStringSize, which counts the length prefix and the
                // UTF-8 bytes. For example, "ab" gives 1 + (1 + 2) = 4.
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ShareFolderPath);
            }
            size += maintenanceOperations_.CalculateSize(_repeated_maintenanceOperations_codec);
            size += licensedPackages_.CalculateSize(_repeated_licensedPackages_codec);
            size += licensedMaterials_.CalculateSize(_repeated_licensedMaterials_codec);
            size += licensedMaterialsInfo_.CalculateSize(_repeated_licensedMaterialsInfo_codec);
            size += licensedTrayProperties_.CalculateSize(_repeated_licensedTrayProperties_codec);
            size += licensedModes_.CalculateSize(_repeated_licensedModes_codec);
            if (dongleInfo_ != null) {
                // One tag byte plus the nested message's length prefix and body.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DongleInfo);
            }
            if (PrinterSerialNumber.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(PrinterSerialNumber);
            }
            if (CycloneVersion.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(CycloneVersion);
            }
            if (SolvatoModel.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(SolvatoModel);
            }
            if (FwVersion.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(FwVersion);
            }
            if (FpgaVersion.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(FpgaVersion);
            }
            if (ExpansionBoardVersion.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(ExpansionBoardVersion);
            }
            if (HeadBoardVersion.Length != 0) {
                size += 1 + pb::CodedOutputStream.ComputeStringSize(HeadBoardVersion);
            }
            if (CurrentLanguage.Length != 0) {
                // Two tag bytes from field 16 on, matching the WriteRawTag(130, 1) call above.
                size += 2 + pb::CodedOutputStream.ComputeStringSize(CurrentLanguage);
            }
            if (TmbVersion.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(TmbVersion);
            }
            if (ProAeroIsInstalled != false) {
                // Two tag bytes plus one byte for the bool value.
                size += 2 + 1;
            }
            if (IsInitialPrinterSetupWizardEnable != false) {
                size += 2 + 1;
            }
            if (DaughterBoardVersion.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(DaughterBoardVersion);
            }
            if (MainBoardHardwareRevision.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(MainBoardHardwareRevision);
            }
            if (HeadBoardAssemblyVersion.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(HeadBoardAssemblyVersion);
            }
            // Counts the packed tag, the length prefix and the zigzag varints. An empty list adds
            // 0.
            size += supportedModes_.CalculateSize(_repeated_supportedModes_codec);
            if (CustomerSupportPortal.Length != 0) {
                size += 2 + pb::CodedOutputStream.ComputeStringSize(CustomerSupportPortal);
            }
            size += currentSupportedModes_.CalculateSize(_repeated_currentSupportedModes_codec);
            if (hardwareInfo_ != null) {
                // Two tag bytes for field 26, plus the nested message's length prefix and body.
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(HardwareInfo);
            }
            if (_unknownFields != null) {
                // Adds the exact byte size of the unknown fields that InternalWriteTo writes back.
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(PrinterConfiguration other) {
            // Merging null changes nothing.
            if (other == null) {
                return;
            }
            // A scalar is copied only when other's value is not the default. Merging can overwrite
            // a value but never clear it: an empty string or false in other leaves this side as it
            // was.
            if (other.ShareFolderPath.Length != 0) {
                ShareFolderPath = other.ShareFolderPath;
            }
            // Lists are appended, not replaced, and duplicates are kept. For example, merging
            // ["a"] into ["a"] gives ["a", "a"].
            maintenanceOperations_.Add(other.maintenanceOperations_);
            licensedPackages_.Add(other.licensedPackages_);
            licensedMaterials_.Add(other.licensedMaterials_);
            licensedMaterialsInfo_.Add(other.licensedMaterialsInfo_);
            licensedTrayProperties_.Add(other.licensedTrayProperties_);
            licensedModes_.Add(other.licensedModes_);
            // Nested messages are merged field by field rather than replaced. An empty instance is
            // created first when this side has none, so after the merge DongleInfo is non-null
            // whenever other's was non-null.
            if (other.dongleInfo_ != null) {
                if (dongleInfo_ == null) {
                    DongleInfo = new global::GalleNo.LicenseDongle();
                }
                DongleInfo.MergeFrom(other.DongleInfo);
            }
            if (other.PrinterSerialNumber.Length != 0) {
                // Goes through the property setter; the Length test above already rules out an
                // empty value.
                PrinterSerialNumber = other.PrinterSerialNumber;
            }
            if (other.CycloneVersion.Length != 0) {
                CycloneVersion = other.CycloneVersion;
            }
            if (other.SolvatoModel.Length != 0) {
                SolvatoModel = other.SolvatoModel;
            }
            if (other.FwVersion.Length != 0) {
                FwVersion = other.FwVersion;
            }
            if (other.FpgaVersion.Length != 0) {
                FpgaVersion = other.FpgaVersion;
            }
            if (other.ExpansionBoardVersion.Length != 0) {
                ExpansionBoardVersion = other.ExpansionBoardVersion;
            }
            if (other.HeadBoardVersion.Length != 0) {
                HeadBoardVersion = other.HeadBoardVersion;
            }
            if (other.CurrentLanguage.Length != 0) {
                CurrentLanguage = other.CurrentLanguage;
            }
            if (other.TmbVersion.Length != 0) {
                TmbVersion = other.TmbVersion;
            }
            if (other.ProAeroIsInstalled != false) {
                // Can only set true, because a false in other is skipped by the test above.
                ProAeroIsInstalled = other.ProAeroIsInstalled;
            }
            if (other.IsInitialPrinterSetupWizardEnable != false) {
                IsInitialPrinterSetupWizardEnable = other.IsInitialPrinterSetupWizardEnable;
            }
            if (other.DaughterBoardVersion.Length != 0) {
                DaughterBoardVersion = other.DaughterBoardVersion;
            }
            if (other.MainBoardHardwareRevision.Length != 0) {
                MainBoardHardwareRevision = other.MainBoardHardwareRevision;
            }
            if (other.HeadBoardAssemblyVersion.Length != 0) {
                HeadBoardAssemblyVersion = other.HeadBoardAssemblyVersion;
            }
            // Modes from other are appended after this side's own, keeping both sets of
            // duplicates.
            supportedModes_.Add(other.supportedModes_);
            if (other.CustomerSupportPortal.Length != 0) {
                CustomerSupportPortal = other.CustomerSupportPortal;
            }
            currentSupportedModes_.Add(other.currentSupportedModes_);
            // Same create-then-merge rule as DongleInfo.
            if (other.hardwareInfo_ != null) {
                if (hardwareInfo_ == null) {
                    HardwareInfo = new global::GalleNo.HardwareInformation();
                }
                HardwareInfo.MergeFrom(other.HardwareInfo);
            }
            // Unknown fields from other are added to this side's set, which is created if it is
            // still null.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        public void MergeFrom(pb::CodedInputStream input) {
            // ReadRawMessage sets up a ParseContext and calls InternalMergeFrom. Input is merged
            // into the current values rather than into a fresh message.
            input.ReadRawMessage(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCode]
        [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // Reads tags until ReadTag returns 0 at the end of input. Each tag is (field number <<
            // 3) | wire type.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                default:
                    // Tags with no case, including a known field number with an unexpected wire
                    // type, are stored in _unknownFields instead of causing an error.
                    _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                    break;
                case 10: {
                    // A scalar field that appears more than once keeps the last value read.
                    ShareFolderPath = input.ReadString();
                    break;
                }
                case 18: {
                    // Each tag 18 adds one string, so repeated occurrences keep appending to the
                    // list.
                    maintenanceOperations_.AddEntriesFrom(ref input, _repeated_maintenanceOperations_codec);
                    break;
                }
                case 26: {
                    licensedPackages_.AddEntriesFrom(ref input, _repeated_licensedPackages_codec);
                    break;
                }
                case 34: {
                    licensedMaterials_.AddEntriesFrom(ref input, _repeated_licensedMaterials_codec);
                    break;
                }
                case 42: {
                    licensedMaterialsInfo_.AddEntriesFrom(ref input, _repeated_licensedMaterialsInfo_codec);
                    break;
                }
                case 50: {
                    licensedTrayProperties_.AddEntriesFrom(ref input, _repeated_licensedTrayProperties_codec);
                    break;
                }
                case 58: {
                    licensedModes_.AddEntriesFrom(ref input, _repeated_licensedModes_codec);
                    break;
                }
                case 66: {
                    // A second tag 66 merges into the existing instance instead of replacing it,
                    // the same rule MergeFrom(PrinterConfiguration) follows.
                    if (dongleInfo_ == null) {
                        DongleInfo = new global::GalleNo.LicenseDongle();
                    }
                    input.ReadMessage(DongleInfo);
                    break;
                }
                case 74: {
                    PrinterSerialNumber = input.ReadString();
                    break;
                }
                case 82: {
                    CycloneVersion = input.ReadString();
                    break;
                }
                case 90: {
                    SolvatoModel = input.ReadString();
                    break;
                }
                case 98: {
                    FwVersion = input.ReadString();
                    break;
                }
                case 106: {
                    FpgaVersion = input.ReadString();
                    break;
                }
                case 114: {
                    ExpansionBoardVersion = input.ReadString();
                    break;
                }
                case 122: {
                    HeadBoardVersion = input.ReadString();
                    break;
                }
                case 130: {
                    // ReadTag decodes the two bytes 130, 1 back to the single value 130, so one
                    // case covers field 16.
                    CurrentLanguage = input.ReadString();
                    break;
                }
                case 138: {
                    TmbVersion = input.ReadString();
                    break;
                }
                case 144: {
                    // Tag 144 is field 18 with the varint wire type. Reading false still assigns
                    // it.
                    ProAeroIsInstalled = input.ReadBool();
                    break;
                }
                case 152: {
                    IsInitialPrinterSetupWizardEnable = input.ReadBool();
                    break;
                }
                case 162: {
                    DaughterBoardVersion = input.ReadString();
                    break;
                }
                case 170: {
                    MainBoardHardwareRevision = input.ReadString();
                    break;
                }
                case 178: {
                    HeadBoardAssemblyVersion = input.ReadString();
                    break;
                }
                // Both encodings of field 23 are accepted: 186 for a packed block and 184 = (23 <<
                // 3) | 0 for one unpacked varint per tag. AddEntriesFrom handles either form.
                case 186:
                case 184: {
                    supportedModes_.AddEntriesFrom(ref input, _repeated_supportedModes_codec);
                    break;
                }
                case 194: {
                    // Tag 194 = (24 << 3) | 2, a two-byte tag on the wire.
                    CustomerSupportPortal = input.ReadString();
                    break;
                }
                // Same dual handling for field 25: 202 for packed and 200 for unpacked.
                case 202:
                case 200: {
                    currentSupportedModes_.AddEntriesFrom(ref input, _repeated_currentSupportedModes_codec);
                    break;
                }
                case 210: {
                    // Creates the nested message on first sight, and later occurrences merge into
                    // it.
                    if (hardwareInfo_ == null) {
                        HardwareInfo = new global::GalleNo.HardwareInformation();
                    }
                    input.ReadMessage(HardwareInfo);
                    break;
                }
            }
            }
        }
    }
}

#endregion Designer generated code
