namespace LocalQueryService_
{

    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Runtime.CompilerServices;
    using System.Xml.Serialization;
    using Crawler;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name="QuerySoapBinding", Namespace="urn:exist")]
    public class QueryService : System.Web.Services.Protocols.SoapHttpClientProtocol 
    {
        private System.Threading.SendOrPostCallback getResourceOperationCompleted;
        private System.Threading.SendOrPostCallback queryOperationCompleted;
        private System.Threading.SendOrPostCallback connectOperationCompleted;
        private System.Threading.SendOrPostCallback retrieveOperationCompleted;
        private System.Threading.SendOrPostCallback disconnectOperationCompleted;
        private System.Threading.SendOrPostCallback getResourceDataOperationCompleted;
        private System.Threading.SendOrPostCallback xqueryOperationCompleted;
        private System.Threading.SendOrPostCallback retrieveDataOperationCompleted;
        private System.Threading.SendOrPostCallback retrieveByDocumentOperationCompleted;
        private System.Threading.SendOrPostCallback listCollectionOperationCompleted;

        private getResourceCompletedEventHandler getResourceCompletedEvent;
        private queryCompletedEventHandler queryCompletedEvent;
        private connectCompletedEventHandler connectCompletedEvent;
        private retrieveCompletedEventHandler retrieveCompletedEvent;
        private disconnectCompletedEventHandler disconnectCompletedEvent;
        private getResourceDataCompletedEventHandler getResourceDataCompletedEvent;
        private xqueryCompletedEventHandler xqueryCompletedEvent;
        private retrieveDataCompletedEventHandler retrieveDataCompletedEvent;
        private retrieveByDocumentCompletedEventHandler retrieveByDocumentCompletedEvent;
        private listCollectionCompletedEventHandler listCollectionCompletedEvent;

        /// <remarks/>
        public QueryService(ClassComponents.RegistryType serviceRegistryType) 
        {
            // every registry type is served by the registry whose URL the settings give
            this.Url = ClassComponents.SettingsTool.GetSetting("QueryServiceUrl");
        }

        /// <remarks/>
        public event getResourceCompletedEventHandler getResourceCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.getResourceCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.getResourceCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event queryCompletedEventHandler queryCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.queryCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.queryCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event connectCompletedEventHandler connectCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.connectCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.connectCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event retrieveCompletedEventHandler retrieveCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.retrieveCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.retrieveCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event disconnectCompletedEventHandler disconnectCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.disconnectCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.disconnectCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event getResourceDataCompletedEventHandler getResourceDataCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.getResourceDataCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.getResourceDataCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event xqueryCompletedEventHandler xqueryCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.xqueryCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.xqueryCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event retrieveDataCompletedEventHandler retrieveDataCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.retrieveDataCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.retrieveDataCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event retrieveByDocumentCompletedEventHandler retrieveByDocumentCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.retrieveByDocumentCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.retrieveByDocumentCompletedEvent -= value;
            }
        }

        /// <remarks/>
        public event listCollectionCompletedEventHandler listCollectionCompleted 
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add 
            {
                this.listCollectionCompletedEvent += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove 
            {
                this.listCollectionCompletedEvent -= value;
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("getResourceReturn")]
        public string getResource(string sessionId, string path, bool indent, bool xinclude) 
        {
            object[] results = this.Invoke("getResource", new object[] {sessionId,
                        path,
                        indent,
                        xinclude});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetResource(string sessionId, string path, bool indent, bool xinclude, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("getResource", new object[] {sessionId,
                        path,
                        indent,
                        xinclude}, callback, asyncState);
        }

        /// <remarks/>
        public string EndgetResource(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void getResourceAsync(string sessionId, string path, bool indent, bool xinclude) 
        {
            this.getResourceAsync(sessionId, path, indent, xinclude, null);
        }

        /// <remarks/>
        public void getResourceAsync(string sessionId, string path, bool indent, bool xinclude, object userState) 
        {
            if ((this.getResourceOperationCompleted == null)) 
            {
                this.getResourceOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetResourceOperationCompleted);
            }
            this.InvokeAsync("getResource", new object[] {sessionId,
                        path,
                        indent,
                        xinclude}, this.getResourceOperationCompleted, userState);
        }

        private void OngetResourceOperationCompleted(object arg) 
        {
            if ((this.getResourceCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getResourceCompletedEvent(this, new getResourceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("queryReturn")]
        public QueryResponse query(string sessionId, string xpath) 
        {
            object[] results = this.Invoke("query", new object[] {sessionId,
                        xpath});
            return ((QueryResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult Beginquery(string sessionId, string xpath, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("query", new object[] {sessionId,
                        xpath}, callback, asyncState);
        }

        /// <remarks/>
        public QueryResponse Endquery(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void queryAsync(string sessionId, string xpath) 
        {
            this.queryAsync(sessionId, xpath, null);
        }

        /// <remarks/>
        public void queryAsync(string sessionId, string xpath, object userState) 
        {
            if ((this.queryOperationCompleted == null)) 
            {
                this.queryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnqueryOperationCompleted);
            }
            this.InvokeAsync("query", new object[] {sessionId,
                        xpath}, this.queryOperationCompleted, userState);
        }

        private void OnqueryOperationCompleted(object arg) 
        {
            if ((this.queryCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.queryCompletedEvent(this, new queryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("connectReturn")]
        public string connect(string userId, string password) 
        {
            object[] results = this.Invoke("connect", new object[] {userId,
                        password});
            return ((string)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult Beginconnect(string userId, string password, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("connect", new object[] {userId,
                        password}, callback, asyncState);
        }

        /// <remarks/>
        public string Endconnect(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void connectAsync(string userId, string password) 
        {
            this.connectAsync(userId, password, null);
        }

        /// <remarks/>
        public void connectAsync(string userId, string password, object userState) 
        {
            if ((this.connectOperationCompleted == null)) 
            {
                this.connectOperationCompleted = new System.Threading.SendOrPostCallback(this.OnconnectOperationCompleted);
            }
            this.InvokeAsync("connect", new object[] {userId,
                        password}, this.connectOperationCompleted, userState);
        }

        private void OnconnectOperationCompleted(object arg) 
        {
            if ((this.connectCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.connectCompletedEvent(this, new connectCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("retrieveReturn")]
        public string[] retrieve(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight) 
        {
            object[] results = this.Invoke("retrieve", new object[] {sessionId,
                        start,
                        howmany,
                        indent,
                        xinclude,
                        highlight});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult Beginretrieve(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("retrieve", new object[] {sessionId,
                        start,
                        howmany,
                        indent,
                        xinclude,
                        highlight}, callback, asyncState);
        }

        /// <remarks/>
        public string[] Endretrieve(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void retrieveAsync(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight) 
        {
            this.retrieveAsync(sessionId, start, howmany, indent, xinclude, highlight, null);
        }

        /// <remarks/>
        public void retrieveAsync(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight, object userState) 
        {
            if ((this.retrieveOperationCompleted == null)) 
            {
                this.retrieveOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveOperationCompleted);
            }
            this.InvokeAsync("retrieve", new object[] {sessionId,
                        start,
                        howmany,
                        indent,
                        xinclude,
                        highlight}, this.retrieveOperationCompleted, userState);
        }

        private void OnretrieveOperationCompleted(object arg) 
        {
            if ((this.retrieveCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveCompletedEvent(this, new retrieveCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        public void disconnect(string sessionId) 
        {
            this.Invoke("disconnect", new object[] {sessionId});
        }

        /// <remarks/>
        public System.IAsyncResult Begindisconnect(string sessionId, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("disconnect", new object[] {sessionId}, callback, asyncState);
        }

        /// <remarks/>
        public void Enddisconnect(System.IAsyncResult asyncResult) 
        {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void disconnectAsync(string sessionId) 
        {
            this.disconnectAsync(sessionId, null);
        }

        /// <remarks/>
        public void disconnectAsync(string sessionId, object userState) 
        {
            if ((this.disconnectOperationCompleted == null)) 
            {
                this.disconnectOperationCompleted = new System.Threading.SendOrPostCallback(this.OndisconnectOperationCompleted);
            }
            this.InvokeAsync("disconnect", new object[] {sessionId}, this.disconnectOperationCompleted, userState);
        }

        private void OndisconnectOperationCompleted(object arg) 
        {
            if ((this.disconnectCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.disconnectCompletedEvent(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("getResourceDataReturn", DataType="base64Binary")]
        public byte[] getResourceData(string sessionId, string path, bool indent, bool xinclude, bool processXSLPI) 
        {
            object[] results = this.Invoke("getResourceData", new object[] {sessionId,
                        path,
                        indent,
                        xinclude,
                        processXSLPI});
            return ((byte[])(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BegingetResourceData(string sessionId, string path, bool indent, bool xinclude, bool processXSLPI, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("getResourceData", new object[] {sessionId,
                        path,
                        indent,
                        xinclude,
                        processXSLPI}, callback, asyncState);
        }

        /// <remarks/>
        public byte[] EndgetResourceData(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[])(results[0]));
        }
        
        /// <remarks/>
        public void getResourceDataAsync(string sessionId, string path, bool indent, bool xinclude, bool processXSLPI) 
        {
            this.getResourceDataAsync(sessionId, path, indent, xinclude, processXSLPI, null);
        }

        /// <remarks/>
        public void getResourceDataAsync(string sessionId, string path, bool indent, bool xinclude, bool processXSLPI, object userState) 
        {
            if ((this.getResourceDataOperationCompleted == null)) 
            {
                this.getResourceDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetResourceDataOperationCompleted);
            }
            this.InvokeAsync("getResourceData", new object[] {sessionId,
                        path,
                        indent,
                        xinclude,
                        processXSLPI}, this.getResourceDataOperationCompleted, userState);
        }

        private void OngetResourceDataOperationCompleted(object arg) 
        {
            if ((this.getResourceDataCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getResourceDataCompletedEvent(this, new getResourceDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("xqueryReturn")]
        public QueryResponse xquery(string sessionId, [XmlElementAttribute("xquery", DataType="base64Binary")] byte[] xquery1) 
        {
            object[] results = this.Invoke("xquery", new object[] {sessionId,
                        xquery1});
            return ((QueryResponse)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult Beginxquery(string sessionId, byte[] xquery1, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("xquery", new object[] {sessionId,
                        xquery1}, callback, asyncState);
        }

        /// <remarks/>
        public QueryResponse Endxquery(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void xqueryAsync(string sessionId, byte[] xquery1) 
        {
            this.xqueryAsync(sessionId, xquery1, null);
        }

        /// <remarks/>
        public void xqueryAsync(string sessionId, byte[] xquery1, object userState) 
        {
            if ((this.xqueryOperationCompleted == null)) 
            {
                this.xqueryOperationCompleted = new System.Threading.SendOrPostCallback(this.OnxqueryOperationCompleted);
            }
            this.InvokeAsync("xquery", new object[] {sessionId,
                        xquery1}, this.xqueryOperationCompleted, userState);
        }

        private void OnxqueryOperationCompleted(object arg) 
        {
            if ((this.xqueryCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.xqueryCompletedEvent(this, new xqueryCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlArrayAttribute("retrieveDataReturn")]
        [return :XmlArrayItemAttribute("elements", IsNullable=false, DataType="base64Binary")]
        public byte[][] retrieveData(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight) 
        {
            object[] results = this.Invoke("retrieveData", new object[] {sessionId,
                        start,
                        howmany,
                        indent,
                        xinclude,
                        highlight});
            return ((byte[][])(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginretrieveData(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("retrieveData", new object[] {sessionId,
                        start,
                        howmany,
                        indent,
                        xinclude,
                        highlight}, callback, asyncState);
        }

        /// <remarks/>
        public byte[][] EndretrieveData(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((byte[][])(results[0]));
        }
        
        /// <remarks/>
        public void retrieveDataAsync(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight) 
        {
            this.retrieveDataAsync(sessionId, start, howmany, indent, xinclude, highlight, null);
        }

        /// <remarks/>
        public void retrieveDataAsync(string sessionId, int start, int howmany, bool indent, bool xinclude, string highlight, object userState) 
        {
            if ((this.retrieveDataOperationCompleted == null)) 
            {
                this.retrieveDataOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveDataOperationCompleted);
            }
            this.InvokeAsync("retrieveData", new object[] {sessionId,
                        start,
                        howmany,
                        indent,
                        xinclude,
                        highlight}, this.retrieveDataOperationCompleted, userState);
        }

        private void OnretrieveDataOperationCompleted(object arg) 
        {
            if ((this.retrieveDataCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveDataCompletedEvent(this, new retrieveDataCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("retrieveByDocumentReturn")]
        public string[] retrieveByDocument(string sessionId, int start, int howmany, string path, bool indent, bool xinclude, string highlight) 
        {
            object[] results = this.Invoke("retrieveByDocument", new object[] {sessionId,
                        start,
                        howmany,
                        path,
                        indent,
                        xinclude,
                        highlight});
            return ((string[])(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginretrieveByDocument(string sessionId, int start, int howmany, string path, bool indent, bool xinclude, string highlight, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("retrieveByDocument", new object[] {sessionId,
                        start,
                        howmany,
                        path,
                        indent,
                        xinclude,
                        highlight}, callback, asyncState);
        }

        /// <remarks/>
        public string[] EndretrieveByDocument(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((string[])(results[0]));
        }
        
        /// <remarks/>
        public void retrieveByDocumentAsync(string sessionId, int start, int howmany, string path, bool indent, bool xinclude, string highlight) 
        {
            this.retrieveByDocumentAsync(sessionId, start, howmany, path, indent, xinclude, highlight, null);
        }

        /// <remarks/>
        public void retrieveByDocumentAsync(string sessionId, int start, int howmany, string path, bool indent, bool xinclude, string highlight, object userState) 
        {
            if ((this.retrieveByDocumentOperationCompleted == null)) 
            {
                this.retrieveByDocumentOperationCompleted = new System.Threading.SendOrPostCallback(this.OnretrieveByDocumentOperationCompleted);
            }
            this.InvokeAsync("retrieveByDocument", new object[] {sessionId,
                        start,
                        howmany,
                        path,
                        indent,
                        xinclude,
                        highlight}, this.retrieveByDocumentOperationCompleted, userState);
        }

        private void OnretrieveByDocumentOperationCompleted(object arg) 
        {
            if ((this.retrieveByDocumentCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.retrieveByDocumentCompletedEvent(this, new retrieveByDocumentCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [SoapDocumentMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
        [return :XmlElementAttribute("listCollectionReturn")]
        public Collection listCollection(string sessionId, string path) 
        {
            object[] results = this.Invoke("listCollection", new object[] {sessionId,
                        path});
            return ((Collection)(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginlistCollection(string sessionId, string path, System.AsyncCallback callback, object asyncState) 
        {
            return this.BeginInvoke("listCollection", new object[] {sessionId,
                        path}, callback, asyncState);
        }

        /// <remarks/>
        public Collection EndlistCollection(System.IAsyncResult asyncResult) 
        {
            object[] results = this.EndInvoke(asyncResult);
            return ((Collection)(results[0]));
        }
        
        /// <remarks/>
        public void listCollectionAsync(string sessionId, string path) 
        {
            this.listCollectionAsync(sessionId, path, null);
        }

        /// <remarks/>
        public void listCollectionAsync(string sessionId, string path, object userState) 
        {
            if ((this.listCollectionOperationCompleted == null)) 
            {
                this.listCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnlistCollectionOperationCompleted);
            }
            this.InvokeAsync("listCollection", new object[] {sessionId,
                        path}, this.listCollectionOperationCompleted, userState);
        }

        private void OnlistCollectionOperationCompleted(object arg) 
        {
            if ((this.listCollectionCompletedEvent != null)) 
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.listCollectionCompletedEvent(this, new listCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) 
        {
            base.CancelAsync(userState);
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:exist")]
    public class QueryResponse
    {

        private QueryResponseCollection[] collectionsField;

        private int hitsField;

        private long queryTimeField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable = true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("elements", IsNullable = false)]
        public QueryResponseCollection[] collections
        {
            get
            {
                return this.collectionsField;
            }
            set
            {
                this.collectionsField = value;
            }
        }

        /// <remarks/>
        public int hits
        {
            get
            {
                return this.hitsField;
            }
            set
            {
                this.hitsField = value;
            }
        }

        /// <remarks/>
        public long queryTime
        {
            get
            {
                return this.queryTimeField;
            }
            set
            {
                this.queryTimeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:exist")]
    public class QueryResponseCollection
    {

        private string collectionNameField;

        private QueryResponseDocument[] documentsField;

        /// <remarks/>
        public string collectionName
        {
            get
            {
                return this.collectionNameField;
            }
            set
            {
                this.collectionNameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("elements", IsNullable = false)]
        public QueryResponseDocument[] documents
        {
            get
            {
                return this.documentsField;
            }
            set
            {
                this.documentsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:exist")]
    public class QueryResponseDocument
    {

        private string documentNameField;

        private int hitCountField;

        /// <remarks/>
        public string documentName
        {
            get
            {
                return this.documentNameField;
            }
            set
            {
                this.documentNameField = value;
            }
        }

        /// <remarks/>
        public int hitCount
        {
            get
            {
                return this.hitCountField;
            }
            set
            {
                this.hitCountField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:exist")]
    public class Collection
    {

        private string[] collectionsField;

        private string[] resourcesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] collections
        {
            get
            {
                return this.collectionsField;
            }
            set
            {
                this.collectionsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("elements")]
        public string[] resources
        {
            get
            {
                return this.resourcesField;
            }
            set
            {
                this.resourcesField = value;
            }
        }
    }
}
