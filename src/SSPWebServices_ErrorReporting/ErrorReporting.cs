namespace SELDALIX.SSP.SSPWebServices_ErrorReporting {
    /// <summary>
    /// SOAP proxy for the error-reporting service, in the style of Licensing.cs. ErrHandler sends
    /// each logged exception (its XML text) with the user's e-mail address and does not wait for
    /// the reply.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="ErrorReportingSoap", Namespace="http://webservices.example/sspg7")]
    public class ErrorReporting : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback ReportErrorWithEmailOperationCompleted;
        
        /// <summary>
        /// The endpoint comes from application settings, like the Licensing proxy's.
        /// </summary>
        public ErrorReporting() {
            // The address is read once here and stays fixed for the life of this instance.
            this.Url = global::SELDALIX.SSP.Properties.Settings.Default.SSP_SSPWebServices_ErrorReporting_ErrorReporting;
        }
        
        public event ReportErrorWithEmailCompletedEventHandler ReportErrorWithEmailCompleted;
        
        
        public void ReportErrorWithEmailAsync(string exception, string email) {
            this.ReportErrorWithEmailAsync(exception, email, null);
        }
        
        public void ReportErrorWithEmailAsync(string exception, string email, object userState) {
            // The callback is built on the first call and reused, so every call on this instance
            // reports through the same callback.
            if ((this.ReportErrorWithEmailOperationCompleted == null)) {
                this.ReportErrorWithEmailOperationCompleted = new System.Threading.SendOrPostCallback(this.OnReportErrorWithEmailOperationCompleted);
            }
            // This returns at once. The operation name and the argument order (exception, then
            // email) must match the service's ReportErrorWithEmail, since the call is made by
            // name.
            this.InvokeAsync("ReportErrorWithEmail", new object[] {
                        exception,
                        email}, this.ReportErrorWithEmailOperationCompleted, userState);
        }
        
        private void OnReportErrorWithEmailOperationCompleted(object arg) {
            // With no handler attached, the outcome is dropped, including any error from the send.
            if ((this.ReportErrorWithEmailCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Only the error, cancellation flag and user state are passed on, as the operation
                // returns no value.
                this.ReportErrorWithEmailCompleted(this, new global::System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    public delegate void ReportErrorWithEmailCompletedEventHandler(object sender, global::System.ComponentModel.AsyncCompletedEventArgs e);
}
