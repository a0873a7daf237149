/*
 * Holds one job record (ids, names, status strings, times, slice counters, flags and three lists
 * of material messages) as a Protocol Buffers message and converts it to and from the binary wire
 * format. InternalWriteTo and CalculateSize walk the same private fields in field-number order,
 * skip any value equal to its default, and must stay in step with each other. InternalMergeFrom
 * reads tags from a stream and routes each one to a setter or list. MergeFrom(JobData) overlays
 * one instance onto another. Fields this class does not know are kept in an unknown-field set and
 * written back out, so they survive a round trip.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace GalleNo {
    /// <summary>
    /// Implements the Protocol Buffers message interfaces so the library's parser, writer, JSON
    /// formatter and cloning helpers can handle it; IBufferMessage supplies the ref-context read
    /// and write paths used below.
    /// </summary>
    public sealed class JobData : IMessage<JobData>, IMessage, IEquatable<JobData>, IDeepCloneable<JobData>, IBufferMessage {
        /// <summary>
        /// Shared parser whose factory makes an empty JobData, which parsing then fills through
        /// InternalMergeFrom.
        /// </summary>
        private static readonly MessageParser<JobData> _parser = new MessageParser<JobData>(() => new JobData());
        /// <summary>
        /// Holds fields whose tags InternalMergeFrom does not handle, so they are written out
        /// again; stays null until the first such field is read or merged in.
        /// </summary>
        private UnknownFieldSet _unknownFields;

        /// <summary>
        /// Field numbers from the message schema; each wire tag below is (number &lt;&lt; 3) | wire
        /// type, e.g. field 2 as a length-delimited string gives 2*8+2 = 18. No field uses number
        /// 20, so a tag for it is stored as unknown.
        /// </summary>
        public const int JobIdFieldNumber = 1;
        public const int GuidFieldNumber = 2;
        public const int JobPositionFieldNumber = 3;
        public const int JobNameFieldNumber = 4;
        public const int UserNameFieldNumber = 5;
        public const int EncodedImageFieldNumber = 6;
        public const int DurationFieldNumber = 7;
        public const int JobStatusFieldNumber = 8;
        public const int JobStatusHistory1FieldNumber = 9;
        public const int JobStatusHistory2FieldNumber = 10;
        public const int StartTimeFieldNumber = 11;
        public const int EndTimeFieldNumber = 12;
        public const int TimeRemainingFieldNumber = 13;
        public const int CurrentSliceNumFieldNumber = 14;
        public const int TotalNumSlicesFieldNumber = 15;
        public const int IsMissingJobFileFieldNumber = 16;
        public const int IsPrintingStartedFieldNumber = 17;
        public const int PrintingModeFieldNumber = 18;
        public const int IsReadingErrorFieldNumber = 19;
        public const int MaterialsInfoFieldNumber = 21;
        public const int CurrentConsumptionMaterialsFieldNumber = 22;
        public const int MaterialsNamesFieldNumber = 23;

        /// <summary>
        /// Codecs carry the full tag of each repeated message field: field 21 with wire type 2
        /// gives 21*8+2 = 170, field 22 gives 178 and field 23 gives 186; these must equal the case
        /// labels in InternalMergeFrom.
        /// </summary>
        private static readonly FieldCodec<MaterialInfo> _repeated_materialsInfo_codec = FieldCodec.ForMessage(170u, MaterialInfo.Parser);
        private static readonly FieldCodec<MaterialInfo> _repeated_currentConsumptionMaterials_codec = FieldCodec.ForMessage(178u, MaterialInfo.Parser);
        private static readonly FieldCodec<MaterialNames> _repeated_materialsNames_codec = FieldCodec.ForMessage(186u, MaterialNames.Parser);

        /// <summary>
        /// Backing fields start at proto3 defaults (0, false, empty string), which are also the
        /// values treated as not set and left off the wire.
        /// </summary>
        private uint jobId_;
        private string guid_ = "";
        private int jobPosition_;
        private string jobName_ = "";
        private string userName_ = "";
        private string encodedImage_ = "";
        private int duration_;
        private string jobStatus_ = "";
        private string jobStatusHistory1_ = "";
        private string jobStatusHistory2_ = "";
        private long startTime_;
        private long endTime_;
        private int timeRemaining_;
        private int currentSliceNum_;
        private int totalNumSlices_;
        private bool isMissingJobFile_;
        private bool isPrintingStarted_;
        private int printingMode_;
        private bool isReadingError_;
        /// <summary>
        /// The lists are readonly and created once; callers change their contents through the
        /// properties and cannot replace them.
        /// </summary>
        private readonly RepeatedField<MaterialInfo> materialsInfo_ = new RepeatedField<MaterialInfo>();
        private readonly RepeatedField<MaterialInfo> currentConsumptionMaterials_ = new RepeatedField<MaterialInfo>();
        private readonly RepeatedField<MaterialNames> materialsNames_ = new RepeatedField<MaterialNames>();

        public static MessageParser<JobData> Parser {
            get { return _parser; }
        }

        /// <summary>
        /// Finds the schema by its position in the reflection class's message list, so the index
        /// must match where JobData sits in that list.
        /// </summary>
        public static MessageDescriptor Descriptor {
            get { return SolvatoMessagesReflection.Descriptor.MessageTypes[85]; }
        }

        MessageDescriptor IMessage.Descriptor {
            get { return Descriptor; }
        }

        public JobData() {
        }

        /// <summary>
        /// Copies every field; strings and value types are assigned directly because they are
        /// immutable, while the three lists and the unknown-field set are cloned so that edits to
        /// the copy do not reach the source's list objects.
        /// </summary>
        public JobData(JobData other) : this() {
            jobId_ = other.jobId_;
            guid_ = other.guid_;
            jobPosition_ = other.jobPosition_;
            jobName_ = other.jobName_;
            userName_ = other.userName_;
            encodedImage_ = other.encodedImage_;
            duration_ = other.duration_;
            jobStatus_ = other.jobStatus_;
            jobStatusHistory1_ = other.jobStatusHistory1_;
            jobStatusHistory2_ = other.jobStatusHistory2_;
            startTime_ = other.startTime_;
            endTime_ = other.endTime_;
            timeRemaining_ = other.timeRemaining_;
            currentSliceNum_ = other.currentSliceNum_;
            totalNumSlices_ = other.totalNumSlices_;
            isMissingJobFile_ = other.isMissingJobFile_;
            isPrintingStarted_ = other.isPrintingStarted_;
            printingMode_ = other.printingMode_;
            isReadingError_ = other.isReadingError_;
            materialsInfo_ = other.materialsInfo_.Clone();
            currentConsumptionMaterials_ = other.currentConsumptionMaterials_.Clone();
            materialsNames_ = other.materialsNames_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Deep copy through the copy constructor, as IDeepCloneable requires.
        /// </summary>
        public JobData Clone() {
            return new JobData(this);
        }

        public uint JobId {
            get { return jobId_; }
            set { jobId_ = value; }
        }

        /// <summary>
        /// String setters pass the value through ProtoPreconditions.CheckNotNull, which throws
        /// ArgumentNullException on null; assign an empty string to clear a value, which also keeps
        /// it off the wire.
        /// </summary>
        public string Guid {
            get { return guid_; }
            set { guid_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public int JobPosition {
            get { return jobPosition_; }
            set { jobPosition_ = value; }
        }

        public string JobName {
            get { return jobName_; }
            set { jobName_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public string UserName {
            get { return userName_; }
            set { userName_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public string EncodedImage {
            get { return encodedImage_; }
            set { encodedImage_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public int Duration {
            get { return duration_; }
            set { duration_ = value; }
        }

        public string JobStatus {
            get { return jobStatus_; }
            set { jobStatus_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public string JobStatusHistory1 {
            get { return jobStatusHistory1_; }
            set { jobStatusHistory1_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public string JobStatusHistory2 {
            get { return jobStatusHistory2_; }
            set { jobStatusHistory2_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public long StartTime {
            get { return startTime_; }
            set { startTime_ = value; }
        }

        public long EndTime {
            get { return endTime_; }
            set { endTime_ = value; }
        }

        public int TimeRemaining {
            get { return timeRemaining_; }
            set { timeRemaining_ = value; }
        }

        public int CurrentSliceNum {
            get { return currentSliceNum_; }
            set { currentSliceNum_ = value; }
        }

        public int TotalNumSlices {
            get { return totalNumSlices_; }
            set { totalNumSlices_ = value; }
        }

        public bool IsMissingJobFile {
            get { return isMissingJobFile_; }
            set { isMissingJobFile_ = value; }
        }

        public bool IsPrintingStarted {
            get { return isPrintingStarted_; }
            set { isPrintingStarted_ = value; }
        }

        public int PrintingMode {
            get { return printingMode_; }
            set { printingMode_ = value; }
        }

        public bool IsReadingError {
            get { return isReadingError_; }
            set { isReadingError_ = value; }
        }

        /// <summary>
        /// Get-only: add, remove or clear items on the returned list; there is no setter to swap
        /// the list.
        /// </summary>
        public RepeatedField<MaterialInfo> MaterialsInfo {
            get { return materialsInfo_; }
        }

        public RepeatedField<MaterialInfo> CurrentConsumptionMaterials {
            get { return currentConsumptionMaterials_; }
        }

        public RepeatedField<MaterialNames> MaterialsNames {
            get { return materialsNames_; }
        }

        public override bool Equals(object other) {
            return Equals(other as JobData);
        }

        /// <summary>
        /// Compares field by field in declaration order and returns at the first difference.
        /// Strings compare by value with ordinal !=, lists compare element by element in order, and
        /// the static Equals copes with a null unknown-field set on either side.
        /// </summary>
        public bool Equals(JobData other) {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(other, this)) return true;
            if (JobId != other.JobId) return false;
            if (Guid != other.Guid) return false;
            if (JobPosition != other.JobPosition) return false;
            if (JobName != other.JobName) return false;
            if (UserName != other.UserName) return false;
            if (EncodedImage != other.EncodedImage) return false;
            if (Duration != other.Duration) return false;
            if (JobStatus != other.JobStatus) return false;
            if (JobStatusHistory1 != other.JobStatusHistory1) return false;
            if (JobStatusHistory2 != other.JobStatusHistory2) return false;
            if (StartTime != other.StartTime) return false;
            if (EndTime != other.EndTime) return false;
            if (TimeRemaining != other.TimeRemaining) return false;
            if (CurrentSliceNum != other.CurrentSliceNum) return false;
            if (TotalNumSlices != other.TotalNumSlices) return false;
            if (IsMissingJobFile != other.IsMissingJobFile) return false;
            if (IsPrintingStarted != other.IsPrintingStarted) return false;
            if (PrintingMode != other.PrintingMode) return false;
            if (IsReadingError != other.IsReadingError) return false;
            if (!materialsInfo_.Equals(other.materialsInfo_)) return false;
            if (!currentConsumptionMaterials_.Equals(other.currentConsumptionMaterials_)) return false;
            if (!materialsNames_.Equals(other.materialsNames_)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Starts at 1 and XORs in the hash of each field that differs from its default, so two
        /// messages that Equals calls equal always hash alike. The three lists are mixed in whether
        /// or not they are empty.
        /// </summary>
        public override int GetHashCode() {
            int hash = 1;
            if (JobId != 0u) hash ^= JobId.GetHashCode();
            if (Guid.Length != 0) hash ^= Guid.GetHashCode();
            if (JobPosition != 0) hash ^= JobPosition.GetHashCode();
            if (JobName.Length != 0) hash ^= JobName.GetHashCode();
            if (UserName.Length != 0) hash ^= UserName.GetHashCode();
            if (EncodedImage.Length != 0) hash ^= EncodedImage.GetHashCode();
            if (Duration != 0) hash ^= Duration.GetHashCode();
            if (JobStatus.Length != 0) hash ^= JobStatus.GetHashCode();
            if (JobStatusHistory1.Length != 0) hash ^= JobStatusHistory1.GetHashCode();
            if (JobStatusHistory2.Length != 0) hash ^= JobStatusHistory2.GetHashCode();
            if (StartTime != 0L) hash ^= StartTime.GetHashCode();
            if (EndTime != 0L) hash ^= EndTime.GetHashCode();
            if (TimeRemaining != 0) hash ^= TimeRemaining.GetHashCode();
            if (CurrentSliceNum != 0) hash ^= CurrentSliceNum.GetHashCode();
            if (TotalNumSlices != 0) hash ^= TotalNumSlices.GetHashCode();
            if (IsMissingJobFile) hash ^= IsMissingJobFile.GetHashCode();
            if (IsPrintingStarted) hash ^= IsPrintingStarted.GetHashCode();
            if (PrintingMode != 0) hash ^= PrintingMode.GetHashCode();
            if (IsReadingError) hash ^= IsReadingError.GetHashCode();
            hash ^= materialsInfo_.GetHashCode();
            hash ^= currentConsumptionMaterials_.GetHashCode();
            hash ^= materialsNames_.GetHashCode();
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        public override string ToString() {
            return JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Hands the stream to the library, which writes through InternalWriteTo below.
        /// </summary>
        public void WriteTo(CodedOutputStream output) {
            output.WriteRawMessage(this);
        }

        /// <summary>
        /// Writes fields in ascending field number, each as a fixed tag followed by its value, and
        /// skips every field equal to its default; a value set back to 0, false or "" is therefore
        /// indistinguishable on the wire from one never set.
        /// </summary>
        void IBufferMessage.InternalWriteTo(ref WriteContext output) {
            if (JobId != 0u) {
                output.WriteRawTag(8);
                output.WriteUInt32(JobId);
            }
            if (Guid.Length != 0) {
                output.WriteRawTag(18);
                output.WriteString(Guid);
            }
            if (JobPosition != 0) {
                // Signed ints use sint32 (ZigZag): -1 maps to 1 and 1 maps to 2, so small
                // negatives take one byte instead of the ten a plain int32 needs.
                output.WriteRawTag(24);
                output.WriteSInt32(JobPosition);
            }
            if (JobName.Length != 0) {
                output.WriteRawTag(34);
                output.WriteString(JobName);
            }
            if (UserName.Length != 0) {
                output.WriteRawTag(42);
                output.WriteString(UserName);
            }
            if (EncodedImage.Length != 0) {
                output.WriteRawTag(50);
                output.WriteString(EncodedImage);
            }
            if (Duration != 0) {
                output.WriteRawTag(56);
                output.WriteSInt32(Duration);
            }
            if (JobStatus.Length != 0) {
                output.WriteRawTag(66);
                output.WriteString(JobStatus);
            }
            if (JobStatusHistory1.Length != 0) {
                output.WriteRawTag(74);
                output.WriteString(JobStatusHistory1);
            }
            if (JobStatusHistory2.Length != 0) {
                output.WriteRawTag(82);
                output.WriteString(JobStatusHistory2);
            }
            if (StartTime != 0L) {
                // Times use ZigZag sint64 under tags 88 and 96 (fields 11 and 12, wire type 0).
                output.WriteRawTag(88);
                output.WriteSInt64(StartTime);
            }
            if (EndTime != 0L) {
                output.WriteRawTag(96);
                output.WriteSInt64(EndTime);
            }
            if (TimeRemaining != 0) {
                output.WriteRawTag(104);
                output.WriteSInt32(TimeRemaining);
            }
            if (CurrentSliceNum != 0) {
                output.WriteRawTag(112);
                output.WriteSInt32(CurrentSliceNum);
            }
            if (TotalNumSlices != 0) {
                output.WriteRawTag(120);
                output.WriteSInt32(TotalNumSlices);
            }
            if (IsMissingJobFile) {
                // From field 16 on the tag no longer fits in seven bits: 16*8 = 128 encodes as the
                // varint bytes 128, 1, so these tags take two bytes.
                output.WriteRawTag(128, 1);
                output.WriteBool(IsMissingJobFile);
            }
            if (IsPrintingStarted) {
                output.WriteRawTag(136, 1);
                output.WriteBool(IsPrintingStarted);
            }
            if (PrintingMode != 0) {
                output.WriteRawTag(144, 1);
                output.WriteSInt32(PrintingMode);
            }
            if (IsReadingError) {
                output.WriteRawTag(152, 1);
                output.WriteBool(IsReadingError);
            }
            // Each list writes one tagged, length-prefixed entry per element through its codec and
            // writes nothing when empty; unknown fields go last.
            materialsInfo_.WriteTo(ref output, _repeated_materialsInfo_codec);
            currentConsumptionMaterials_.WriteTo(ref output, _repeated_currentConsumptionMaterials_codec);
            materialsNames_.WriteTo(ref output, _repeated_materialsNames_codec);
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        /// <summary>
        /// Must count the same fields under the same conditions as InternalWriteTo; the library
        /// sizes output buffers from this total, so a mismatch breaks the write.
        /// </summary>
        public int CalculateSize() {
            int size = 0;
            if (JobId != 0u) {
                // One tag byte plus the value's varint size; e.g. JobId 300 needs two varint
                // bytes, so the field costs 3.
                size += 1 + CodedOutputStream.ComputeUInt32Size(JobId);
            }
            if (Guid.Length != 0) {
                // ComputeStringSize counts the UTF-8 byte length plus its length prefix, so "abc"
                // gives 1+3 and the whole field 5 bytes.
                size += 1 + CodedOutputStream.ComputeStringSize(Guid);
            }
            if (JobPosition != 0) {
                size += 1 + CodedOutputStream.ComputeSInt32Size(JobPosition);
            }
            if (JobName.Length != 0) {
                size += 1 + CodedOutputStream.ComputeStringSize(JobName);
            }
            if (UserName.Length != 0) {
                size += 1 + CodedOutputStream.ComputeStringSize(UserName);
            }
            if (EncodedImage.Length != 0) {
                size += 1 + CodedOutputStream.ComputeStringSize(EncodedImage);
            }
            if (Duration != 0) {
                size += 1 + CodedOutputStream.ComputeSInt32Size(Duration);
            }
            if (JobStatus.Length != 0) {
                size += 1 + CodedOutputStream.ComputeStringSize(JobStatus);
            }
            if (JobStatusHistory1.Length != 0) {
                size += 1 + CodedOutputStream.ComputeStringSize(JobStatusHistory1);
            }
            if (JobStatusHistory2.Length != 0) {
                size += 1 + CodedOutputStream.ComputeStringSize(JobStatusHistory2);
            }
            if (StartTime != 0L) {
                size += 1 + CodedOutputStream.ComputeSInt64Size(StartTime);
            }
            if (EndTime != 0L) {
                size += 1 + CodedOutputStream.ComputeSInt64Size(EndTime);
            }
            if (TimeRemaining != 0) {
                size += 1 + CodedOutputStream.ComputeSInt32Size(TimeRemaining);
            }
            if (CurrentSliceNum != 0) {
                size += 1 + CodedOutputStream.ComputeSInt32Size(CurrentSliceNum);
            }
            if (TotalNumSlices != 0) {
                size += 1 + CodedOutputStream.ComputeSInt32Size(TotalNumSlices);
            }
            if (IsMissingJobFile) {
                // Two tag bytes, as in the write path, plus one byte for the value true.
                size += 2 + 1;
            }
            if (IsPrintingStarted) {
                size += 2 + 1;
            }
            if (PrintingMode != 0) {
                // PrintingMode 3 zigzags to 6, one byte, so the field costs 2+1 = 3.
                size += 2 + CodedOutputStream.ComputeSInt32Size(PrintingMode);
            }
            if (IsReadingError) {
                size += 2 + 1;
            }
            // Each list's size includes every element's tag, length prefix and body.
            size += materialsInfo_.CalculateSize(_repeated_materialsInfo_codec);
            size += currentConsumptionMaterials_.CalculateSize(_repeated_currentConsumptionMaterials_codec);
            size += materialsNames_.CalculateSize(_repeated_materialsNames_codec);
            if (_unknownFields != null) {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        /// <summary>
        /// Overlays another message onto this one. A null argument changes nothing, each
        /// non-default scalar or string from other replaces the current value, defaults in other
        /// never clear anything here, and list entries are appended, not replaced.
        /// </summary>
        public void MergeFrom(JobData other) {
            if (other == null) {
                return;
            }
            if (other.JobId != 0u) {
                JobId = other.JobId;
            }
            if (other.Guid.Length != 0) {
                Guid = other.Guid;
            }
            if (other.JobPosition != 0) {
                JobPosition = other.JobPosition;
            }
            if (other.JobName.Length != 0) {
                JobName = other.JobName;
            }
            if (other.UserName.Length != 0) {
                UserName = other.UserName;
            }
            if (other.EncodedImage.Length != 0) {
                EncodedImage = other.EncodedImage;
            }
            if (other.Duration != 0) {
                Duration = other.Duration;
            }
            if (other.JobStatus.Length != 0) {
                JobStatus = other.JobStatus;
            }
            if (other.JobStatusHistory1.Length != 0) {
                JobStatusHistory1 = other.JobStatusHistory1;
            }
            if (other.JobStatusHistory2.Length != 0) {
                JobStatusHistory2 = other.JobStatusHistory2;
            }
            if (other.StartTime != 0L) {
                StartTime = other.StartTime;
            }
            if (other.EndTime != 0L) {
                EndTime = other.EndTime;
            }
            if (other.TimeRemaining != 0) {
                TimeRemaining = other.TimeRemaining;
            }
            if (other.CurrentSliceNum != 0) {
                CurrentSliceNum = other.CurrentSliceNum;
            }
            if (other.TotalNumSlices != 0) {
                TotalNumSlices = other.TotalNumSlices;
            }
            if (other.IsMissingJobFile) {
                IsMissingJobFile = other.IsMissingJobFile;
            }
            if (other.IsPrintingStarted) {
                IsPrintingStarted = other.IsPrintingStarted;
            }
            if (other.PrintingMode != 0) {
                PrintingMode = other.PrintingMode;
            }
            if (other.IsReadingError) {
                IsReadingError = other.IsReadingError;
            }
            // Appends the other list's elements after the existing ones, so merging the same
            // source twice duplicates them.
            materialsInfo_.Add(other.materialsInfo_);
            currentConsumptionMaterials_.Add(other.currentConsumptionMaterials_);
            materialsNames_.Add(other.materialsNames_);
            // Combines the two unknown-field sets, creating one if this message had none.
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        public void MergeFrom(CodedInputStream input) {
            // Parses into this instance through InternalMergeFrom, adding to existing values
            // rather than resetting them first.
            input.ReadRawMessage(this);
        }

        /// <summary>
        /// Reads until ReadTag returns 0 at the end of the input or of the enclosing length-limited
        /// message. It dispatches on the full tag, so a known field number arriving with another
        /// wire type falls to default and is kept as unknown.
        /// </summary>
        void IBufferMessage.InternalMergeFrom(ref ParseContext input) {
            uint tag;
            while ((tag = input.ReadTag()) != 0u) {
                switch (tag) {
                    // A scalar seen more than once keeps the last value read, because each read
                    // goes through the setter.
                    case 8:
                        JobId = input.ReadUInt32();
                        break;
                    case 18:
                        Guid = input.ReadString();
                        break;
                    case 24:
                        JobPosition = input.ReadSInt32();
                        break;
                    case 34:
                        JobName = input.ReadString();
                        break;
                    case 42:
                        UserName = input.ReadString();
                        break;
                    case 50:
                        EncodedImage = input.ReadString();
                        break;
                    case 56:
                        Duration = input.ReadSInt32();
                        break;
                    case 66:
                        JobStatus = input.ReadString();
                        break;
                    case 74:
                        JobStatusHistory1 = input.ReadString();
                        break;
                    case 82:
                        JobStatusHistory2 = input.ReadString();
                        break;
                    case 88:
                        StartTime = input.ReadSInt64();
                        break;
                    case 96:
                        EndTime = input.ReadSInt64();
                        break;
                    case 104:
                        TimeRemaining = input.ReadSInt32();
                        break;
                    case 112:
                        CurrentSliceNum = input.ReadSInt32();
                        break;
                    case 120:
                        TotalNumSlices = input.ReadSInt32();
                        break;
                    // ReadTag returns the decoded varint, so the two bytes 128, 1 written for
                    // field 16 come back as 128.
                    case 128:
                        IsMissingJobFile = input.ReadBool();
                        break;
                    case 136:
                        IsPrintingStarted = input.ReadBool();
                        break;
                    case 144:
                        PrintingMode = input.ReadSInt32();
                        break;
                    case 152:
                        IsReadingError = input.ReadBool();
                        break;
                    case 170:
                        // Each occurrence of tag 170 parses one MaterialInfo and appends it, so
                        // the list fills in stream order.
                        materialsInfo_.AddEntriesFrom(ref input, _repeated_materialsInfo_codec);
                        break;
                    case 178:
                        currentConsumptionMaterials_.AddEntriesFrom(ref input, _repeated_currentConsumptionMaterials_codec);
                        break;
                    case 186:
                        materialsNames_.AddEntriesFrom(ref input, _repeated_materialsNames_codec);
                        break;
                    default:
                        // Keeps any unrecognized field, such as number 20 or numbers above 23, so
                        // WriteTo emits it again.
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }
}
