using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Schema;
using System.Xml.Serialization;
using SELDALIX.SSP.Properties;
namespace SELDALIX.SSP.IFSIntegrationService
{
    [DesignerCategory("code")]
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.18408")]
    [WebServiceBinding(Name = "BasicHttpBinding_ITwoWayAsync", Namespace = "http://SELDALIX.example/SSPCalculationDataToIFS")]
    [DebuggerStepThrough]
    public class BizTalkServiceInstance : SoapHttpClientProtocol
    {
        private SendOrPostCallback RecieveSSPData_OperationOperationCompleted;

        private bool useDefaultCredentialsSetExplicitly;

        public BizTalkServiceInstance()
        {
            this.Url = Settings.Default.SSP_IFSIntegrationService_BizTalkServiceInstance;
            if (this.IsLocalFileSystemWebService(this.Url))
            {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else
            {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public new string Url
        {
            get
            {
                return base.Url;
            }
            set
            {
                if (this.IsLocalFileSystemWebService(base.Url)
                            && !this.useDefaultCredentialsSetExplicitly
                            && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get
            {
                return base.UseDefaultCredentials;
            }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }

        public event RecieveSSPData_OperationCompletedEventHandler RecieveSSPData_OperationCompleted;

        [SoapDocumentMethod("RecieveSSPData_Operation", Use = System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Bare)]
        [return: XmlElement("Response", Namespace = "http://SSPCalculationDataToIFS.StatusResponse")]
        public Response RecieveSSPData_Operation([XmlElement(Namespace = "http://SSPCalculationDataToIFS.SSPCalculationData")] BASKET BASKET)
        {
            object[] results = this.Invoke("RecieveSSPData_Operation", new object[] { BASKET });
            return (Response)results[0];
        }

        public void RecieveSSPData_OperationAsync(BASKET BASKET)
        {
            this.RecieveSSPData_OperationAsync(BASKET, null);
        }

        public void RecieveSSPData_OperationAsync(BASKET BASKET, object userState)
        {
            if (this.RecieveSSPData_OperationOperationCompleted == null)
            {
                this.RecieveSSPData_OperationOperationCompleted = new SendOrPostCallback(this.OnRecieveSSPData_OperationOperationCompleted);
            }
            this.InvokeAsync("RecieveSSPData_Operation", new object[] { BASKET }, this.RecieveSSPData_OperationOperationCompleted, userState);
        }

        private void OnRecieveSSPData_OperationOperationCompleted(object arg)
        {
            if (this.RecieveSSPData_OperationCompleted != null)
            {
                InvokeCompletedEventArgs invokeArgs = (InvokeCompletedEventArgs)arg;
                this.RecieveSSPData_OperationCompleted(this, new RecieveSSPData_OperationCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState)
        {
            base.CancelAsync(userState);
        }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null || url == string.Empty)
            {
                return false;
            }
            Uri wsUri = new Uri(url);
            if (wsUri.Port >= 1024
                        && string.Compare(wsUri.Host, "localHost", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return true;
            }
            return false;
        }
    }

    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "http://SSPCalculationDataToIFS.SSPCalculationData")]
    [DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "4.0.30319.34234")]
    [DesignerCategory("code")]
    public class BASKET
    {
        private uint? bASKET_IDField;

        private string uSER_IDField;

        private DateTime? tIME_OF_CREATIONField;

        private string bASKET_NAMEField;

        private HeatexchangerInputType[] iNPUTSField;

        private AccessoryType[] bASKET_ACCESSORIESField;

        [XmlElement(Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public uint? BASKET_ID
        {
            get
            {
                return this.bASKET_IDField;
            }
            set
            {
                this.bASKET_IDField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string USER_ID
        {
            get
            {
                return this.uSER_IDField;
            }
            set
            {
                this.uSER_IDField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified, IsNullable = true)]
        public DateTime? TIME_OF_CREATION
        {
            get
            {
                return this.tIME_OF_CREATIONField;
            }
            set
            {
                this.tIME_OF_CREATIONField = value;
            }
        }

        [XmlElement(Form = XmlSchemaForm.Unqualified)]
        public string BASKET_NAME
        {
            get
            {
                return this.bASKET_NAMEField;
            }
            set
            {
                this.bASKET_NAMEField = value;
            }
        }

        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        [XmlArrayItem("INPUT", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        public HeatexchangerInputType[] INPUTS
        {
            get
            {
                return this.iNPUTSField;
            }
            set
            {
                this.iNPUTSField = value;
            }
        }

        [XmlArrayItem("BASKET_ACCESSORY", Form = XmlSchemaForm.Unqualified, IsNullable = false)]
        [XmlArray(Form = XmlSchemaForm.Unqualified)]
        public AccessoryType[] BASKET_ACCESSORIES
        {
            get
            {
                return this.bASKET_ACCESSORIESField;
            }
            set
            {
                this.bASKET_ACCESSORIESField = value;
            }
        }
    }
}
