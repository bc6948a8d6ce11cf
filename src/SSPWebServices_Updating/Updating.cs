namespace SELDALIX.SSP.SSPWebServices_Updating {
    /// <summary>
    /// SOAP proxy for the update service, in the style of Licensing.cs. The background updater
    /// (MainForm.Commands.cs Updater_DoWork) asks it for the hash of a data file and hands that hash and
    /// this Url to the database, which fetches the file again when its own copy differs.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="UpdatingSoap", Namespace="http://webservices.example/sspg7")]
    public class Updating : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// The endpoint comes from application settings, like the Licensing proxy's.
        /// </summary>
        public Updating() {
            this.Url = global::SELDALIX.SSP.Properties.Settings.Default.SSP_SSPWebServices_Updating_Updating;
        }
        
        /// <summary>
        /// Returns the MD5 hash of the named file as the service holds it, as 32 lower-case hex
        /// digits.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/GetFileHash", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetFileHash(string fileName) {
            object[] results = this.Invoke("GetFileHash", new object[] {
                        fileName});
            return ((string)(results[0]));
        }
    }
}
