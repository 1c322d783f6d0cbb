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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfGuid", Namespace="http://renraro.com/", ItemName="guid")]
    public class ArrayOfGuid : System.Collections.Generic.List<System.Guid> {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name="ArrayOfInt", Namespace="http://renraro.com/", ItemName="int")]
    public class ArrayOfInt : System.Collections.Generic.List<int> {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ExecuteQueryRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ExecuteQuery", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.ExecuteQueryRequestBody Body;
        
        public ExecuteQueryRequest() {
        }
        
        public ExecuteQueryRequest(ServiceReference.ExecuteQueryRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class ExecuteQueryRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string query;
        
        public ExecuteQueryRequestBody() {
        }
        
        public ExecuteQueryRequestBody(string query) {
            this.query = query;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ExecuteQueryResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ExecuteQueryResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.ExecuteQueryResponseBody Body;
        
        public ExecuteQueryResponse() {
        }
        
        public ExecuteQueryResponse(ServiceReference.ExecuteQueryResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class ExecuteQueryResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ExecuteQueryResult;
        
        public ExecuteQueryResponseBody() {
        }
        
        public ExecuteQueryResponseBody(string ExecuteQueryResult) {
            this.ExecuteQueryResult = ExecuteQueryResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFilterAsHtmlRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFilterAsHtml", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetFilterAsHtmlRequestBody Body;
        
        public GetFilterAsHtmlRequest() {
        }
        
        public GetFilterAsHtmlRequest(ServiceReference.GetFilterAsHtmlRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetFilterAsHtmlRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string filterID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string searchFeature;
        
        public GetFilterAsHtmlRequestBody() {
        }
        
        public GetFilterAsHtmlRequestBody(string filterID, string searchFeature) {
            this.filterID = filterID;
            this.searchFeature = searchFeature;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFilterAsHtmlResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFilterAsHtmlResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetFilterAsHtmlResponseBody Body;
        
        public GetFilterAsHtmlResponse() {
        }
        
        public GetFilterAsHtmlResponse(ServiceReference.GetFilterAsHtmlResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetFilterAsHtmlResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetFilterAsHtmlResult;
        
        public GetFilterAsHtmlResponseBody() {
        }
        
        public GetFilterAsHtmlResponseBody(string GetFilterAsHtmlResult) {
            this.GetFilterAsHtmlResult = GetFilterAsHtmlResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFilterAsXmlRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFilterAsXml", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetFilterAsXmlRequestBody Body;
        
        public GetFilterAsXmlRequest() {
        }
        
        public GetFilterAsXmlRequest(ServiceReference.GetFilterAsXmlRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetFilterAsXmlRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string filterID;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string searchFeature;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string language;
        
        public GetFilterAsXmlRequestBody() {
        }
        
        public GetFilterAsXmlRequestBody(string filterID, string searchFeature, string language) {
            this.filterID = filterID;
            this.searchFeature = searchFeature;
            this.language = language;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetFilterAsXmlResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetFilterAsXmlResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetFilterAsXmlResponseBody Body;
        
        public GetFilterAsXmlResponse() {
        }
        
        public GetFilterAsXmlResponse(ServiceReference.GetFilterAsXmlResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetFilterAsXmlResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetFilterAsXmlResult;
        
        public GetFilterAsXmlResponseBody() {
        }
        
        public GetFilterAsXmlResponseBody(string GetFilterAsXmlResult) {
            this.GetFilterAsXmlResult = GetFilterAsXmlResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CalcImageScaleRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CalcImageScale", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.CalcImageScaleRequestBody Body;
        
        public CalcImageScaleRequest() {
        }
        
        public CalcImageScaleRequest(ServiceReference.CalcImageScaleRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class CalcImageScaleRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=0)]
        public int maxWidth;
        
        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public int maxHeight;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public ServiceReference.ArrayOfGuid imageIDs;
        
        public CalcImageScaleRequestBody() {
        }
        
        public CalcImageScaleRequestBody(int maxWidth, int maxHeight, ServiceReference.ArrayOfGuid imageIDs) {
            this.maxWidth = maxWidth;
            this.maxHeight = maxHeight;
            this.imageIDs = imageIDs;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class CalcImageScaleResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="CalcImageScaleResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.CalcImageScaleResponseBody Body;
        
        public CalcImageScaleResponse() {
        }
        
        public CalcImageScaleResponse(ServiceReference.CalcImageScaleResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class CalcImageScaleResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string CalcImageScaleResult;
        
        public CalcImageScaleResponseBody() {
        }
        
        public CalcImageScaleResponseBody(string CalcImageScaleResult) {
            this.CalcImageScaleResult = CalcImageScaleResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FilterValuesToUrlQueryPartRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FilterValuesToUrlQueryPart", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.FilterValuesToUrlQueryPartRequestBody Body;
        
        public FilterValuesToUrlQueryPartRequest() {
        }
        
        public FilterValuesToUrlQueryPartRequest(ServiceReference.FilterValuesToUrlQueryPartRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class FilterValuesToUrlQueryPartRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string formNamesAndValuesXml;
        
        public FilterValuesToUrlQueryPartRequestBody() {
        }
        
        public FilterValuesToUrlQueryPartRequestBody(string formNamesAndValuesXml) {
            this.formNamesAndValuesXml = formNamesAndValuesXml;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class FilterValuesToUrlQueryPartResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="FilterValuesToUrlQueryPartResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.FilterValuesToUrlQueryPartResponseBody Body;
        
        public FilterValuesToUrlQueryPartResponse() {
        }
        
        public FilterValuesToUrlQueryPartResponse(ServiceReference.FilterValuesToUrlQueryPartResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class FilterValuesToUrlQueryPartResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string FilterValuesToUrlQueryPartResult;
        
        public FilterValuesToUrlQueryPartResponseBody() {
        }
        
        public FilterValuesToUrlQueryPartResponseBody(string FilterValuesToUrlQueryPartResult) {
            this.FilterValuesToUrlQueryPartResult = FilterValuesToUrlQueryPartResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class XmlSubmitToUrlQueryPartRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="XmlSubmitToUrlQueryPart", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.XmlSubmitToUrlQueryPartRequestBody Body;
        
        public XmlSubmitToUrlQueryPartRequest() {
        }
        
        public XmlSubmitToUrlQueryPartRequest(ServiceReference.XmlSubmitToUrlQueryPartRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class XmlSubmitToUrlQueryPartRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string xmlSubmit;
        
        public XmlSubmitToUrlQueryPartRequestBody() {
        }
        
        public XmlSubmitToUrlQueryPartRequestBody(string xmlSubmit) {
            this.xmlSubmit = xmlSubmit;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class XmlSubmitToUrlQueryPartResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="XmlSubmitToUrlQueryPartResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.XmlSubmitToUrlQueryPartResponseBody Body;
        
        public XmlSubmitToUrlQueryPartResponse() {
        }
        
        public XmlSubmitToUrlQueryPartResponse(ServiceReference.XmlSubmitToUrlQueryPartResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class XmlSubmitToUrlQueryPartResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string XmlSubmitToUrlQueryPartResult;
        
        public XmlSubmitToUrlQueryPartResponseBody() {
        }
        
        public XmlSubmitToUrlQueryPartResponseBody(string XmlSubmitToUrlQueryPartResult) {
            this.XmlSubmitToUrlQueryPartResult = XmlSubmitToUrlQueryPartResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ShortFormToXmlWhereClauseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ShortFormToXmlWhereClause", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.ShortFormToXmlWhereClauseRequestBody Body;
        
        public ShortFormToXmlWhereClauseRequest() {
        }
        
        public ShortFormToXmlWhereClauseRequest(ServiceReference.ShortFormToXmlWhereClauseRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class ShortFormToXmlWhereClauseRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string shortFormQuery;
        
        public ShortFormToXmlWhereClauseRequestBody() {
        }
        
        public ShortFormToXmlWhereClauseRequestBody(string shortFormQuery) {
            this.shortFormQuery = shortFormQuery;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class ShortFormToXmlWhereClauseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ShortFormToXmlWhereClauseResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.ShortFormToXmlWhereClauseResponseBody Body;
        
        public ShortFormToXmlWhereClauseResponse() {
        }
        
        public ShortFormToXmlWhereClauseResponse(ServiceReference.ShortFormToXmlWhereClauseResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class ShortFormToXmlWhereClauseResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ShortFormToXmlWhereClauseResult;
        
        public ShortFormToXmlWhereClauseResponseBody() {
        }
        
        public ShortFormToXmlWhereClauseResponseBody(string ShortFormToXmlWhereClauseResult) {
            this.ShortFormToXmlWhereClauseResult = ShortFormToXmlWhereClauseResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetLanguagesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLanguages", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetLanguagesRequestBody Body;
        
        public GetLanguagesRequest() {
        }
        
        public GetLanguagesRequest(ServiceReference.GetLanguagesRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetLanguagesRequestBody {
        
        public GetLanguagesRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetLanguagesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLanguagesResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetLanguagesResponseBody Body;
        
        public GetLanguagesResponse() {
        }
        
        public GetLanguagesResponse(ServiceReference.GetLanguagesResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetLanguagesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetLanguagesResult;
        
        public GetLanguagesResponseBody() {
        }
        
        public GetLanguagesResponseBody(string GetLanguagesResult) {
            this.GetLanguagesResult = GetLanguagesResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSelectableFeaturesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSelectableFeatures", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetSelectableFeaturesRequestBody Body;
        
        public GetSelectableFeaturesRequest() {
        }
        
        public GetSelectableFeaturesRequest(ServiceReference.GetSelectableFeaturesRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetSelectableFeaturesRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string language;
        
        public GetSelectableFeaturesRequestBody() {
        }
        
        public GetSelectableFeaturesRequestBody(string language) {
            this.language = language;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetSelectableFeaturesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetSelectableFeaturesResponse", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetSelectableFeaturesResponseBody Body;
        
        public GetSelectableFeaturesResponse() {
        }
        
        public GetSelectableFeaturesResponse(ServiceReference.GetSelectableFeaturesResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetSelectableFeaturesResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetSelectableFeaturesResult;
        
        public GetSelectableFeaturesResponseBody() {
        }
        
        public GetSelectableFeaturesResponseBody(string GetSelectableFeaturesResult) {
            this.GetSelectableFeaturesResult = GetSelectableFeaturesResult;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public partial class GetTypesUsedByRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetTypesUsedBy", Namespace="http://renraro.com/", Order=0)]
        public ServiceReference.GetTypesUsedByRequestBody Body;
        
        public GetTypesUsedByRequest() {
        }
        
        public GetTypesUsedByRequest(ServiceReference.GetTypesUsedByRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://renraro.com/")]
    public partial class GetTypesUsedByRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public ServiceReference.ArrayOfInt itemIDs;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string language;
        
        public GetTypesUsedByRequestBody() {
        }
        
        public GetTypesUsedByRequestBody(ServiceReference.ArrayOfInt itemIDs, string language) {
            this.itemIDs = itemIDs;
            this.language = language;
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
