/*
 * A SOAP client proxy that sends administrative calls, such as storing bytes, creating or removing
 * collections and documents, connecting, disconnecting and running updates, to one remote
 * endpoint. Each operation comes in three forms: a blocking method that calls Invoke, a Begin
 * method that calls BeginInvoke, and an End method that calls EndInvoke. The End method must
 * receive the IAsyncResult from its own Begin call. Every call uses RPC-style SOAP with the
 * request and response namespace set in the attributes. Server faults come back as exceptions from
 * the base class rather than as return values.
 */
namespace QueryMatching {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="AdminSoapBinding", Namespace="urn:exist")]
    public class AdminService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public AdminService() {
            // The constructor sets only the endpoint address; callers can reassign Url before any
            // call to reach another server.
            this.Url = "http://localhost:8080/exist/services/Admin";
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        public void store(
                    string in0, 
                    [System.Xml.Serialization.SoapElementAttribute(DataType="base64Binary")] byte[] in1, 
                    string in2, 
                    string in3, 
                    bool in4) {
            // The string passed to Invoke is how the base class finds this method and reads its
            // SOAP attributes, so it must stay the same as the method name. The argument order
            // must also match the parameter order. The DataType on in1 sends the byte array as
            // base64 text. The results array is unused here because the call returns nothing.
            object[] results = this.Invoke("store", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4});
        }
        
        /// <remarks/>
        public System.IAsyncResult Beginstore(string in0, byte[] in1, string in2, string in3, bool in4, System.AsyncCallback callback, object asyncState) {
            // The call starts and control returns at once. The callback, if one is given, runs
            // when the reply arrives, and asyncState is handed back through the returned
            // IAsyncResult.
            return this.BeginInvoke("store", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4}, callback, asyncState);
        }
        
        /// <remarks/>
        public void Endstore(System.IAsyncResult asyncResult) {
            // EndInvoke blocks until the reply arrives if it has not yet come. It rethrows any
            // fault from the asynchronous call here, so this call must still be made even though
            // there is no result.
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        [return: System.Xml.Serialization.SoapElementAttribute("connectReturn")]
        public string connect(string in0, string in1) {
            // The named return element in the attribute, connectReturn, is how the reply's value
            // is matched to results[0].
            object[] results = this.Invoke("connect", new object[] {
                        in0,
                        in1});
            // The returned string is passed back unchanged. A null in the reply stays null, with
            // no exception.
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult Beginconnect(string in0, string in1, System.AsyncCallback callback, object asyncState) {
            // This pairs with Endconnect, which unpacks the same single string result.
            return this.BeginInvoke("connect", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        /// <remarks/>
        public string Endconnect(System.IAsyncResult asyncResult) {
            // The result is taken from the array returned by EndInvoke, in the same way as the
            // blocking form.
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        public void disconnect(string in0) {
            // The request carries only in0, and no reply value is read.
            object[] results = this.Invoke("disconnect", new object[] {
                        in0});
        }
        
        /// <remarks/>
        public System.IAsyncResult Begindisconnect(string in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("disconnect", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public void Enddisconnect(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        [return: System.Xml.Serialization.SoapElementAttribute("removeCollectionReturn")]
        public bool removeCollection(string in0, string in1) {
            object[] results = this.Invoke("removeCollection", new object[] {
                        in0,
                        in1});
            // Unboxing to bool throws NullReferenceException if the reply holds no value, and
            // InvalidCastException if it holds a value of another type.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginremoveCollection(string in0, string in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("removeCollection", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndremoveCollection(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // This has the same unboxing rule as the blocking form. A false value arrives as a
            // normal result, not as an exception.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        [return: System.Xml.Serialization.SoapElementAttribute("removeDocumentReturn")]
        public bool removeDocument(string in0, string in1) {
            object[] results = this.Invoke("removeDocument", new object[] {
                        in0,
                        in1});
            // The returned bool comes straight from the reply's removeDocumentReturn element.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginremoveDocument(string in0, string in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("removeDocument", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndremoveDocument(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        [return: System.Xml.Serialization.SoapElementAttribute("createCollectionReturn")]
        public bool createCollection(string in0, string in1) {
            object[] results = this.Invoke("createCollection", new object[] {
                        in0,
                        in1});
            // A false result and a SOAP fault are separate outcomes: the first is returned here,
            // and the second is thrown by Invoke.
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegincreateCollection(string in0, string in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("createCollection", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndcreateCollection(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        [return: System.Xml.Serialization.SoapElementAttribute("xupdateReturn")]
        public int xupdate(string in0, string in1, string in2) {
            // Three strings are sent in order as in0, in1 and in2. The reply's xupdateReturn
            // element becomes results[0].
            object[] results = this.Invoke("xupdate", new object[] {
                        in0,
                        in1,
                        in2});
            // The int is unboxed straight from the reply. A missing value throws rather than
            // turning into 0.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult Beginxupdate(string in0, string in1, string in2, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("xupdate", new object[] {
                        in0,
                        in1,
                        in2}, callback, asyncState);
        }
        
        /// <remarks/>
        public int Endxupdate(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            // This has the same int unboxing as the blocking xupdate.
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("", RequestNamespace="urn:exist", ResponseNamespace="urn:exist")]
        [return: System.Xml.Serialization.SoapElementAttribute("xupdateResourceReturn")]
        public int xupdateResource(string in0, string in1, string in2) {
            // This matches the xupdate call shape, but the string used for lookup and dispatch is
            // xupdateResource.
            object[] results = this.Invoke("xupdateResource", new object[] {
                        in0,
                        in1,
                        in2});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginxupdateResource(string in0, string in1, string in2, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("xupdateResource", new object[] {
                        in0,
                        in1,
                        in2}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndxupdateResource(System.IAsyncResult asyncResult) {
            // If the IAsyncResult came from a different Begin method, the result type can differ
            // and the cast below can fail.
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
    }
}
