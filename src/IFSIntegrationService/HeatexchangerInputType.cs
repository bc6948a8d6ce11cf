namespace SELDALIX.SSP.IFSIntegrationService {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.34234")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://SSPCalculationDataToIFS.HeatexchangerInput")]
    public partial class HeatexchangerInputType {
        
        private System.Nullable<uint> iD_COUNTERField;
        
        private System.Nullable<uint> bASKET_IDField;
        
        private string cALCULATION_TYPEField;
        
        private string fLUID_SIDE_1Field;
        
        private string fLUID_SIDE_2Field;
        
        private string hEATEXCHANGERSField;
        
        private double hEATLOAD_SIField;
        
        private double iN_TEMP1_SIField;
        
        private double iN_TEMP2_SIField;
        
        private double oUT_TEMP1_SIField;
        
        private double oUT_TEMP2_SIField;
        
        private double fLOW1_SIField;
        
        private double fLOW2_SIField;
        
        private double mDP1_SIField;
        
        private double mDP2_SIField;
        
        private string pASSESField;
        
        private string pLATESField;
        
        private string cHANNELField;
        
        private string osField;
        
        private string ffField;
        
        private string aUTO_PERFORMANCEField;
        
        private string cO_CURRENTField;
        
        private double hEAT_LOADB_SIField;
        
        private double iN_TEMP1B_SIField;
        
        private double oUT_TEMP1B_SIField;
        
        private double fLOW_1B_SIField;
        
        private double mDP1B_SIField;
        
        private string cONDENSING_FLUIDField;
        
        private double xIN_SIField;
        
        private double xOUT_SIField;
        
        private double cOND_TEMP_SIField;
        
        private double sUB_COOLING_SIField;
        
        private double xIN_B_SIField;
        
        private double xOUT_B_SIField;
        
        private double cOND_TEMP_B_SIField;
        
        private double sUB_COOLING_B_SIField;
        
        private string eVAPORATING_FLUIDField;
        
        private double tLIQ_EXP_SIField;
        
        private double eVAP_TEMP_SIField;
        
        private double sUPER_HEATING_SIField;
        
        private double tLIQ_EXP_B_SIField;
        
        private double eVAP_TEMP_B_SIField;
        
        private double sUPER_HEATING_B_SIField;
        
        private double x_IN1_SIField;
        
        private double x_IN2_SIField;
        
        private double x_OUT1_SIField;
        
        private double x_OUT2_SIField;
        
        private string aUTO_PERFORMANCE_VAPField;
        
        private string aUTO_PERFORMANCE_CONDField;
        
        private string iNCLUDE_FLOW_FROM_RADIATORField;
        
        private string pLATES_PRE_STAGEField;
        
        private string pLATES_AFTER_STAGEField;
        
        private string rODTAG1Field;
        
        private string rODTAG2Field;
        
        private string rODTAG3Field;
        
        private string rODTAG4Field;
        
        private string rODTAG5Field;
        
        private string rODTAG6Field;
        
        private string rODTAG7Field;
        
        private string rODTAG8Field;
        
        private string rODTAG9Field;
        
        private string rODTAG10Field;
        
        private double cONCENTRATION_1_SIField;
        
        private double pRESSURE_1_SIField;
        
        private double cONCENTRATION_2_SIField;
        
        private double pRESSURE_2_SIField;
        
        private string iS_GAS_1Field;
        
        private string iS_GAS_2Field;
        
        private HeatexchangerOutputType oUTPUTField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public System.Nullable<uint> ID_COUNTER {
            get {
                return this.iD_COUNTERField;
            }
            set {
                this.iD_COUNTERField = value;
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
        public string CALCULATION_TYPE {
            get {
                return this.cALCULATION_TYPEField;
            }
            set {
                this.cALCULATION_TYPEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FLUID_SIDE_1 {
            get {
                return this.fLUID_SIDE_1Field;
            }
            set {
                this.fLUID_SIDE_1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FLUID_SIDE_2 {
            get {
                return this.fLUID_SIDE_2Field;
            }
            set {
                this.fLUID_SIDE_2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string HEATEXCHANGERS {
            get {
                return this.hEATEXCHANGERSField;
            }
            set {
                this.hEATEXCHANGERSField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double HEATLOAD_SI {
            get {
                return this.hEATLOAD_SIField;
            }
            set {
                this.hEATLOAD_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double IN_TEMP1_SI {
            get {
                return this.iN_TEMP1_SIField;
            }
            set {
                this.iN_TEMP1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double IN_TEMP2_SI {
            get {
                return this.iN_TEMP2_SIField;
            }
            set {
                this.iN_TEMP2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double OUT_TEMP1_SI {
            get {
                return this.oUT_TEMP1_SIField;
            }
            set {
                this.oUT_TEMP1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double OUT_TEMP2_SI {
            get {
                return this.oUT_TEMP2_SIField;
            }
            set {
                this.oUT_TEMP2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FLOW1_SI {
            get {
                return this.fLOW1_SIField;
            }
            set {
                this.fLOW1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FLOW2_SI {
            get {
                return this.fLOW2_SIField;
            }
            set {
                this.fLOW2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double MDP1_SI {
            get {
                return this.mDP1_SIField;
            }
            set {
                this.mDP1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double MDP2_SI {
            get {
                return this.mDP2_SIField;
            }
            set {
                this.mDP2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PASSES {
            get {
                return this.pASSESField;
            }
            set {
                this.pASSESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLATES {
            get {
                return this.pLATESField;
            }
            set {
                this.pLATESField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CHANNEL {
            get {
                return this.cHANNELField;
            }
            set {
                this.cHANNELField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string OS {
            get {
                return this.osField;
            }
            set {
                this.osField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string FF {
            get {
                return this.ffField;
            }
            set {
                this.ffField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AUTO_PERFORMANCE {
            get {
                return this.aUTO_PERFORMANCEField;
            }
            set {
                this.aUTO_PERFORMANCEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CO_CURRENT {
            get {
                return this.cO_CURRENTField;
            }
            set {
                this.cO_CURRENTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double HEAT_LOADB_SI {
            get {
                return this.hEAT_LOADB_SIField;
            }
            set {
                this.hEAT_LOADB_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double IN_TEMP1B_SI {
            get {
                return this.iN_TEMP1B_SIField;
            }
            set {
                this.iN_TEMP1B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double OUT_TEMP1B_SI {
            get {
                return this.oUT_TEMP1B_SIField;
            }
            set {
                this.oUT_TEMP1B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FLOW_1B_SI {
            get {
                return this.fLOW_1B_SIField;
            }
            set {
                this.fLOW_1B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double MDP1B_SI {
            get {
                return this.mDP1B_SIField;
            }
            set {
                this.mDP1B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string CONDENSING_FLUID {
            get {
                return this.cONDENSING_FLUIDField;
            }
            set {
                this.cONDENSING_FLUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double XIN_SI {
            get {
                return this.xIN_SIField;
            }
            set {
                this.xIN_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double XOUT_SI {
            get {
                return this.xOUT_SIField;
            }
            set {
                this.xOUT_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double COND_TEMP_SI {
            get {
                return this.cOND_TEMP_SIField;
            }
            set {
                this.cOND_TEMP_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SUB_COOLING_SI {
            get {
                return this.sUB_COOLING_SIField;
            }
            set {
                this.sUB_COOLING_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double XIN_B_SI {
            get {
                return this.xIN_B_SIField;
            }
            set {
                this.xIN_B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double XOUT_B_SI {
            get {
                return this.xOUT_B_SIField;
            }
            set {
                this.xOUT_B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double COND_TEMP_B_SI {
            get {
                return this.cOND_TEMP_B_SIField;
            }
            set {
                this.cOND_TEMP_B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SUB_COOLING_B_SI {
            get {
                return this.sUB_COOLING_B_SIField;
            }
            set {
                this.sUB_COOLING_B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string EVAPORATING_FLUID {
            get {
                return this.eVAPORATING_FLUIDField;
            }
            set {
                this.eVAPORATING_FLUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TLIQ_EXP_SI {
            get {
                return this.tLIQ_EXP_SIField;
            }
            set {
                this.tLIQ_EXP_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double EVAP_TEMP_SI {
            get {
                return this.eVAP_TEMP_SIField;
            }
            set {
                this.eVAP_TEMP_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SUPER_HEATING_SI {
            get {
                return this.sUPER_HEATING_SIField;
            }
            set {
                this.sUPER_HEATING_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TLIQ_EXP_B_SI {
            get {
                return this.tLIQ_EXP_B_SIField;
            }
            set {
                this.tLIQ_EXP_B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double EVAP_TEMP_B_SI {
            get {
                return this.eVAP_TEMP_B_SIField;
            }
            set {
                this.eVAP_TEMP_B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double SUPER_HEATING_B_SI {
            get {
                return this.sUPER_HEATING_B_SIField;
            }
            set {
                this.sUPER_HEATING_B_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double X_IN1_SI {
            get {
                return this.x_IN1_SIField;
            }
            set {
                this.x_IN1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double X_IN2_SI {
            get {
                return this.x_IN2_SIField;
            }
            set {
                this.x_IN2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double X_OUT1_SI {
            get {
                return this.x_OUT1_SIField;
            }
            set {
                this.x_OUT1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double X_OUT2_SI {
            get {
                return this.x_OUT2_SIField;
            }
            set {
                this.x_OUT2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AUTO_PERFORMANCE_VAP {
            get {
                return this.aUTO_PERFORMANCE_VAPField;
            }
            set {
                this.aUTO_PERFORMANCE_VAPField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string AUTO_PERFORMANCE_COND {
            get {
                return this.aUTO_PERFORMANCE_CONDField;
            }
            set {
                this.aUTO_PERFORMANCE_CONDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string INCLUDE_FLOW_FROM_RADIATOR {
            get {
                return this.iNCLUDE_FLOW_FROM_RADIATORField;
            }
            set {
                this.iNCLUDE_FLOW_FROM_RADIATORField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLATES_PRE_STAGE {
            get {
                return this.pLATES_PRE_STAGEField;
            }
            set {
                this.pLATES_PRE_STAGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string PLATES_AFTER_STAGE {
            get {
                return this.pLATES_AFTER_STAGEField;
            }
            set {
                this.pLATES_AFTER_STAGEField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG1 {
            get {
                return this.rODTAG1Field;
            }
            set {
                this.rODTAG1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG2 {
            get {
                return this.rODTAG2Field;
            }
            set {
                this.rODTAG2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG3 {
            get {
                return this.rODTAG3Field;
            }
            set {
                this.rODTAG3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG4 {
            get {
                return this.rODTAG4Field;
            }
            set {
                this.rODTAG4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG5 {
            get {
                return this.rODTAG5Field;
            }
            set {
                this.rODTAG5Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG6 {
            get {
                return this.rODTAG6Field;
            }
            set {
                this.rODTAG6Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG7 {
            get {
                return this.rODTAG7Field;
            }
            set {
                this.rODTAG7Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG8 {
            get {
                return this.rODTAG8Field;
            }
            set {
                this.rODTAG8Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG9 {
            get {
                return this.rODTAG9Field;
            }
            set {
                this.rODTAG9Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string RODTAG10 {
            get {
                return this.rODTAG10Field;
            }
            set {
                this.rODTAG10Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double CONCENTRATION_1_SI {
            get {
                return this.cONCENTRATION_1_SIField;
            }
            set {
                this.cONCENTRATION_1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double PRESSURE_1_SI {
            get {
                return this.pRESSURE_1_SIField;
            }
            set {
                this.pRESSURE_1_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double CONCENTRATION_2_SI {
            get {
                return this.cONCENTRATION_2_SIField;
            }
            set {
                this.cONCENTRATION_2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double PRESSURE_2_SI {
            get {
                return this.pRESSURE_2_SIField;
            }
            set {
                this.pRESSURE_2_SIField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IS_GAS_1 {
            get {
                return this.iS_GAS_1Field;
            }
            set {
                this.iS_GAS_1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string IS_GAS_2 {
            get {
                return this.iS_GAS_2Field;
            }
            set {
                this.iS_GAS_2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HeatexchangerOutputType OUTPUT {
            get {
                return this.oUTPUTField;
            }
            set {
                this.oUTPUTField = value;
            }
        }
    }
}
