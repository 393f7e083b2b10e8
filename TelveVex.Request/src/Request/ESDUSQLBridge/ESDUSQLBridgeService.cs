#pragma warning disable 1591

namespace Request.ESDUSQLBridge {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="searchSoapBinding", Namespace="http://localhost:8082/esdusqlbridge/services/search")]
    public class ESDUSQLBridgeService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback executeQueryOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        /// <remarks/>
        public ESDUSQLBridgeService() {
            this.Url = global::Request.Properties.Settings.Default.Request_ESDUSQLBridge_ESDUSQLBridgeService;
            if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
                this.UseDefaultCredentials = true;
                this.useDefaultCredentialsSetExplicitly = false;
            }
            else {
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        new public string Url {
            get {
                return base.Url;
            }
            set {
                if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
                            && (this.useDefaultCredentialsSetExplicitly == false)) 
                            && (this.IsLocalFileSystemWebService(value) == false))) {
                    base.UseDefaultCredentials = false;
                }
                base.Url = value;
            }
        }
        
        new public bool UseDefaultCredentials {
            get {
                return base.UseDefaultCredentials;
            }
            set {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = true;
            }
        }
        
        /// <remarks/>
        public event executeQueryCompletedEventHandler executeQueryCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="http://sqlbridge.search.example", ResponseNamespace="http://localhost:8082/esdusqlbridge/services/search")]
        [return: System.Xml.Serialization.SoapElementAttribute("executeQueryReturn")]
        public string executeQuery(string esdQuery) {
            object[] results = this.Invoke("executeQuery", new object[] {
                        esdQuery});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void executeQueryAsync(string esdQuery) {
            this.executeQueryAsync(esdQuery, null);
        }
        
        /// <remarks/>
        public void executeQueryAsync(string esdQuery, object userState) {
            if ((this.executeQueryOperationCompleted == null)) {
                this.executeQueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnexecuteQueryOperationCompleted);
            }
            this.InvokeAsync("executeQuery", new object[] {
                        esdQuery}, this.executeQueryOperationCompleted, userState);
        }
        
        private void OnexecuteQueryOperationCompleted(object arg) {
            if ((this.executeQueryCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.executeQueryCompleted(this, new executeQueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        new public void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            if (((url == null) 
                        || (url == string.Empty))) {
                return false;
            }
            System.Uri wsUri = new System.Uri(url);
            if (((wsUri.Port >= 1024) 
                        && (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
                return true;
            }
            return false;
        }
    }
}

#pragma warning restore 1591
