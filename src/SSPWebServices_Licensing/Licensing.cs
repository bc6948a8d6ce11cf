/*
 * Wraps a set of remote SOAP operations in one client class so the rest of the program can call
 * them as ordinary methods. Each operation comes in three forms. A blocking method passes its
 * arguments to Invoke and casts the first result. A pair of Async overloads starts the call
 * through InvokeAsync with a completion callback created on first use. A private handler turns the
 * finished call into the operation's public event. The endpoint is read from application settings
 * at construction. The Url and UseDefaultCredentials overrides share one flag, so default
 * credentials are switched on for a local high-port endpoint and dropped when the URL moves away,
 * unless a caller has set them directly.
 */
namespace SELDALIX.SSP.SSPWebServices_Licensing {
    /// <summary>
    /// The binding attribute ties the class to a single binding name and namespace, and every
    /// operation below repeats that namespace for both request and response, so moving the service
    /// to another namespace means editing the binding and every operation attribute together.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.18408")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.Web.Services.WebServiceBindingAttribute(Name="LicensingSoap", Namespace="http://webservices.example/sspg7")]
    public class Licensing : global::System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <summary>
        /// One completion callback per operation. Each starts null, is built the first time its
        /// Async overload runs, and is reused by every later async call of the same operation on
        /// this instance, so each delegate is created at most once.
        /// </summary>
        private System.Threading.SendOrPostCallback ApplyForLicenseOperationCompleted;
        private System.Threading.SendOrPostCallback ApplyForLicense1OperationCompleted;
        private System.Threading.SendOrPostCallback ApplyForLicense2OperationCompleted;
        private System.Threading.SendOrPostCallback ApplyForLicense_V1OperationCompleted;
        private System.Threading.SendOrPostCallback ApplyForLicense_V2OperationCompleted;
        private System.Threading.SendOrPostCallback ApplyForLicense_V3OperationCompleted;
        private System.Threading.SendOrPostCallback GetLicenseDetailsOperationCompleted;
        private System.Threading.SendOrPostCallback GetLicenseDetails_V1OperationCompleted;
        private System.Threading.SendOrPostCallback GetWebServiceHealthOperationCompleted;
        private System.Threading.SendOrPostCallback GetLicenseDetailsFromFootprintOperationCompleted;
        private System.Threading.SendOrPostCallback CheckLicenseOperationCompleted;
        private System.Threading.SendOrPostCallback UpdateOfflineActivationOperationCompleted;
        private System.Threading.SendOrPostCallback UpdateLicenseDetailsOperationCompleted;
        private System.Threading.SendOrPostCallback UpdateLicenseDetails_WebOperationCompleted;
        private System.Threading.SendOrPostCallback NotifySeldalixOperationCompleted;
        private System.Threading.SendOrPostCallback NotifySeldalixPowerUserOperationCompleted;
        private System.Threading.SendOrPostCallback NotifySeldalixPowerUserWithKeyOperationCompleted;
        private System.Threading.SendOrPostCallback SendMailToSeldalixOperationCompleted;
        private System.Threading.SendOrPostCallback GetDateOperationCompleted;
        private System.Threading.SendOrPostCallback GetXmlDetailsOperationCompleted;
        private System.Threading.SendOrPostCallback UpdateLicenseXmlOperationCompleted;
        private System.Threading.SendOrPostCallback PowerUserFilterOperationCompleted;
        /// <summary>
        /// The callbacks do no work of their own; each points at the private handler for its
        /// operation, which in turn raises that operation's public event.
        /// </summary>
        private System.Threading.SendOrPostCallback SSPServiceVersionOperationCompleted;
        /// <summary>
        /// True when the credential setting must be left alone by the Url setter: after a caller
        /// assigns UseDefaultCredentials, or when the starting endpoint was not a local high-port
        /// one. It is false only while default credentials were turned on automatically by the
        /// constructor.
        /// </summary>
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <summary>
        /// Takes its endpoint from the application's settings, so each new instance starts at
        /// whatever URL is configured there. The local check below builds a Uri from that value and
        /// throws if it is not an absolute URI; a null or empty setting is treated as not local.
        /// </summary>
        public Licensing() {
            this.Url = global::SELDALIX.SSP.Properties.Settings.Default.SSP_SSPWebServices_Licensing_Licensing;
            // Uses the Url just assigned. When the configured endpoint is a localhost address on
            // port 1024 or above, default credentials are switched on automatically.
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                // This assignment goes through the overriding UseDefaultCredentials property
                // below, whose setter marks the choice as explicit.
                this.UseDefaultCredentials = true;
                // Must follow the assignment above: it clears the flag that the property setter
                // just raised, so the credentials count as automatic and the Url setter may take
                // them back later.
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                // For any other endpoint the flag is raised at once, so later Url changes never
                // touch the credential setting and it stays at the base class default unless a
                // caller changes it.
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <summary>
        /// Hides the base Url with the new keyword, so the credential logic runs only when the URL
        /// is set through a reference typed as this class; setting it through a base-typed
        /// reference skips the check.
        /// </summary>
        public new string Url {
            get {
                return base.Url;
            }
            set {
                // Drops default credentials only when all three hold: the current URL is local,
                // the credentials were set automatically, and the new URL is not local. Example:
                // built on localhost port 8080 (credentials on, flag false), then pointed at a
                // remote host on port 80, the setter turns credentials off. Pointing it back at
                // localhost later does not turn them on again, because the current URL is no
                // longer local.
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    // Writes the base property directly rather than this class's setter, so the
                    // flag stays false and the move is not recorded as a caller's explicit choice.
                    base.UseDefaultCredentials = false;
                }
                // Assigned after the check on purpose, since the condition above reads the old
                // value through base.Url; swapping the order would compare the new URL with
                // itself.
                base.Url = value;
            }
        }
        
        /// <summary>
        /// Hides the base property so that any assignment by a caller, true or false, raises the
        /// flag and stops the Url setter from overriding the caller's choice.
        /// </summary>
        public new bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                // The value is stored first, then the flag is raised. The constructor depends on
                // this setter raising the flag, which is why it resets the flag straight
                // afterwards.
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <summary>
        /// Raised only from the matching private completion handler after an ApplyForLicenseAsync
        /// call finishes, with this client as sender. Without a subscriber, the result or error of
        /// the async call is dropped.
        /// </summary>
        public event ApplyForLicenseCompletedEventHandler ApplyForLicenseCompleted;
        
        /// <summary>
        /// Same pattern as the event above, for the ApplyForLicense1 operation; each operation has
        /// its own event so handlers of one never see results of another.
        /// </summary>
        public event ApplyForLicense1CompletedEventHandler ApplyForLicense1Completed;
        
        public event ApplyForLicense2CompletedEventHandler ApplyForLicense2Completed;
        
        public event ApplyForLicense_V1CompletedEventHandler ApplyForLicense_V1Completed;
        
        public event ApplyForLicense_V2CompletedEventHandler ApplyForLicense_V2Completed;
        
        /// <summary>
        /// The three versioned apply events differ only in the operation whose completion they
        /// report; their argument types are distinct classes named after each operation.
        /// </summary>
        public event ApplyForLicense_V3CompletedEventHandler ApplyForLicense_V3Completed;
        
        public event GetLicenseDetailsCompletedEventHandler GetLicenseDetailsCompleted;
        
        public event GetLicenseDetails_V1CompletedEventHandler GetLicenseDetails_V1Completed;
        
        public event GetWebServiceHealthCompletedEventHandler GetWebServiceHealthCompleted;
        
        public event GetLicenseDetailsFromFootprintCompletedEventHandler GetLicenseDetailsFromFootprintCompleted;
        
        /// <summary>
        /// Raised for CheckLicenseAsync completions; as with every event here, nothing is raised
        /// when no handler is attached at the moment the call completes.
        /// </summary>
        public event CheckLicenseCompletedEventHandler CheckLicenseCompleted;
        
        /// <summary>
        /// The only event whose arguments carry no result, because UpdateOfflineActivation returns
        /// nothing; its handler receives plain AsyncCompletedEventArgs.
        /// </summary>
        public event UpdateOfflineActivationCompletedEventHandler UpdateOfflineActivationCompleted;
        
        public event UpdateLicenseDetailsCompletedEventHandler UpdateLicenseDetailsCompleted;
        
        public event UpdateLicenseDetails_WebCompletedEventHandler UpdateLicenseDetails_WebCompleted;
        
        public event NotifySeldalixCompletedEventHandler NotifySeldalixCompleted;
        
        public event NotifySeldalixPowerUserCompletedEventHandler NotifySeldalixPowerUserCompleted;
        
        public event NotifySeldalixPowerUserWithKeyCompletedEventHandler NotifySeldalixPowerUserWithKeyCompleted;
        
        public event SendMailToSeldalixCompletedEventHandler SendMailToSeldalixCompleted;
        
        public event GetDateCompletedEventHandler GetDateCompleted;
        
        public event GetXmlDetailsCompletedEventHandler GetXmlDetailsCompleted;
        
        public event UpdateLicenseXmlCompletedEventHandler UpdateLicenseXmlCompleted;
        
        /// <summary>
        /// Raised when PowerUserFilterAsync completes; its argument type is built from the raw
        /// results, which for this operation hold a DataTable rather than a string.
        /// </summary>
        public event PowerUserFilterCompletedEventHandler PowerUserFilterCompleted;
        
        /// <summary>
        /// The last event; it reports completions of SSPServiceVersionAsync, which sends no
        /// arguments.
        /// </summary>
        public event SSPServiceVersionCompletedEventHandler SSPServiceVersionCompleted;
        
        /// <summary>
        /// Document/literal with wrapped parameters: the arguments are sent as child elements of
        /// one request element named after the operation, in the order they appear in the array
        /// passed to Invoke.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/ApplyForLicense", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ApplyForLicense(string licenseXml) {
            // Invoke blocks until the response arrives and looks the operation up by this string,
            // which must match the name of the calling method for its metadata to be found. A SOAP
            // fault from the service surfaces as an exception thrown here.
            object[] results = this.Invoke("ApplyForLicense", new object[] {
                        licenseXml});
            // The service's return value is the first entry of the results array and is cast back
            // to string; a response whose first value is not a string makes this cast throw.
            return ((string)(results[0]));
        }
        
        /// <summary>
        /// Passes a null user state, which means the call cannot be singled out later through
        /// CancelAsync by a user-state token of its own.
        /// </summary>
        public void ApplyForLicenseAsync(string licenseXml) {
            this.ApplyForLicenseAsync(licenseXml, null);
        }
        
        /// <summary>
        /// The user state comes back unchanged in the completed event's arguments, and it is also
        /// the token CancelAsync takes to cancel this particular call.
        /// </summary>
        public void ApplyForLicenseAsync(string licenseXml, object userState) {
            // Creates the callback only on first use; later calls reuse it, so every async
            // ApplyForLicense on this instance completes through the same handler.
            if ((this.ApplyForLicenseOperationCompleted == null)) {
                this.ApplyForLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyForLicenseOperationCompleted);
            }
            // Returns straight away; the request runs in the background and its outcome reaches
            // the callback as InvokeCompletedEventArgs.
            this.InvokeAsync("ApplyForLicense", new object[] {
                        licenseXml}, this.ApplyForLicenseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Receives the boxed completion data from the protocol base class and forwards it to
        /// subscribers of ApplyForLicenseCompleted.
        /// </summary>
        private void OnApplyForLicenseOperationCompleted(object arg) {
            // With no subscriber the completion is discarded, including any error, so a failed
            // async call goes unnoticed unless a handler is attached before it finishes.
            if ((this.ApplyForLicenseCompleted != null)) {
                // The argument is always InvokeCompletedEventArgs when it comes from InvokeAsync,
                // which this class uses for every async start.
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Copies the results array, error, cancel flag and user state into the operation's
                // own argument type, so a handler receives them typed for this operation.
                this.ApplyForLicenseCompleted(this, new ApplyForLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The request element for this operation is named ApplyForLicense1 and its SOAP action
        /// differs from ApplyForLicense, though the argument list is identical.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/ApplyForLicense1", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ApplyForLicense1(string licenseXml) {
            // The string here must be ApplyForLicense1, not ApplyForLicense; a mismatch would send
            // the request to the other operation or fail to find the method's metadata.
            object[] results = this.Invoke("ApplyForLicense1", new object[] {
                        licenseXml});
            return ((string)(results[0]));
        }
        
        public void ApplyForLicense1Async(string licenseXml) {
            this.ApplyForLicense1Async(licenseXml, null);
        }
        
        /// <summary>
        /// Same flow as ApplyForLicenseAsync, with its own cached callback so completions of the
        /// two operations never mix.
        /// </summary>
        public void ApplyForLicense1Async(string licenseXml, object userState) {
            if ((this.ApplyForLicense1OperationCompleted == null)) {
                this.ApplyForLicense1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyForLicense1OperationCompleted);
            }
            this.InvokeAsync("ApplyForLicense1", new object[] {
                        licenseXml}, this.ApplyForLicense1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards ApplyForLicense1 completions only; with no subscriber the result is dropped.
        /// </summary>
        private void OnApplyForLicense1OperationCompleted(object arg) {
            if ((this.ApplyForLicense1Completed != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyForLicense1Completed(this, new ApplyForLicense1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Third single-argument apply operation; the license XML string is the only element inside
        /// the request wrapper.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/ApplyForLicense2", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ApplyForLicense2(string licenseXml) {
            // Blocks until the service answers; the first result is cast to string below.
            object[] results = this.Invoke("ApplyForLicense2", new object[] {
                        licenseXml});
            return ((string)(results[0]));
        }
        
        public void ApplyForLicense2Async(string licenseXml) {
            this.ApplyForLicense2Async(licenseXml, null);
        }
        
        /// <summary>
        /// Cached-callback pattern again, tied to the ApplyForLicense2 handler.
        /// </summary>
        public void ApplyForLicense2Async(string licenseXml, object userState) {
            if ((this.ApplyForLicense2OperationCompleted == null)) {
                this.ApplyForLicense2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyForLicense2OperationCompleted);
            }
            this.InvokeAsync("ApplyForLicense2", new object[] {
                        licenseXml}, this.ApplyForLicense2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the outcome in ApplyForLicense2CompletedEventArgs before raising the event.
        /// </summary>
        private void OnApplyForLicense2OperationCompleted(object arg) {
            if ((this.ApplyForLicense2Completed != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyForLicense2Completed(this, new ApplyForLicense2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Adds a string array after the license XML; with literal wrapped encoding the array is
        /// serialized as a nested element holding one child per entry.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/ApplyForLicense_V1", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ApplyForLicense_V1(string licenseXml, string[] puValues) {
            // The array order must stay license XML first, values second, matching the method's
            // parameters; Invoke serializes by position, so swapping them would put each value
            // under the wrong element.
            object[] results = this.Invoke("ApplyForLicense_V1", new object[] {
                        licenseXml,
                        puValues});
            // Result is again the first entry, cast to string.
            return ((string)(results[0]));
        }
        
        public void ApplyForLicense_V1Async(string licenseXml, string[] puValues) {
            this.ApplyForLicense_V1Async(licenseXml, puValues, null);
        }
        
        /// <summary>
        /// Both arguments go into the async request in the same order as the blocking call; the
        /// user state is handled separately and never sent to the service.
        /// </summary>
        public void ApplyForLicense_V1Async(string licenseXml, string[] puValues, object userState) {
            if ((this.ApplyForLicense_V1OperationCompleted == null)) {
                this.ApplyForLicense_V1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyForLicense_V1OperationCompleted);
            }
            this.InvokeAsync("ApplyForLicense_V1", new object[] {
                        licenseXml,
                        puValues}, this.ApplyForLicense_V1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raised on completion of ApplyForLicense_V1Async only; the other versioned apply
        /// operations have separate handlers and events.
        /// </summary>
        private void OnApplyForLicense_V1OperationCompleted(object arg) {
            if ((this.ApplyForLicense_V1Completed != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyForLicense_V1Completed(this, new ApplyForLicense_V1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <summary>
        /// Same parameter list as ApplyForLicense_V1 but a different SOAP action and request
        /// element name, so the service tells the two apart by operation name alone.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/ApplyForLicense_V2", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ApplyForLicense_V2(string licenseXml, string[] puValues) {
            // An empty array and a null array are passed through as given; how the service treats
            // either is decided on its side.
            object[] results = this.Invoke("ApplyForLicense_V2", new object[] {
                        licenseXml,
                        puValues});
            return ((string)(results[0]));
        }
        
        public void ApplyForLicense_V2Async(string licenseXml, string[] puValues) {
            this.ApplyForLicense_V2Async(licenseXml, puValues, null);
        }
        
        /// <summary>
        /// Starts the ApplyForLicense_V2 call in the background and returns at once.
        /// </summary>
        public void ApplyForLicense_V2Async(string licenseXml, string[] puValues, object userState) {
            if ((this.ApplyForLicense_V2OperationCompleted == null)) {
                this.ApplyForLicense_V2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyForLicense_V2OperationCompleted);
            }
            this.InvokeAsync("ApplyForLicense_V2", new object[] {
                        licenseXml,
                        puValues}, this.ApplyForLicense_V2OperationCompleted, userState);
        }
        
        /// <summary>
        /// Copies the completion into ApplyForLicense_V2CompletedEventArgs for subscribers.
        /// </summary>
        private void OnApplyForLicense_V2OperationCompleted(object arg) {
            if ((this.ApplyForLicense_V2Completed != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyForLicense_V2Completed(this, new ApplyForLicense_V2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// The third versioned apply operation, again taking the license XML and a string array.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/ApplyForLicense_V3", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ApplyForLicense_V3(string licenseXml, string[] puValues) {
            // Argument order matches the V1 and V2 calls, so switching a caller between versions
            // needs only a change of method name.
            object[] results = this.Invoke("ApplyForLicense_V3", new object[] {
                        licenseXml,
                        puValues});
            return ((string)(results[0]));
        }
        
        public void ApplyForLicense_V3Async(string licenseXml, string[] puValues) {
            this.ApplyForLicense_V3Async(licenseXml, puValues, null);
        }
        
        /// <summary>
        /// Lazily binds the V3 callback before starting the background call.
        /// </summary>
        public void ApplyForLicense_V3Async(string licenseXml, string[] puValues, object userState) {
            if ((this.ApplyForLicense_V3OperationCompleted == null)) {
                this.ApplyForLicense_V3OperationCompleted = new System.Threading.SendOrPostCallback(this.OnApplyForLicense_V3OperationCompleted);
            }
            this.InvokeAsync("ApplyForLicense_V3", new object[] {
                        licenseXml,
                        puValues}, this.ApplyForLicense_V3OperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises ApplyForLicense_V3Completed when a subscriber exists.
        /// </summary>
        private void OnApplyForLicense_V3OperationCompleted(object arg) {
            if ((this.ApplyForLicense_V3Completed != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.ApplyForLicense_V3Completed(this, new ApplyForLicense_V3CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends an email string and a footprint string as two elements of the request, in that
        /// order.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/GetLicenseDetails", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLicenseDetails(string email, string footprint) {
            // Email is placed before footprint in the array; the order must match the parameter
            // list for each value to land under its own element.
            object[] results = this.Invoke("GetLicenseDetails", new object[] {
                        email,
                        footprint});
            return ((string)(results[0]));
        }
        
        public void GetLicenseDetailsAsync(string email, string footprint) {
            this.GetLicenseDetailsAsync(email, footprint, null);
        }
        
        /// <summary>
        /// The user state lets one GetLicenseDetails call be told apart from another still running
        /// when both finish into the same event.
        /// </summary>
        public void GetLicenseDetailsAsync(string email, string footprint, object userState) {
            if ((this.GetLicenseDetailsOperationCompleted == null)) {
                this.GetLicenseDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseDetailsOperationCompleted);
            }
            this.InvokeAsync("GetLicenseDetails", new object[] {
                        email,
                        footprint}, this.GetLicenseDetailsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards GetLicenseDetails completions; the string result is carried inside the event
        /// arguments built from the raw results array.
        /// </summary>
        private void OnGetLicenseDetailsOperationCompleted(object arg) {
            if ((this.GetLicenseDetailsCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenseDetailsCompleted(this, new GetLicenseDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes the same email and footprint pair as GetLicenseDetails but calls a different
        /// operation.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/GetLicenseDetails_V1", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLicenseDetails_V1(string email, string footprint) {
            // Blocks on the GetLicenseDetails_V1 operation and returns its first result as a
            // string.
            object[] results = this.Invoke("GetLicenseDetails_V1", new object[] {
                        email,
                        footprint});
            return ((string)(results[0]));
        }
        
        public void GetLicenseDetails_V1Async(string email, string footprint) {
            this.GetLicenseDetails_V1Async(email, footprint, null);
        }
        
        /// <summary>
        /// Creates the GetLicenseDetails_V1 callback once and reuses it for later async calls.
        /// </summary>
        public void GetLicenseDetails_V1Async(string email, string footprint, object userState) {
            if ((this.GetLicenseDetails_V1OperationCompleted == null)) {
                this.GetLicenseDetails_V1OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseDetails_V1OperationCompleted);
            }
            this.InvokeAsync("GetLicenseDetails_V1", new object[] {
                        email,
                        footprint}, this.GetLicenseDetails_V1OperationCompleted, userState);
        }
        
        /// <summary>
        /// Discards the completion if no handler is attached, as every handler here does.
        /// </summary>
        private void OnGetLicenseDetails_V1OperationCompleted(object arg) {
            if ((this.GetLicenseDetails_V1Completed != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenseDetails_V1Completed(this, new GetLicenseDetails_V1CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no arguments; the request wrapper element is sent empty.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/GetWebServiceHealth", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool GetWebServiceHealth() {
            // An empty object array, not null, is passed because the operation has no parameters.
            object[] results = this.Invoke("GetWebServiceHealth", new object[0]);
            // Unboxes the first result to bool; a result that is not a boolean makes the cast
            // throw.
            return ((bool)(results[0]));
        }
        
        public void GetWebServiceHealthAsync() {
            this.GetWebServiceHealthAsync(null);
        }
        
        /// <summary>
        /// Starts the argument-free call in the background; the answer arrives through the
        /// GetWebServiceHealthCompleted event.
        /// </summary>
        public void GetWebServiceHealthAsync(object userState) {
            if ((this.GetWebServiceHealthOperationCompleted == null)) {
                this.GetWebServiceHealthOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetWebServiceHealthOperationCompleted);
            }
            this.InvokeAsync("GetWebServiceHealth", new object[0], this.GetWebServiceHealthOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the boolean result in GetWebServiceHealthCompletedEventArgs.
        /// </summary>
        private void OnGetWebServiceHealthOperationCompleted(object arg) {
            if ((this.GetWebServiceHealthCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetWebServiceHealthCompleted(this, new GetWebServiceHealthCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends only the footprint, where GetLicenseDetails also sends an email.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/GetLicenseDetailsFromFootprint", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetLicenseDetailsFromFootprint(string footprint) {
            // Single-element argument array holding the footprint.
            object[] results = this.Invoke("GetLicenseDetailsFromFootprint", new object[] {
                        footprint});
            return ((string)(results[0]));
        }
        
        public void GetLicenseDetailsFromFootprintAsync(string footprint) {
            this.GetLicenseDetailsFromFootprintAsync(footprint, null);
        }
        
        /// <summary>
        /// Async form of the footprint lookup, sharing one cached callback per instance.
        /// </summary>
        public void GetLicenseDetailsFromFootprintAsync(string footprint, object userState) {
            if ((this.GetLicenseDetailsFromFootprintOperationCompleted == null)) {
                this.GetLicenseDetailsFromFootprintOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenseDetailsFromFootprintOperationCompleted);
            }
            this.InvokeAsync("GetLicenseDetailsFromFootprint", new object[] {
                        footprint}, this.GetLicenseDetailsFromFootprintOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetLicenseDetailsFromFootprintCompleted with the string result.
        /// </summary>
        private void OnGetLicenseDetailsFromFootprintOperationCompleted(object arg) {
            if ((this.GetLicenseDetailsFromFootprintCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenseDetailsFromFootprintCompleted(this, new GetLicenseDetailsFromFootprintCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends one license id and expects a string back.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/CheckLicense", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string CheckLicense(string licenseId) {
            // Blocks until CheckLicense answers; exceptions from the transport or a fault
            // propagate to the caller.
            object[] results = this.Invoke("CheckLicense", new object[] {
                        licenseId});
            return ((string)(results[0]));
        }
        
        public void CheckLicenseAsync(string licenseId) {
            this.CheckLicenseAsync(licenseId, null);
        }
        
        /// <summary>
        /// Starts CheckLicense without blocking; the outcome goes to CheckLicenseCompleted.
        /// </summary>
        public void CheckLicenseAsync(string licenseId, object userState) {
            if ((this.CheckLicenseOperationCompleted == null)) {
                this.CheckLicenseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckLicenseOperationCompleted);
            }
            this.InvokeAsync("CheckLicense", new object[] {
                        licenseId}, this.CheckLicenseOperationCompleted, userState);
        }
        
        /// <summary>
        /// Copies the completion into CheckLicenseCompletedEventArgs before raising the event.
        /// </summary>
        private void OnCheckLicenseOperationCompleted(object arg) {
            if ((this.CheckLicenseCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.CheckLicenseCompleted(this, new CheckLicenseCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns nothing, so the blocking method ignores the results array that Invoke returns.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/UpdateOfflineActivation", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void UpdateOfflineActivation(string licenseId) {
            // The call still blocks until the service replies, so a caller learns of a failure
            // through an exception even though there is no value to read.
            this.Invoke("UpdateOfflineActivation", new object[] {
                        licenseId});
        }
        
        public void UpdateOfflineActivationAsync(string licenseId) {
            this.UpdateOfflineActivationAsync(licenseId, null);
        }
        
        /// <summary>
        /// Async form of the void operation; completion is reported without any result value.
        /// </summary>
        public void UpdateOfflineActivationAsync(string licenseId, object userState) {
            if ((this.UpdateOfflineActivationOperationCompleted == null)) {
                this.UpdateOfflineActivationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOfflineActivationOperationCompleted);
            }
            this.InvokeAsync("UpdateOfflineActivation", new object[] {
                        licenseId}, this.UpdateOfflineActivationOperationCompleted, userState);
        }
        
        /// <summary>
        /// The handler for the one void operation.
        /// </summary>
        private void OnUpdateOfflineActivationOperationCompleted(object arg) {
            if ((this.UpdateOfflineActivationCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                // Builds the framework's AsyncCompletedEventArgs from error, cancel flag and user
                // state only, since there are no results to pass on.
                this.UpdateOfflineActivationCompleted(this, new global::System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a new and an old license XML string, in that order.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/UpdateLicenseDetails", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateLicenseDetails(string licXml, string oldLicXml) {
            // New XML first, old XML second; reversing the array would swap the two values on the
            // wire.
            object[] results = this.Invoke("UpdateLicenseDetails", new object[] {
                        licXml,
                        oldLicXml});
            return ((string)(results[0]));
        }
        
        public void UpdateLicenseDetailsAsync(string licXml, string oldLicXml) {
            this.UpdateLicenseDetailsAsync(licXml, oldLicXml, null);
        }
        
        /// <summary>
        /// Same argument order in the async request as in the blocking one.
        /// </summary>
        public void UpdateLicenseDetailsAsync(string licXml, string oldLicXml, object userState) {
            if ((this.UpdateLicenseDetailsOperationCompleted == null)) {
                this.UpdateLicenseDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateLicenseDetailsOperationCompleted);
            }
            this.InvokeAsync("UpdateLicenseDetails", new object[] {
                        licXml,
                        oldLicXml}, this.UpdateLicenseDetailsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises UpdateLicenseDetailsCompleted with the string result.
        /// </summary>
        private void OnUpdateLicenseDetailsOperationCompleted(object arg) {
            if ((this.UpdateLicenseDetailsCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateLicenseDetailsCompleted(this, new UpdateLicenseDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes a single license XML string, where UpdateLicenseDetails takes a pair.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/UpdateLicenseDetails_Web", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string UpdateLicenseDetails_Web(string licXml) {
            // Blocks on UpdateLicenseDetails_Web and returns its first result as a string.
            object[] results = this.Invoke("UpdateLicenseDetails_Web", new object[] {
                        licXml});
            return ((string)(results[0]));
        }
        
        public void UpdateLicenseDetails_WebAsync(string licXml) {
            this.UpdateLicenseDetails_WebAsync(licXml, null);
        }
        
        /// <summary>
        /// Caches the UpdateLicenseDetails_Web callback before the first background call.
        /// </summary>
        public void UpdateLicenseDetails_WebAsync(string licXml, object userState) {
            if ((this.UpdateLicenseDetails_WebOperationCompleted == null)) {
                this.UpdateLicenseDetails_WebOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateLicenseDetails_WebOperationCompleted);
            }
            this.InvokeAsync("UpdateLicenseDetails_Web", new object[] {
                        licXml}, this.UpdateLicenseDetails_WebOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the completion to UpdateLicenseDetails_WebCompleted subscribers.
        /// </summary>
        private void OnUpdateLicenseDetails_WebOperationCompleted(object arg) {
            if ((this.UpdateLicenseDetails_WebCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateLicenseDetails_WebCompleted(this, new UpdateLicenseDetails_WebCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends a country, a user id and an integer count and gets a bool back; the integer is
        /// serialized as a number element, not as a string.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/NotifySeldalix", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NotifySeldalix(string Country, string UserID, int PowerUserNotifiedCount) {
            // Three values, in the same order as the parameters.
            object[] results = this.Invoke("NotifySeldalix", new object[] {
                        Country,
                        UserID,
                        PowerUserNotifiedCount});
            // Unboxes the first result to bool.
            return ((bool)(results[0]));
        }
        
        public void NotifySeldalixAsync(string Country, string UserID, int PowerUserNotifiedCount) {
            this.NotifySeldalixAsync(Country, UserID, PowerUserNotifiedCount, null);
        }
        
        /// <summary>
        /// Starts NotifySeldalix in the background with the same three arguments.
        /// </summary>
        public void NotifySeldalixAsync(string Country, string UserID, int PowerUserNotifiedCount, object userState) {
            if ((this.NotifySeldalixOperationCompleted == null)) {
                this.NotifySeldalixOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNotifySeldalixOperationCompleted);
            }
            this.InvokeAsync("NotifySeldalix", new object[] {
                        Country,
                        UserID,
                        PowerUserNotifiedCount}, this.NotifySeldalixOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises NotifySeldalixCompleted with the boolean outcome packed in its argument type.
        /// </summary>
        private void OnNotifySeldalixOperationCompleted(object arg) {
            if ((this.NotifySeldalixCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.NotifySeldalixCompleted(this, new NotifySeldalixCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Same arguments as NotifySeldalix, sent to a different operation.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/NotifySeldalixPowerUser", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NotifySeldalixPowerUser(string Country, string UserID, int PowerUserNotifiedCount) {
            // Posts to the NotifySeldalixPowerUser operation by name; the values sent are the same
            // three as in NotifySeldalix.
            object[] results = this.Invoke("NotifySeldalixPowerUser", new object[] {
                        Country,
                        UserID,
                        PowerUserNotifiedCount});
            // Unboxes the boolean result.
            return ((bool)(results[0]));
        }
        
        public void NotifySeldalixPowerUserAsync(string Country, string UserID, int PowerUserNotifiedCount) {
            this.NotifySeldalixPowerUserAsync(Country, UserID, PowerUserNotifiedCount, null);
        }
        
        /// <summary>
        /// Cached-callback async start for NotifySeldalixPowerUser.
        /// </summary>
        public void NotifySeldalixPowerUserAsync(string Country, string UserID, int PowerUserNotifiedCount, object userState) {
            if ((this.NotifySeldalixPowerUserOperationCompleted == null)) {
                this.NotifySeldalixPowerUserOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNotifySeldalixPowerUserOperationCompleted);
            }
            this.InvokeAsync("NotifySeldalixPowerUser", new object[] {
                        Country,
                        UserID,
                        PowerUserNotifiedCount}, this.NotifySeldalixPowerUserOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards completions to NotifySeldalixPowerUserCompleted.
        /// </summary>
        private void OnNotifySeldalixPowerUserOperationCompleted(object arg) {
            if ((this.NotifySeldalixPowerUserCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.NotifySeldalixPowerUserCompleted(this, new NotifySeldalixPowerUserCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// NotifySeldalixPowerUser plus Key, which is sent last.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/NotifySeldalixPowerUserWithKey", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool NotifySeldalixPowerUserWithKey(string Country, string UserID, int PowerUserNotifiedCount, string Key) {
            // Four arguments; Key is appended after the count so the first three keep the same
            // positions as in NotifySeldalixPowerUser.
            object[] results = this.Invoke("NotifySeldalixPowerUserWithKey", new object[] {
                        Country,
                        UserID,
                        PowerUserNotifiedCount,
                        Key});
            return ((bool)(results[0]));
        }
        
        public void NotifySeldalixPowerUserWithKeyAsync(string Country, string UserID, int PowerUserNotifiedCount, string Key) {
            this.NotifySeldalixPowerUserWithKeyAsync(Country, UserID, PowerUserNotifiedCount, Key, null);
        }
        
        /// <summary>
        /// Async start with the same four arguments plus a user state that stays on the client.
        /// </summary>
        public void NotifySeldalixPowerUserWithKeyAsync(string Country, string UserID, int PowerUserNotifiedCount, string Key, object userState) {
            if ((this.NotifySeldalixPowerUserWithKeyOperationCompleted == null)) {
                this.NotifySeldalixPowerUserWithKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnNotifySeldalixPowerUserWithKeyOperationCompleted);
            }
            this.InvokeAsync("NotifySeldalixPowerUserWithKey", new object[] {
                        Country,
                        UserID,
                        PowerUserNotifiedCount,
                        Key}, this.NotifySeldalixPowerUserWithKeyOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises NotifySeldalixPowerUserWithKeyCompleted when subscribed.
        /// </summary>
        private void OnNotifySeldalixPowerUserWithKeyOperationCompleted(object arg) {
            if ((this.NotifySeldalixPowerUserWithKeyCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.NotifySeldalixPowerUserWithKeyCompleted(this, new NotifySeldalixPowerUserWithKeyCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends key, sender, body and subject strings, in that order, and gets a bool back.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/SendMailToSeldalix", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SendMailToSeldalix(string Key, string From, string Body, string subject) {
            // The array order Key, From, Body, subject must match the parameter list, or the body
            // and subject would be sent under the wrong elements.
            object[] results = this.Invoke("SendMailToSeldalix", new object[] {
                        Key,
                        From,
                        Body,
                        subject});
            return ((bool)(results[0]));
        }

        public void SendMailToSeldalixAsync(string Key, string From, string Body, string subject) {
            this.SendMailToSeldalixAsync(Key, From, Body, subject, null);
        }

        /// <summary>
        /// Async form with the same four strings; the call returns before the service has handled
        /// the message.
        /// </summary>
        public void SendMailToSeldalixAsync(string Key, string From, string Body, string subject, object userState) {
            if ((this.SendMailToSeldalixOperationCompleted == null)) {
                this.SendMailToSeldalixOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendMailToSeldalixOperationCompleted);
            }
            this.InvokeAsync("SendMailToSeldalix", new object[] {
                        Key,
                        From,
                        Body,
                        subject}, this.SendMailToSeldalixOperationCompleted, userState);
        }
        
        /// <summary>
        /// Wraps the boolean outcome in SendMailToSeldalixCompletedEventArgs.
        /// </summary>
        private void OnSendMailToSeldalixOperationCompleted(object arg) {
            if ((this.SendMailToSeldalixCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendMailToSeldalixCompleted(this, new SendMailToSeldalixCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Takes no arguments and returns a DateTime read from the response.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/GetDate", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetDate() {
            // Empty argument array for the parameterless operation.
            object[] results = this.Invoke("GetDate", new object[0]);
            // Unboxes the first result to DateTime; the value is whatever the XML serializer
            // produced from the response.
            return ((System.DateTime)(results[0]));
        }
        
        public void GetDateAsync() {
            this.GetDateAsync(null);
        }
        
        /// <summary>
        /// Starts GetDate in the background; the date arrives through GetDateCompleted.
        /// </summary>
        public void GetDateAsync(object userState) {
            if ((this.GetDateOperationCompleted == null)) {
                this.GetDateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDateOperationCompleted);
            }
            this.InvokeAsync("GetDate", new object[0], this.GetDateOperationCompleted, userState);
        }
        
        /// <summary>
        /// Builds GetDateCompletedEventArgs from the raw completion data.
        /// </summary>
        private void OnGetDateOperationCompleted(object arg) {
            if ((this.GetDateCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDateCompleted(this, new GetDateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends one user id and returns a string.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/GetXmlDetails", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string GetXmlDetails(string UserId) {
            // Blocks until GetXmlDetails answers.
            object[] results = this.Invoke("GetXmlDetails", new object[] {
                        UserId});
            return ((string)(results[0]));
        }
        
        public void GetXmlDetailsAsync(string UserId) {
            this.GetXmlDetailsAsync(UserId, null);
        }
        
        /// <summary>
        /// Creates the GetXmlDetails callback once and starts the background call.
        /// </summary>
        public void GetXmlDetailsAsync(string UserId, object userState) {
            if ((this.GetXmlDetailsOperationCompleted == null)) {
                this.GetXmlDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetXmlDetailsOperationCompleted);
            }
            this.InvokeAsync("GetXmlDetails", new object[] {
                        UserId}, this.GetXmlDetailsOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises GetXmlDetailsCompleted with the string result.
        /// </summary>
        private void OnGetXmlDetailsOperationCompleted(object arg) {
            if ((this.GetXmlDetailsCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetXmlDetailsCompleted(this, new GetXmlDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Sends an id and a license XML string and returns a bool.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/UpdateLicenseXml", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateLicenseXml(string Id, string licXml) {
            // Id first, XML second, matching the parameter order.
            object[] results = this.Invoke("UpdateLicenseXml", new object[] {
                        Id,
                        licXml});
            return ((bool)(results[0]));
        }
        
        public void UpdateLicenseXmlAsync(string Id, string licXml) {
            this.UpdateLicenseXmlAsync(Id, licXml, null);
        }
        
        /// <summary>
        /// Async start of UpdateLicenseXml with the same argument order.
        /// </summary>
        public void UpdateLicenseXmlAsync(string Id, string licXml, object userState) {
            if ((this.UpdateLicenseXmlOperationCompleted == null)) {
                this.UpdateLicenseXmlOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateLicenseXmlOperationCompleted);
            }
            this.InvokeAsync("UpdateLicenseXml", new object[] {
                        Id,
                        licXml}, this.UpdateLicenseXmlOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the boolean outcome to UpdateLicenseXmlCompleted.
        /// </summary>
        private void OnUpdateLicenseXmlOperationCompleted(object arg) {
            if ((this.UpdateLicenseXmlCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateLicenseXmlCompleted(this, new UpdateLicenseXmlCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Returns a DataTable rather than a string; the table is rebuilt from the response by the
        /// XML serializer.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/PowerUserFilter", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataTable PowerUserFilter(string SearchCriteria) {
            // Sends the search criteria string as the only argument.
            object[] results = this.Invoke("PowerUserFilter", new object[] {
                        SearchCriteria});
            // Casts the first result to DataTable; a null result passes through the cast as null.
            return ((System.Data.DataTable)(results[0]));
        }
        
        public void PowerUserFilterAsync(string SearchCriteria) {
            this.PowerUserFilterAsync(SearchCriteria, null);
        }
        
        /// <summary>
        /// Background form of the filter call; the table reaches subscribers inside
        /// PowerUserFilterCompletedEventArgs.
        /// </summary>
        public void PowerUserFilterAsync(string SearchCriteria, object userState) {
            if ((this.PowerUserFilterOperationCompleted == null)) {
                this.PowerUserFilterOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPowerUserFilterOperationCompleted);
            }
            this.InvokeAsync("PowerUserFilter", new object[] {
                        SearchCriteria}, this.PowerUserFilterOperationCompleted, userState);
        }
        
        /// <summary>
        /// Raises PowerUserFilterCompleted when a handler is attached.
        /// </summary>
        private void OnPowerUserFilterOperationCompleted(object arg) {
            if ((this.PowerUserFilterCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.PowerUserFilterCompleted(this, new PowerUserFilterCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Parameterless operation returning a string.
        /// </summary>
        [global::System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://webservices.example/sspg7/SSPServiceVersion", RequestNamespace="http://webservices.example/sspg7", ResponseNamespace="http://webservices.example/sspg7", Use=global::System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=global::System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string SSPServiceVersion() {
            // Empty argument array, as for the other parameterless operations.
            object[] results = this.Invoke("SSPServiceVersion", new object[0]);
            return ((string)(results[0]));
        }
        
        public void SSPServiceVersionAsync() {
            this.SSPServiceVersionAsync(null);
        }
        
        /// <summary>
        /// Starts SSPServiceVersion in the background with the cached callback.
        /// </summary>
        public void SSPServiceVersionAsync(object userState) {
            if ((this.SSPServiceVersionOperationCompleted == null)) {
                this.SSPServiceVersionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSSPServiceVersionOperationCompleted);
            }
            this.InvokeAsync("SSPServiceVersion", new object[0], this.SSPServiceVersionOperationCompleted, userState);
        }
        
        /// <summary>
        /// Forwards the string result to SSPServiceVersionCompleted.
        /// </summary>
        private void OnSSPServiceVersionOperationCompleted(object arg) {
            if ((this.SSPServiceVersionCompleted != null)) {
                global::System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((global::System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SSPServiceVersionCompleted(this, new SSPServiceVersionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <summary>
        /// Cancels the pending async call started with the same user state object; calls started
        /// through the overloads without a user state pass null.
        /// </summary>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        /// <summary>
        /// Treats a URL as local only when its host is localhost, compared without regard to case,
        /// and its port is 1024 or above. Example: localhost on port 8080 gives true; localhost on
        /// the scheme's default port 80 gives false; any other host gives false.
        /// </summary>
        private bool IsLocalFileSystemWebService(string url) {
            // Null or empty input counts as not local, so an unset endpoint never turns on default
            // credentials.
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            // Any other string must be an absolute URI, or this constructor throws and the
            // exception reaches the constructor or Url setter that made the call.
            System.Uri wsUri = new System.Uri(url);
            // Both tests must hold; a URL with no explicit port reports its scheme's default,
            // which for http and https is below 1024, so it is never treated as local.
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", global::System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}
