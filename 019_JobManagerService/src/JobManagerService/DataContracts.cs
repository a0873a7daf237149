/*
 * Data contracts for the job manager service: the DataContractSerializer writes and reads each
 * class's public properties under the contract name and namespace given in its attribute.
 * LicenseInfoClass carries arrays of resins and supports. PrinterHistoryParameters carries an
 * array of history sets, and each set holds an end time and an id as text. The classes with no
 * members serialize as empty elements. Each property only stores and returns its backing field, so
 * null arrays and null strings pass through unchanged.
 */
namespace JobManagerService {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="LicenseInfoClass", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
    public partial class LicenseInfoClass : object {
        
        private MaterialResin[] AvailableResinsField;
        
        private SupportResin[] AvailableSupportsField;
        
        /// <summary>
        /// With no Name or Order given, the member is written under its property name, and the
        /// serializer puts such members in alphabetical order.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MaterialResin[] AvailableResins {
            get {
                return this.AvailableResinsField;
            }
            set {
                this.AvailableResinsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public SupportResin[] AvailableSupports {
            get {
                return this.AvailableSupportsField;
            }
            set {
                this.AvailableSupportsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PrinetrPropertiesClass", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
    public partial class PrinetrPropertiesClass : object {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="PrinterHistoryParameters", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
    public partial class PrinterHistoryParameters : object {
        
        /// <summary>
        /// A message that leaves out this element leaves the array null, not empty, so readers must
        /// allow for null.
        /// </summary>
        private PrinterHistoryParametersSet[] PrinterHistoryParametersSetDataField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public PrinterHistoryParametersSet[] PrinterHistoryParametersSetData {
            get {
                return this.PrinterHistoryParametersSetDataField;
            }
            set {
                this.PrinterHistoryParametersSetDataField = value;
            }
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.Serialization.DataContractAttribute(Name="PrinterHistoryParameters.PrinterHistoryParametersSet", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
        public partial class PrinterHistoryParametersSet : object {
            
            /// <summary>
            /// The dotted contract name above makes this nested class serialize as
            /// PrinterHistoryParameters.PrinterHistoryParametersSet, not under its bare class name.
            /// </summary>
            private string EndTimeField;
            
            private string IdField;
            
            /// <summary>
            /// EndTime is text on the wire. The adapter tests expect a numeric string such as
            /// 1700000000 to become that end time, and any other string to give 0.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string EndTime {
                get {
                    return this.EndTimeField;
                }
                set {
                    this.EndTimeField = value;
                }
            }
            
            /// <summary>
            /// Id is plain text as well, and this contract checks no format for it.
            /// </summary>
            [System.Runtime.Serialization.DataMemberAttribute()]
            public string Id {
                get {
                    return this.IdField;
                }
                set {
                    this.IdField = value;
                }
            }
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.Serialization.DataContractAttribute(Name="PrinterHistoryParameters.HistoryPrintJobMaterialBatchData", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
        public partial class HistoryPrintJobMaterialBatchData : object {
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.Serialization.DataContractAttribute(Name="PrinterHistoryParameters.HistoryPrintJobModel", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
        public partial class HistoryPrintJobModel : object {
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        [System.Runtime.Serialization.DataContractAttribute(Name="PrinterHistoryParameters.HistoryPrintJobResin", Namespace="http://schemas.datacontract.org/2004/07/Common.Data.Helpers.General")]
        public partial class HistoryPrintJobResin : object {
        }
    }
}
