namespace ServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTypesUsedByResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTypesUsedByResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetTypesUsedByResponseBody Body;
        
        public GetTypesUsedByResponse() {
        }
        
        public GetTypesUsedByResponse(ServiceReference.GetTypesUsedByResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetTypesUsedByResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetTypesUsedByResult;
        
        public GetTypesUsedByResponseBody() {
        }
        
        public GetTypesUsedByResponseBody(string GetTypesUsedByResult) {
            this.GetTypesUsedByResult = GetTypesUsedByResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    public partial class GetDataSoapClient : System.ServiceModel.ClientBase<ServiceReference.GetDataSoap>, ServiceReference.GetDataSoap {
        /// <summary>
        /// Implement this partial method to configure the service endpoint.
        /// </summary>
        /// <param name="serviceEndpoint">The endpoint to configure</param>
        /// <param name="clientCredentials">The client credentials</param>
        static partial void ConfigureEndpoint(System.ServiceModel.Description.ServiceEndpoint serviceEndpoint, System.ServiceModel.Description.ClientCredentials clientCredentials);
        
        public GetDataSoapClient(GetDataSoapClient.EndpointConfiguration endpointConfiguration) : 
                base(GetDataSoapClient.GetBindingForEndpoint(endpointConfiguration), GetDataSoapClient.GetEndpointAddress(endpointConfiguration)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public GetDataSoapClient(GetDataSoapClient.EndpointConfiguration endpointConfiguration, string remoteAddress) : 
                base(GetDataSoapClient.GetBindingForEndpoint(endpointConfiguration), new System.ServiceModel.EndpointAddress(remoteAddress)) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public GetDataSoapClient(GetDataSoapClient.EndpointConfiguration endpointConfiguration, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(GetDataSoapClient.GetBindingForEndpoint(endpointConfiguration), remoteAddress) {
            this.Endpoint.Name = endpointConfiguration.ToString();
            ConfigureEndpoint(this.Endpoint, this.ClientCredentials);
        }
        
        public GetDataSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.ExecuteQueryResponse> ServiceReference.GetDataSoap.ExecuteQueryAsync(ServiceReference.ExecuteQueryRequest request) {
            return base.Channel.ExecuteQueryAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.ExecuteQueryResponse> ExecuteQueryAsync(string query) {
            ServiceReference.ExecuteQueryRequest inValue = new ServiceReference.ExecuteQueryRequest();
            inValue.Body = new ServiceReference.ExecuteQueryRequestBody();
            inValue.Body.query = query;
            return ((ServiceReference.GetDataSoap)(this)).ExecuteQueryAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.GetFilterAsHtmlResponse> ServiceReference.GetDataSoap.GetFilterAsHtmlAsync(ServiceReference.GetFilterAsHtmlRequest request) {
            return base.Channel.GetFilterAsHtmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.GetFilterAsHtmlResponse> GetFilterAsHtmlAsync(string filterID, string searchFeature) {
            ServiceReference.GetFilterAsHtmlRequest inValue = new ServiceReference.GetFilterAsHtmlRequest();
            inValue.Body = new ServiceReference.GetFilterAsHtmlRequestBody();
            inValue.Body.filterID = filterID;
            inValue.Body.searchFeature = searchFeature;
            return ((ServiceReference.GetDataSoap)(this)).GetFilterAsHtmlAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.GetFilterAsXmlResponse> ServiceReference.GetDataSoap.GetFilterAsXmlAsync(ServiceReference.GetFilterAsXmlRequest request) {
            return base.Channel.GetFilterAsXmlAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.GetFilterAsXmlResponse> GetFilterAsXmlAsync(string filterID, string searchFeature, string language) {
            ServiceReference.GetFilterAsXmlRequest inValue = new ServiceReference.GetFilterAsXmlRequest();
            inValue.Body = new ServiceReference.GetFilterAsXmlRequestBody();
            inValue.Body.filterID = filterID;
            inValue.Body.searchFeature = searchFeature;
            inValue.Body.language = language;
            return ((ServiceReference.GetDataSoap)(this)).GetFilterAsXmlAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.CalcImageScaleResponse> ServiceReference.GetDataSoap.CalcImageScaleAsync(ServiceReference.CalcImageScaleRequest request) {
            return base.Channel.CalcImageScaleAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.CalcImageScaleResponse> CalcImageScaleAsync(int maxWidth, int maxHeight, ServiceReference.ArrayOfGuid imageIDs) {
            ServiceReference.CalcImageScaleRequest inValue = new ServiceReference.CalcImageScaleRequest();
            inValue.Body = new ServiceReference.CalcImageScaleRequestBody();
            inValue.Body.maxWidth = maxWidth;
            inValue.Body.maxHeight = maxHeight;
            inValue.Body.imageIDs = imageIDs;
            return ((ServiceReference.GetDataSoap)(this)).CalcImageScaleAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.FilterValuesToUrlQueryPartResponse> ServiceReference.GetDataSoap.FilterValuesToUrlQueryPartAsync(ServiceReference.FilterValuesToUrlQueryPartRequest request) {
            return base.Channel.FilterValuesToUrlQueryPartAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.FilterValuesToUrlQueryPartResponse> FilterValuesToUrlQueryPartAsync(string formNamesAndValuesXml) {
            ServiceReference.FilterValuesToUrlQueryPartRequest inValue = new ServiceReference.FilterValuesToUrlQueryPartRequest();
            inValue.Body = new ServiceReference.FilterValuesToUrlQueryPartRequestBody();
            inValue.Body.formNamesAndValuesXml = formNamesAndValuesXml;
            return ((ServiceReference.GetDataSoap)(this)).FilterValuesToUrlQueryPartAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.XmlSubmitToUrlQueryPartResponse> ServiceReference.GetDataSoap.XmlSubmitToUrlQueryPartAsync(ServiceReference.XmlSubmitToUrlQueryPartRequest request) {
            return base.Channel.XmlSubmitToUrlQueryPartAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.XmlSubmitToUrlQueryPartResponse> XmlSubmitToUrlQueryPartAsync(string xmlSubmit) {
            ServiceReference.XmlSubmitToUrlQueryPartRequest inValue = new ServiceReference.XmlSubmitToUrlQueryPartRequest();
            inValue.Body = new ServiceReference.XmlSubmitToUrlQueryPartRequestBody();
            inValue.Body.xmlSubmit = xmlSubmit;
            return ((ServiceReference.GetDataSoap)(this)).XmlSubmitToUrlQueryPartAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.ShortFormToXmlWhereClauseResponse> ServiceReference.GetDataSoap.ShortFormToXmlWhereClauseAsync(ServiceReference.ShortFormToXmlWhereClauseRequest request) {
            return base.Channel.ShortFormToXmlWhereClauseAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.ShortFormToXmlWhereClauseResponse> ShortFormToXmlWhereClauseAsync(string shortFormQuery) {
            ServiceReference.ShortFormToXmlWhereClauseRequest inValue = new ServiceReference.ShortFormToXmlWhereClauseRequest();
            inValue.Body = new ServiceReference.ShortFormToXmlWhereClauseRequestBody();
            inValue.Body.shortFormQuery = shortFormQuery;
            return ((ServiceReference.GetDataSoap)(this)).ShortFormToXmlWhereClauseAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.GetLanguagesResponse> ServiceReference.GetDataSoap.GetLanguagesAsync(ServiceReference.GetLanguagesRequest request) {
            return base.Channel.GetLanguagesAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.GetLanguagesResponse> GetLanguagesAsync() {
            ServiceReference.GetLanguagesRequest inValue = new ServiceReference.GetLanguagesRequest();
            inValue.Body = new ServiceReference.GetLanguagesRequestBody();
            return ((ServiceReference.GetDataSoap)(this)).GetLanguagesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.GetSelectableFeaturesResponse> ServiceReference.GetDataSoap.GetSelectableFeaturesAsync(ServiceReference.GetSelectableFeaturesRequest request) {
            return base.Channel.GetSelectableFeaturesAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.GetSelectableFeaturesResponse> GetSelectableFeaturesAsync(string language) {
            ServiceReference.GetSelectableFeaturesRequest inValue = new ServiceReference.GetSelectableFeaturesRequest();
            inValue.Body = new ServiceReference.GetSelectableFeaturesRequestBody();
            inValue.Body.language = language;
            return ((ServiceReference.GetDataSoap)(this)).GetSelectableFeaturesAsync(inValue);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Threading.Tasks.Task<ServiceReference.GetTypesUsedByResponse> ServiceReference.GetDataSoap.GetTypesUsedByAsync(ServiceReference.GetTypesUsedByRequest request) {
            return base.Channel.GetTypesUsedByAsync(request);
        }
        
        public System.Threading.Tasks.Task<ServiceReference.GetTypesUsedByResponse> GetTypesUsedByAsync(ServiceReference.ArrayOfInt itemIDs, string language) {
            ServiceReference.GetTypesUsedByRequest inValue = new ServiceReference.GetTypesUsedByRequest();
            inValue.Body = new ServiceReference.GetTypesUsedByRequestBody();
            inValue.Body.itemIDs = itemIDs;
            inValue.Body.language = language;
            return ((ServiceReference.GetDataSoap)(this)).GetTypesUsedByAsync(inValue);
        }
        
        public virtual System.Threading.Tasks.Task OpenAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndOpen));
        }
        
        public virtual System.Threading.Tasks.Task CloseAsync() {
            return System.Threading.Tasks.Task.Factory.FromAsync(((System.ServiceModel.ICommunicationObject)(this)).BeginClose(null, null), new System.Action<System.IAsyncResult>(((System.ServiceModel.ICommunicationObject)(this)).EndClose));
        }
        
        private static System.ServiceModel.Channels.Binding GetBindingForEndpoint(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.GetDataSoap)) {
                System.ServiceModel.BasicHttpBinding result = new System.ServiceModel.BasicHttpBinding();
                result.MaxBufferSize = int.MaxValue;
                result.ReaderQuotas = System.Xml.XmlDictionaryReaderQuotas.Max;
                result.MaxReceivedMessageSize = 2147483647;
                result.AllowCookies = true;
                return result;
            }
            if ((endpointConfiguration == EndpointConfiguration.GetDataSoap12)) {
                System.ServiceModel.Channels.CustomBinding result = new System.ServiceModel.Channels.CustomBinding();
                System.ServiceModel.Channels.TextMessageEncodingBindingElement textBindingElement = new System.ServiceModel.Channels.TextMessageEncodingBindingElement();
                textBindingElement.MessageVersion = System.ServiceModel.Channels.MessageVersion.CreateVersion(System.ServiceModel.EnvelopeVersion.Soap12, System.ServiceModel.Channels.AddressingVersion.None);
                result.Elements.Add(textBindingElement);
                System.ServiceModel.Channels.HttpTransportBindingElement httpBindingElement = new System.ServiceModel.Channels.HttpTransportBindingElement();
                httpBindingElement.AllowCookies = true;
                httpBindingElement.MaxBufferSize = int.MaxValue;
                httpBindingElement.MaxReceivedMessageSize = 2147483647;
                result.Elements.Add(httpBindingElement);
                return result;
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        private static System.ServiceModel.EndpointAddress GetEndpointAddress(EndpointConfiguration endpointConfiguration) {
            if ((endpointConfiguration == EndpointConfiguration.GetDataSoap)) {
                return new System.ServiceModel.EndpointAddress("http://localhost:8099/Renraro/GetData.asmx");
            }
            if ((endpointConfiguration == EndpointConfiguration.GetDataSoap12)) {
                return new System.ServiceModel.EndpointAddress("http://localhost:8099/Renraro/GetData.asmx");
            }
            throw new System.InvalidOperationException(string.Format("Could not find endpoint with name \'{0}\'.", endpointConfiguration));
        }
        
        public enum EndpointConfiguration {
            
            GetDataSoap,
            
            GetDataSoap12,
        }
    }
}
