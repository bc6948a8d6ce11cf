namespace SELDALIX.SSP.IFSIntegrationService {
    // Types of the IFS (BizTalk) service that SSPServiceAgent.cs and HeatexchangerInputType.cs name,
    // in the generated style of those files: the accessory lines of a basket, the output of a heat
    // exchanger line, the service's reply, and the async completion delegate and event args.
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://SSPCalculationDataToIFS.Accessory")]
    public partial class AccessoryType {
        
        private uint qUANTITYField;
        
        private string aRT_NOField;
        
        private sbyte bASIC_ART_NOField;
        
        private System.Nullable<uint> bASKET_IDField;
        
        private string aCCESSORY_XPCField;
        
        private string cDOFField;
        
        private string dENOMINATIONField;
        
        private string dRAWINGField;
        
        private string eXECUTION_GROUPField;
        
        private string fACTORYField;
        
        private string fACTORY_NBRField;
        
        private string mATERIAL_GROUPField;
        
        private string mAX_PLATESField;
        
        private string mIN_PLATESField;
        
        private string mQSField;
        
        private string pLATE_NBR_HIGHField;
        
        private string pLATE_NBR_LOWField;
        
        private string pRESSURE_GROUPField;
        
        private string sIDEField;
        
        private string sIZE_GROUPField;
        
        private string sUBTYPE_GROUPField;
        
        private string tYPEField;
        
        private string tYPE_GROUPField;
        
        private string xPC_TYPE_SIZEField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public uint QUANTITY {
            get {
                return this.qUANTITYField;
            }
            set {
                this.qUANTITYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ART_NO {
            get {
                return this.aRT_NOField;
            }
            set {
                this.aRT_NOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public sbyte BASIC_ART_NO {
            get {
                return this.bASIC_ART_NOField;
            }
            set {
                this.bASIC_ART_NOField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<uint> BASKET_ID {
            get {
                return this.bASKET_IDField;
            }
            set {
                this.bASKET_IDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ACCESSORY_XPC {
            get {
                return this.aCCESSORY_XPCField;
            }
            set {
                this.aCCESSORY_XPCField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CDOF {
            get {
                return this.cDOFField;
            }
            set {
                this.cDOFField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DENOMINATION {
            get {
                return this.dENOMINATIONField;
            }
            set {
                this.dENOMINATIONField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string DRAWING {
            get {
                return this.dRAWINGField;
            }
            set {
                this.dRAWINGField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EXECUTION_GROUP {
            get {
                return this.eXECUTION_GROUPField;
            }
            set {
                this.eXECUTION_GROUPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FACTORY {
            get {
                return this.fACTORYField;
            }
            set {
                this.fACTORYField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FACTORY_NBR {
            get {
                return this.fACTORY_NBRField;
            }
            set {
                this.fACTORY_NBRField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MATERIAL_GROUP {
            get {
                return this.mATERIAL_GROUPField;
            }
            set {
                this.mATERIAL_GROUPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MAX_PLATES {
            get {
                return this.mAX_PLATESField;
            }
            set {
                this.mAX_PLATESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MIN_PLATES {
            get {
                return this.mIN_PLATESField;
            }
            set {
                this.mIN_PLATESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string MQS {
            get {
                return this.mQSField;
            }
            set {
                this.mQSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLATE_NBR_HIGH {
            get {
                return this.pLATE_NBR_HIGHField;
            }
            set {
                this.pLATE_NBR_HIGHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLATE_NBR_LOW {
            get {
                return this.pLATE_NBR_LOWField;
            }
            set {
                this.pLATE_NBR_LOWField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PRESSURE_GROUP {
            get {
                return this.pRESSURE_GROUPField;
            }
            set {
                this.pRESSURE_GROUPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SIDE {
            get {
                return this.sIDEField;
            }
            set {
                this.sIDEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SIZE_GROUP {
            get {
                return this.sIZE_GROUPField;
            }
            set {
                this.sIZE_GROUPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string SUBTYPE_GROUP {
            get {
                return this.sUBTYPE_GROUPField;
            }
            set {
                this.sUBTYPE_GROUPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TYPE {
            get {
                return this.tYPEField;
            }
            set {
                this.tYPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TYPE_GROUP {
            get {
                return this.tYPE_GROUPField;
            }
            set {
                this.tYPE_GROUPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string XPC_TYPE_SIZE {
            get {
                return this.xPC_TYPE_SIZEField;
            }
            set {
                this.xPC_TYPE_SIZEField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://SSPCalculationDataToIFS.HeatexchangerOutput")]
    public partial class HeatexchangerOutputType {
        
        private AccessoryType[] aCCESSORIESField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ACCESSORY", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public AccessoryType[] ACCESSORIES {
            get {
                return this.aCCESSORIESField;
            }
            set {
                this.aCCESSORIESField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://SSPCalculationDataToIFS.StatusResponse")]
    public partial class Response {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    public delegate void RecieveSSPData_OperationCompletedEventHandler(object sender, RecieveSSPData_OperationCompletedEventArgs e);
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class RecieveSSPData_OperationCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RecieveSSPData_OperationCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public Response Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((Response)(this.results[0]));
            }
        }
    }
}
