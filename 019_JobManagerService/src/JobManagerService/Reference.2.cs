namespace JobManagerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CustomValuesTable", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Database")]
    public partial class CustomValuesTable : object {
        
        private System.Collections.Generic.Dictionary<string, string[]> KeyValuePerRowField;
        
        private string TableNameField;
        
        private int VersionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string[]> KeyValuePerRow {
            get {
                return this.KeyValuePerRowField;
            }
            set {
                this.KeyValuePerRowField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TableName {
            get {
                return this.TableNameField;
            }
            set {
                this.TableNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Version {
            get {
                return this.VersionField;
            }
            set {
                this.VersionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerError", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RaygunError))]
    public partial class ServerError : object {

        private string ErrorIdField;

        private string ErrorStrField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorId {
            get {
                return this.ErrorIdField;
            }
            set {
                this.ErrorIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorStr {
            get {
                return this.ErrorStrField;
            }
            set {
                this.ErrorStrField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RaygunError", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers")]
    public partial class RaygunError : ServerError {

        private System.Exception InnerExceptionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Exception InnerException {
            get {
                return this.InnerExceptionField;
            }
            set {
                this.InnerExceptionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialConsumption", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.JobMgmt")]
    public partial class MaterialConsumption : object {
        
        private string MaterialDisplayNameField;
        
        private string MaterialNameField;
        
        private float QuantityField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaterialDisplayName {
            get {
                return this.MaterialDisplayNameField;
            }
            set {
                this.MaterialDisplayNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaterialName {
            get {
                return this.MaterialNameField;
            }
            set {
                this.MaterialNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float Quantity {
            get {
                return this.QuantityField;
            }
            set {
                this.QuantityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobDescriptorExtern", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Messages")]
    public partial class JobDescriptorExtern : object {
        
        private long ActualPrintEndTimeField;
        
        private long ActualPrintStartTimeField;
        
        private MaterialConsumption[] CurrentConsumptionsField;
        
        private string ErrorCodeKeyField;
        
        private System.TimeSpan EstimatedDurationField;
        
        private System.Tuple<string, float, string>[] EstimatedModelConsumptionsField;
        
        private System.Tuple<string, float, string>[] EstimatedSupportConsumptionsField;
        
        private System.TimeSpan EstimatedTimeRemainingField;
        
        private bool IsDistributedPrintModeField;
        
        private bool IsMissingJobFileField;
        
        private JobStatusExtern JobStatusField;
        
        private int ModeField;
        
        private string ModeStringField;
        
        private string OwnerField;
        
        private int QueueOrderField;
        
        private eTrayState StatusField;
        
        private System.Tuple<long, eTrayState, string>[] StatusHistoryListField;
        
        private string TrayIdField;
        
        private string TrayNameField;
        
        private JobSnapshotStream TraySnapshotInBytesField;
        
        private System.Collections.Generic.KeyValuePair<string, RGBAColor>[] UsedMaterialColorsField;
        
        private float WasteEstimationInGramsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ActualPrintEndTime {
            get {
                return this.ActualPrintEndTimeField;
            }
            set {
                this.ActualPrintEndTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long ActualPrintStartTime {
            get {
                return this.ActualPrintStartTimeField;
            }
            set {
                this.ActualPrintStartTimeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MaterialConsumption[] CurrentConsumptions {
            get {
                return this.CurrentConsumptionsField;
            }
            set {
                this.CurrentConsumptionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorCodeKey {
            get {
                return this.ErrorCodeKeyField;
            }
            set {
                this.ErrorCodeKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan EstimatedDuration {
            get {
                return this.EstimatedDurationField;
            }
            set {
                this.EstimatedDurationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Tuple<string, float, string>[] EstimatedModelConsumptions {
            get {
                return this.EstimatedModelConsumptionsField;
            }
            set {
                this.EstimatedModelConsumptionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Tuple<string, float, string>[] EstimatedSupportConsumptions {
            get {
                return this.EstimatedSupportConsumptionsField;
            }
            set {
                this.EstimatedSupportConsumptionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan EstimatedTimeRemaining {
            get {
                return this.EstimatedTimeRemainingField;
            }
            set {
                this.EstimatedTimeRemainingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsDistributedPrintMode {
            get {
                return this.IsDistributedPrintModeField;
            }
            set {
                this.IsDistributedPrintModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsMissingJobFile {
            get {
                return this.IsMissingJobFileField;
            }
            set {
                this.IsMissingJobFileField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobStatusExtern JobStatus {
            get {
                return this.JobStatusField;
            }
            set {
                this.JobStatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Mode {
            get {
                return this.ModeField;
            }
            set {
                this.ModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ModeString {
            get {
                return this.ModeStringField;
            }
            set {
                this.ModeStringField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Owner {
            get {
                return this.OwnerField;
            }
            set {
                this.OwnerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int QueueOrder {
            get {
                return this.QueueOrderField;
            }
            set {
                this.QueueOrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public eTrayState Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Tuple<long, eTrayState, string>[] StatusHistoryList {
            get {
                return this.StatusHistoryListField;
            }
            set {
                this.StatusHistoryListField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrayId {
            get {
                return this.TrayIdField;
            }
            set {
                this.TrayIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TrayName {
            get {
                return this.TrayNameField;
            }
            set {
                this.TrayNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public JobSnapshotStream TraySnapshotInBytes {
            get {
                return this.TraySnapshotInBytesField;
            }
            set {
                this.TraySnapshotInBytesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.KeyValuePair<string, RGBAColor>[] UsedMaterialColors {
            get {
                return this.UsedMaterialColorsField;
            }
            set {
                this.UsedMaterialColorsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float WasteEstimationInGrams {
            get {
                return this.WasteEstimationInGramsField;
            }
            set {
                this.WasteEstimationInGramsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobStatusExtern", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Messages")]
    public partial class JobStatusExtern : object {

        private int CurrentSliceNumField;

        private System.TimeSpan EstimatedDurationField;

        private eTrayState StatusField;

        private int TotalNumSlicesField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int CurrentSliceNum {
            get {
                return this.CurrentSliceNumField;
            }
            set {
                this.CurrentSliceNumField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan EstimatedDuration {
            get {
                return this.EstimatedDurationField;
            }
            set {
                this.EstimatedDurationField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public eTrayState Status {
            get {
                return this.StatusField;
            }
            set {
                this.StatusField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalNumSlices {
            get {
                return this.TotalNumSlicesField;
            }
            set {
                this.TotalNumSlicesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="JobSnapshotStream", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Messages")]
    public partial class JobSnapshotStream : object {

        private int LengthField;

        private byte[] StreamField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Length {
            get {
                return this.LengthField;
            }
            set {
                this.LengthField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Stream {
            get {
                return this.StreamField;
            }
            set {
                this.StreamField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseResin", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RGBAResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActualRGBAResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SupportResin))]
    public partial class BaseResin : object {

        private bool CanAssignToModelField;

        private bool CanBeCoatedField;

        private bool CanBeUsedAsCoatingField;

        private string DefaultGridStyleField;

        private string DisplayNameField;

        private bool ForceHollowField;

        private int IdField;

        private bool IsArtificialResinField;

        private bool IsHollowSupportedField;

        private bool IsReleasedField;

        private string NameField;

        private int ResinFamilyField;

        private int ResinPrimaryField;

        private int ShoreAField;

        private eResinType TypeField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanAssignToModel {
            get {
                return this.CanAssignToModelField;
            }
            set {
                this.CanAssignToModelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanBeCoated {
            get {
                return this.CanBeCoatedField;
            }
            set {
                this.CanBeCoatedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool CanBeUsedAsCoating {
            get {
                return this.CanBeUsedAsCoatingField;
            }
            set {
                this.CanBeUsedAsCoatingField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultGridStyle {
            get {
                return this.DefaultGridStyleField;
            }
            set {
                this.DefaultGridStyleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DisplayName {
            get {
                return this.DisplayNameField;
            }
            set {
                this.DisplayNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ForceHollow {
            get {
                return this.ForceHollowField;
            }
            set {
                this.ForceHollowField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsArtificialResin {
            get {
                return this.IsArtificialResinField;
            }
            set {
                this.IsArtificialResinField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsHollowSupported {
            get {
                return this.IsHollowSupportedField;
            }
            set {
                this.IsHollowSupportedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsReleased {
            get {
                return this.IsReleasedField;
            }
            set {
                this.IsReleasedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ResinFamily {
            get {
                return this.ResinFamilyField;
            }
            set {
                this.ResinFamilyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ResinPrimary {
            get {
                return this.ResinPrimaryField;
            }
            set {
                this.ResinPrimaryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ShoreA {
            get {
                return this.ShoreAField;
            }
            set {
                this.ShoreAField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public eResinType Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DigitalMaterialResinCombination", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    public partial class DigitalMaterialResinCombination : object {
        
        private DigitalMaterialResin[] DigitalResinsField;
        
        private int IdField;
        
        private string NameField;
        
        private MaterialResin[] ResinsField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DigitalMaterialResin[] DigitalResins {
            get {
                return this.DigitalResinsField;
            }
            set {
                this.DigitalResinsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                this.IdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                this.NameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MaterialResin[] Resins {
            get {
                return this.ResinsField;
            }
            set {
                this.ResinsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DigitalMaterialResin", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    public partial class DigitalMaterialResin : ActualRGBAResin {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ActualRGBAResin", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SupportResin))]
    public partial class ActualRGBAResin : RGBAResin {
        
        private bool IsPrintableField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsPrintable {
            get {
                return this.IsPrintableField;
            }
            set {
                this.IsPrintableField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RGBAResin", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActualRGBAResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SupportResin))]
    public partial class RGBAResin : BaseResin {
        
        private RGBAColor ActualResinColorField;
        
        private RGBAColor ResinColorField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RGBAColor ActualResinColor {
            get {
                return this.ActualResinColorField;
            }
            set {
                this.ActualResinColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RGBAColor ResinColor {
            get {
                return this.ResinColorField;
            }
            set {
                this.ResinColorField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MaterialResin", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    public partial class MaterialResin : ActualRGBAResin {
        
        private bool UseInDmOnlyField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseInDmOnly {
            get {
                return this.UseInDmOnlyField;
            }
            set {
                this.UseInDmOnlyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ShoreALevel", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    public partial class ShoreALevel : object {
        
        private string DefaultGridStyleField;
        
        private double PropertiesRandomField;
        
        private int ShoreIdField;
        
        private int ShoreLevelField;
        
        private string ShoreNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultGridStyle {
            get {
                return this.DefaultGridStyleField;
            }
            set {
                this.DefaultGridStyleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double PropertiesRandom {
            get {
                return this.PropertiesRandomField;
            }
            set {
                this.PropertiesRandomField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ShoreId {
            get {
                return this.ShoreIdField;
            }
            set {
                this.ShoreIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ShoreLevel {
            get {
                return this.ShoreLevelField;
            }
            set {
                this.ShoreLevelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ShoreName {
            get {
                return this.ShoreNameField;
            }
            set {
                this.ShoreNameField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="SupportResin", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.Resins")]
    public partial class SupportResin : ActualRGBAResin {
        
        private bool IsGridModifiableField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsGridModifiable {
            get {
                return this.IsGridModifiableField;
            }
            set {
                this.IsGridModifiableField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmbeddedParameters", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
    public partial class EmbeddedParameters : object {
        
        private float[] AverageLayerField;
        
        private DeadZoneParams DeadZoneParamsField;
        
        private string EmbeddedIpAddressField;
        
        private int ExtraPurgePeriodField;
        
        private int FireAllPeriodField;
        
        private float Head_dpiField;
        
        private int IEnableModesField;
        
        private int LongPurgePeriodField;
        
        private int MachineTypeField;
        
        private int MaxScatterField;
        
        private float ModelResolutionXField;
        
        private float ModelResolutionYField;
        
        private int NumScatterNozzlesField;
        
        private byte PlatformTypeField;
        
        private string PrinterHaspSerialField;
        
        private string[] ResinsField;
        
        private string SerialCodeField;
        
        private int ShortPurgePeriodField;
        
        private float[] Speed_xField;
        
        private string[] SupportsField;
        
        private ThreeDimensionsPlatterSize TrayDimensionsField;
        
        private int TrayFrontOffsetField;
        
        private int TrayRearOffsetField;
        
        private int TrayYSizeField;
        
        private string VersionField;
        
        private bool WcfIsValidField;
        
        private int YInterlaceField;
        
        private byte YScanModeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float[] AverageLayer {
            get {
                return this.AverageLayerField;
            }
            set {
                this.AverageLayerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DeadZoneParams DeadZoneParams {
            get {
                return this.DeadZoneParamsField;
            }
            set {
                this.DeadZoneParamsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EmbeddedIpAddress {
            get {
                return this.EmbeddedIpAddressField;
            }
            set {
                this.EmbeddedIpAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ExtraPurgePeriod {
            get {
                return this.ExtraPurgePeriodField;
            }
            set {
                this.ExtraPurgePeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FireAllPeriod {
            get {
                return this.FireAllPeriodField;
            }
            set {
                this.FireAllPeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float Head_dpi {
            get {
                return this.Head_dpiField;
            }
            set {
                this.Head_dpiField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IEnableModes {
            get {
                return this.IEnableModesField;
            }
            set {
                this.IEnableModesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LongPurgePeriod {
            get {
                return this.LongPurgePeriodField;
            }
            set {
                this.LongPurgePeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MachineType {
            get {
                return this.MachineTypeField;
            }
            set {
                this.MachineTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxScatter {
            get {
                return this.MaxScatterField;
            }
            set {
                this.MaxScatterField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ModelResolutionX {
            get {
                return this.ModelResolutionXField;
            }
            set {
                this.ModelResolutionXField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float ModelResolutionY {
            get {
                return this.ModelResolutionYField;
            }
            set {
                this.ModelResolutionYField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumScatterNozzles {
            get {
                return this.NumScatterNozzlesField;
            }
            set {
                this.NumScatterNozzlesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte PlatformType {
            get {
                return this.PlatformTypeField;
            }
            set {
                this.PlatformTypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PrinterHaspSerial {
            get {
                return this.PrinterHaspSerialField;
            }
            set {
                this.PrinterHaspSerialField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Resins {
            get {
                return this.ResinsField;
            }
            set {
                this.ResinsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SerialCode {
            get {
                return this.SerialCodeField;
            }
            set {
                this.SerialCodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ShortPurgePeriod {
            get {
                return this.ShortPurgePeriodField;
            }
            set {
                this.ShortPurgePeriodField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float[] Speed_x {
            get {
                return this.Speed_xField;
            }
            set {
                this.Speed_xField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] Supports {
            get {
                return this.SupportsField;
            }
            set {
                this.SupportsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ThreeDimensionsPlatterSize TrayDimensions {
            get {
                return this.TrayDimensionsField;
            }
            set {
                this.TrayDimensionsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TrayFrontOffset {
            get {
                return this.TrayFrontOffsetField;
            }
            set {
                this.TrayFrontOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TrayRearOffset {
            get {
                return this.TrayRearOffsetField;
            }
            set {
                this.TrayRearOffsetField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TrayYSize {
            get {
                return this.TrayYSizeField;
            }
            set {
                this.TrayYSizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.VersionField;
            }
            set {
                this.VersionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WcfIsValid {
            get {
                return this.WcfIsValidField;
            }
            set {
                this.WcfIsValidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int YInterlace {
            get {
                return this.YInterlaceField;
            }
            set {
                this.YInterlaceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte YScanMode {
            get {
                return this.YScanModeField;
            }
            set {
                this.YScanModeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeadZoneParams", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
    public partial class DeadZoneParams : object {
        
        private float commDelayField;
        
        private float[] interceptCoefField;
        
        private float printHeadAngleField;
        
        private float[] slopeCoefField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float commDelay {
            get {
                return this.commDelayField;
            }
            set {
                this.commDelayField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float[] interceptCoef {
            get {
                return this.interceptCoefField;
            }
            set {
                this.interceptCoefField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float printHeadAngle {
            get {
                return this.printHeadAngleField;
            }
            set {
                this.printHeadAngleField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float[] slopeCoef {
            get {
                return this.slopeCoefField;
            }
            set {
                this.slopeCoefField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ThreeDimensionsPlatterSize", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
    public partial class ThreeDimensionsPlatterSize : object {
        
        private float xRminField;
        
        private float yRmaxField;
        
        private float zField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float xRmin {
            get {
                return this.xRminField;
            }
            set {
                this.xRminField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float yRmax {
            get {
                return this.yRmaxField;
            }
            set {
                this.yRmaxField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public float z {
            get {
                return this.zField;
            }
            set {
                this.zField = value;
            }
        }
    }
}
