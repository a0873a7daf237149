namespace JobManagerService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ResinTank", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
    public class ResinTank {
        
        private RGBAColor ColorField;
        
        private string DisplayNameField;
        
        private bool IsInPlaceField;
        
        private bool IsRunningOutField;
        
        private int MaxQuantityInGramsField;
        
        private string NameField;
        
        private byte OrderField;
        
        private int QuantityInGramsField;
        
        private double RunningOutInMinutesField;
        
        private eTankType TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RGBAColor Color {
            get {
                return this.ColorField;
            }
            set {
                this.ColorField = value;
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
        public bool IsInPlace {
            get {
                return this.IsInPlaceField;
            }
            set {
                this.IsInPlaceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsRunningOut {
            get {
                return this.IsRunningOutField;
            }
            set {
                this.IsRunningOutField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxQuantityInGrams {
            get {
                return this.MaxQuantityInGramsField;
            }
            set {
                this.MaxQuantityInGramsField = value;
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
        public byte Order {
            get {
                return this.OrderField;
            }
            set {
                this.OrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int QuantityInGrams {
            get {
                return this.QuantityInGramsField;
            }
            set {
                this.QuantityInGramsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double RunningOutInMinutes {
            get {
                return this.RunningOutInMinutesField;
            }
            set {
                this.RunningOutInMinutesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public eTankType Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RGBAColor", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers")]
    public class RGBAColor {
        
        private byte AlphaField;
        
        private byte BlueField;

        private byte GreenField;
        
        private byte RedField;
        
        private byte ShoreField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Alpha {
            get {
                return this.AlphaField;
            }
            set {
                this.AlphaField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Blue {
            get {
                return this.BlueField;
            }
            set {
                this.BlueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Green {
            get {
                return this.GreenField;
            }
            set {
                this.GreenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Red {
            get {
                return this.RedField;
            }
            set {
                this.RedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Shore {
            get {
                return this.ShoreField;
            }
            set {
                this.ShoreField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseNode", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Nodes")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(TrayNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CustomValuesTable[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CustomValuesTable))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, uint>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(float[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, RGBAColor>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, RGBAColor>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RGBAColor))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerError[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RaygunError[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RaygunError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<string, float, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<string, float, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<long, eTrayState, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<long, eTrayState, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Exception))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eTrayFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eTankType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eNodeType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eResinType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eScaleValues))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eErrorCode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eUploadFileError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ePrinterStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eTrayState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialConsumption[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialConsumption))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobDescriptorExtern[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobDescriptorExtern))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobStatusExtern))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobSnapshotStream))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BaseResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResinCombination[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResinCombination))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActualRGBAResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RGBAResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RGBAResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ShoreALevel[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ShoreALevel))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SupportResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SupportResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResinTank[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResinTank))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EmbeddedParameters))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeadZoneParams))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ThreeDimensionsPlatterSize))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LicenseInfoClass))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.PrinterHistoryParametersSet[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.PrinterHistoryParametersSet))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobMaterialBatchData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobMaterialBatchData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobModel[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobModel))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinetrPropertiesClass))]
    public class BaseNode {
        
        private object ChildrenField;
        
        private string FileNameField;
        
        private string IdField;
        
        private string NameField;
        
        private int OrderField;
        
        private eNodeType TypeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object Children {
            get {
                return this.ChildrenField;
            }
            set {
                this.ChildrenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                this.FileNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Id {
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
        public int Order {
            get {
                return this.OrderField;
            }
            set {
                this.OrderField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public eNodeType Type {
            get {
                return this.TypeField;
            }
            set {
                this.TypeField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.3-preview3.21351.2")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TrayNode", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Nodes")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CustomValuesTable[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(CustomValuesTable))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(string[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, uint>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string[]>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(float[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, RGBAColor>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, RGBAColor>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Collections.Generic.KeyValuePair<string, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RGBAColor))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ServerError[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RaygunError[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RaygunError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<string, float, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<string, float, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<long, eTrayState, string>[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Tuple<long, eTrayState, string>))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(System.Exception))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eTrayFlags))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eTankType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eNodeType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eResinType))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eScaleValues))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eErrorCode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eUploadFileError))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ePrinterStatus))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(eTrayState))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialConsumption[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialConsumption))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobDescriptorExtern[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobDescriptorExtern))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobStatusExtern))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(JobSnapshotStream))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BaseResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResinCombination[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResinCombination))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DigitalMaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ActualRGBAResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RGBAResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(MaterialResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(RGBAResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ShoreALevel[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ShoreALevel))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SupportResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SupportResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BaseNode))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResinTank[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ResinTank))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(EmbeddedParameters))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(DeadZoneParams))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(ThreeDimensionsPlatterSize))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(LicenseInfoClass))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.PrinterHistoryParametersSet[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.PrinterHistoryParametersSet))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobMaterialBatchData[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobMaterialBatchData))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobModel[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobModel))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobResin[]))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinterHistoryParameters.HistoryPrintJobResin))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(PrinetrPropertiesClass))]
    public class TrayNode : BaseNode {
        
        private string ColorPickerTransformationUniqueIdField;
        
        private BaseResin DefaultResinField;
        
        private DigitalMaterialResinCombination[] DigitalResinsField;
        
        private string FileIdField;
        
        private object FlatChildrenField;
        
        private bool IsColorPickerEnabledField;
        
        private bool IsTraySupportOpacityField;
        
        private bool IsTraySupportShoreField;
        
        private int MachineTypeField;
        
        private int PrintModeField;
        
        private RGBAResin[] RGBAResinsField;
        
        private MaterialResin[] ResinsField;
        
        private eScaleValues ScaleValuesField;
        
        private ShoreALevel[] ShoreALevelsField;
        
        private string StlPathField;
        
        private SupportResin[] SupportsField;
        
        private string TransparencyTransformationUniqueIdField;
        
        private double XField;
        
        private double YField;
        
        private double ZField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ColorPickerTransformationUniqueId {
            get {
                return this.ColorPickerTransformationUniqueIdField;
            }
            set {
                this.ColorPickerTransformationUniqueIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BaseResin DefaultResin {
            get {
                return this.DefaultResinField;
            }
            set {
                this.DefaultResinField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public DigitalMaterialResinCombination[] DigitalResins {
            get {
                return this.DigitalResinsField;
            }
            set {
                this.DigitalResinsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileId {
            get {
                return this.FileIdField;
            }
            set {
                this.FileIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public object FlatChildren {
            get {
                return this.FlatChildrenField;
            }
            set {
                this.FlatChildrenField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsColorPickerEnabled {
            get {
                return this.IsColorPickerEnabledField;
            }
            set {
                this.IsColorPickerEnabledField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTraySupportOpacity {
            get {
                return this.IsTraySupportOpacityField;
            }
            set {
                this.IsTraySupportOpacityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsTraySupportShore {
            get {
                return this.IsTraySupportShoreField;
            }
            set {
                this.IsTraySupportShoreField = value;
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
        public int PrintMode {
            get {
                return this.PrintModeField;
            }
            set {
                this.PrintModeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public RGBAResin[] RGBAResins {
            get {
                return this.RGBAResinsField;
            }
            set {
                this.RGBAResinsField = value;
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public eScaleValues ScaleValues {
            get {
                return this.ScaleValuesField;
            }
            set {
                this.ScaleValuesField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ShoreALevel[] ShoreALevels {
            get {
                return this.ShoreALevelsField;
            }
            set {
                this.ShoreALevelsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StlPath {
            get {
                return this.StlPathField;
            }
            set {
                this.StlPathField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SupportResin[] Supports {
            get {
                return this.SupportsField;
            }
            set {
                this.SupportsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TransparencyTransformationUniqueId {
            get {
                return this.TransparencyTransformationUniqueIdField;
            }
            set {
                this.TransparencyTransformationUniqueIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double X {
            get {
                return this.XField;
            }
            set {
                this.XField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Y {
            get {
                return this.YField;
            }
            set {
                this.YField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Z {
            get {
                return this.ZField;
            }
            set {
                this.ZField = value;
            }
        }
    }
}
