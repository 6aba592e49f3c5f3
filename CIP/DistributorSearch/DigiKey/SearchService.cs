#pragma warning disable 1591

namespace SYDALIX.CIP.DistributorSearch.DigiKey {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using Microsoft.Web.Services3;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SearchServiceSoap", Namespace="http://services.digikey.com/SearchWS")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductInfoOfEDAPricing))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProductInfoOfMobilePricing))]
    public class SearchService : Microsoft.Web.Services3.WebServicesClientProtocol {
        
        private SecuritySoapHeader securityField;
        
        private PartnerInformationSoapHeader partnerInformationField;
        
        private System.Threading.SendOrPostCallback GetAlternatePackagingByDigikeyPartNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoByDigikeyPartNumberSiteLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoByDigikeyPartNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetQuantityOnHandByDigikeyPartNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback KeywordSearchSiteLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback KeywordSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchByManufacturerPartNumberSiteLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchByManufacturerPartNumberOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchByVendorSiteLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback SearchByVendorOperationCompleted;
        
        private System.Threading.SendOrPostCallback SystemAvailabilityCheckOperationCompleted;
        
        private System.Threading.SendOrPostCallback KeywordSearchSiteLanguageIncludePricingOperationCompleted;
        
        private System.Threading.SendOrPostCallback KeywordSearchIncludePricingOperationCompleted;
        
        private System.Threading.SendOrPostCallback KeywordParametricSearchSiteLanguageOperationCompleted;
        
        private System.Threading.SendOrPostCallback KeywordParametricSearchOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoByDigikeyPartNumberSiteLanguage2OperationCompleted;
        
        private System.Threading.SendOrPostCallback GetProductInfoByDigikeyPartNumber2OperationCompleted;
        
        /// <remarks/>
        public SearchService() {
            this.Url = "http://services.digikey.com/search/search.asmx";
        }
        
        /// <remarks/>
        public SecuritySoapHeader Security {
            get {
                return this.securityField;
            }
            set {
                this.securityField = value;
            }
        }
        
        /// <remarks/>
        public PartnerInformationSoapHeader PartnerInformation {
            get {
                return this.partnerInformationField;
            }
            set {
                this.partnerInformationField = value;
            }
        }
        
        /// <remarks/>
        public event GetAlternatePackagingByDigikeyPartNumberCompletedEventHandler GetAlternatePackagingByDigikeyPartNumberCompleted;
        
        /// <remarks/>
        public event GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventHandler GetProductInfoByDigikeyPartNumberSiteLanguageCompleted;
        
        /// <remarks/>
        public event GetProductInfoByDigikeyPartNumberCompletedEventHandler GetProductInfoByDigikeyPartNumberCompleted;
        
        /// <remarks/>
        public event GetQuantityOnHandByDigikeyPartNumberCompletedEventHandler GetQuantityOnHandByDigikeyPartNumberCompleted;
        
        /// <remarks/>
        public event KeywordSearchSiteLanguageCompletedEventHandler KeywordSearchSiteLanguageCompleted;
        
        /// <remarks/>
        public event KeywordSearchCompletedEventHandler KeywordSearchCompleted;
        
        /// <remarks/>
        public event SearchByManufacturerPartNumberSiteLanguageCompletedEventHandler SearchByManufacturerPartNumberSiteLanguageCompleted;
        
        /// <remarks/>
        public event SearchByManufacturerPartNumberCompletedEventHandler SearchByManufacturerPartNumberCompleted;
        
        /// <remarks/>
        public event SearchByVendorSiteLanguageCompletedEventHandler SearchByVendorSiteLanguageCompleted;
        
        /// <remarks/>
        public event SearchByVendorCompletedEventHandler SearchByVendorCompleted;
        
        /// <remarks/>
        public event SystemAvailabilityCheckCompletedEventHandler SystemAvailabilityCheckCompleted;
        
        /// <remarks/>
        public event KeywordSearchSiteLanguageIncludePricingCompletedEventHandler KeywordSearchSiteLanguageIncludePricingCompleted;
        
        /// <remarks/>
        public event KeywordSearchIncludePricingCompletedEventHandler KeywordSearchIncludePricingCompleted;
        
        /// <remarks/>
        public event KeywordParametricSearchSiteLanguageCompletedEventHandler KeywordParametricSearchSiteLanguageCompleted;
        
        /// <remarks/>
        public event KeywordParametricSearchCompletedEventHandler KeywordParametricSearchCompleted;
        
        /// <remarks/>
        public event GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventHandler GetProductInfoByDigikeyPartNumberSiteLanguage2Completed;
        
        /// <remarks/>
        public event GetProductInfoByDigikeyPartNumber2CompletedEventHandler GetProductInfoByDigikeyPartNumber2Completed;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/GetAlternatePackagingByDigikeyPartNumber", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public AlternatePackagingOptions GetAlternatePackagingByDigikeyPartNumber(string digikeyPartNumber) {
            object[] results = this.Invoke("GetAlternatePackagingByDigikeyPartNumber", new object[] {
                        digikeyPartNumber});
            return ((AlternatePackagingOptions)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetAlternatePackagingByDigikeyPartNumber(string digikeyPartNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetAlternatePackagingByDigikeyPartNumber", new object[] {
                        digikeyPartNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        public AlternatePackagingOptions EndGetAlternatePackagingByDigikeyPartNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((AlternatePackagingOptions)(results[0]));
        }
        
        /// <remarks/>
        public void GetAlternatePackagingByDigikeyPartNumberAsync(string digikeyPartNumber) {
            this.GetAlternatePackagingByDigikeyPartNumberAsync(digikeyPartNumber, null);
        }
        
        /// <remarks/>
        public void GetAlternatePackagingByDigikeyPartNumberAsync(string digikeyPartNumber, object userState) {
            if ((this.GetAlternatePackagingByDigikeyPartNumberOperationCompleted == null)) {
                this.GetAlternatePackagingByDigikeyPartNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAlternatePackagingByDigikeyPartNumberOperationCompleted);
            }
            this.InvokeAsync("GetAlternatePackagingByDigikeyPartNumber", new object[] {
                        digikeyPartNumber}, this.GetAlternatePackagingByDigikeyPartNumberOperationCompleted, userState);
        }
        
        private void OnGetAlternatePackagingByDigikeyPartNumberOperationCompleted(object arg) {
            if ((this.GetAlternatePackagingByDigikeyPartNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAlternatePackagingByDigikeyPartNumberCompleted(this, new GetAlternatePackagingByDigikeyPartNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/GetProductInfoByDigikeyPartNumberSiteLanguage", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EDAProductInfo GetProductInfoByDigikeyPartNumberSiteLanguage(string digikeyPartNumber, string site, string language) {
            object[] results = this.Invoke("GetProductInfoByDigikeyPartNumberSiteLanguage", new object[] {
                        digikeyPartNumber,
                        site,
                        language});
            return ((EDAProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProductInfoByDigikeyPartNumberSiteLanguage(string digikeyPartNumber, string site, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProductInfoByDigikeyPartNumberSiteLanguage", new object[] {
                        digikeyPartNumber,
                        site,
                        language}, callback, asyncState);
        }
        
        /// <remarks/>
        public EDAProductInfo EndGetProductInfoByDigikeyPartNumberSiteLanguage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((EDAProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumberSiteLanguageAsync(string digikeyPartNumber, string site, string language) {
            this.GetProductInfoByDigikeyPartNumberSiteLanguageAsync(digikeyPartNumber, site, language, null);
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumberSiteLanguageAsync(string digikeyPartNumber, string site, string language, object userState) {
            if ((this.GetProductInfoByDigikeyPartNumberSiteLanguageOperationCompleted == null)) {
                this.GetProductInfoByDigikeyPartNumberSiteLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductInfoByDigikeyPartNumberSiteLanguageOperationCompleted);
            }
            this.InvokeAsync("GetProductInfoByDigikeyPartNumberSiteLanguage", new object[] {
                        digikeyPartNumber,
                        site,
                        language}, this.GetProductInfoByDigikeyPartNumberSiteLanguageOperationCompleted, userState);
        }
        
        private void OnGetProductInfoByDigikeyPartNumberSiteLanguageOperationCompleted(object arg) {
            if ((this.GetProductInfoByDigikeyPartNumberSiteLanguageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProductInfoByDigikeyPartNumberSiteLanguageCompleted(this, new GetProductInfoByDigikeyPartNumberSiteLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/GetProductInfoByDigikeyPartNumber", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public EDAProductInfo GetProductInfoByDigikeyPartNumber(string digikeyPartNumber) {
            object[] results = this.Invoke("GetProductInfoByDigikeyPartNumber", new object[] {
                        digikeyPartNumber});
            return ((EDAProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProductInfoByDigikeyPartNumber(string digikeyPartNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProductInfoByDigikeyPartNumber", new object[] {
                        digikeyPartNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        public EDAProductInfo EndGetProductInfoByDigikeyPartNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((EDAProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumberAsync(string digikeyPartNumber) {
            this.GetProductInfoByDigikeyPartNumberAsync(digikeyPartNumber, null);
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumberAsync(string digikeyPartNumber, object userState) {
            if ((this.GetProductInfoByDigikeyPartNumberOperationCompleted == null)) {
                this.GetProductInfoByDigikeyPartNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductInfoByDigikeyPartNumberOperationCompleted);
            }
            this.InvokeAsync("GetProductInfoByDigikeyPartNumber", new object[] {
                        digikeyPartNumber}, this.GetProductInfoByDigikeyPartNumberOperationCompleted, userState);
        }
        
        private void OnGetProductInfoByDigikeyPartNumberOperationCompleted(object arg) {
            if ((this.GetProductInfoByDigikeyPartNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProductInfoByDigikeyPartNumberCompleted(this, new GetProductInfoByDigikeyPartNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/GetQuantityOnHandByDigikeyPartNumber", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int GetQuantityOnHandByDigikeyPartNumber(string digikeyPartNumber) {
            object[] results = this.Invoke("GetQuantityOnHandByDigikeyPartNumber", new object[] {
                        digikeyPartNumber});
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetQuantityOnHandByDigikeyPartNumber(string digikeyPartNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetQuantityOnHandByDigikeyPartNumber", new object[] {
                        digikeyPartNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        public int EndGetQuantityOnHandByDigikeyPartNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((int)(results[0]));
        }
        
        /// <remarks/>
        public void GetQuantityOnHandByDigikeyPartNumberAsync(string digikeyPartNumber) {
            this.GetQuantityOnHandByDigikeyPartNumberAsync(digikeyPartNumber, null);
        }
        
        /// <remarks/>
        public void GetQuantityOnHandByDigikeyPartNumberAsync(string digikeyPartNumber, object userState) {
            if ((this.GetQuantityOnHandByDigikeyPartNumberOperationCompleted == null)) {
                this.GetQuantityOnHandByDigikeyPartNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetQuantityOnHandByDigikeyPartNumberOperationCompleted);
            }
            this.InvokeAsync("GetQuantityOnHandByDigikeyPartNumber", new object[] {
                        digikeyPartNumber}, this.GetQuantityOnHandByDigikeyPartNumberOperationCompleted, userState);
        }
        
        private void OnGetQuantityOnHandByDigikeyPartNumberOperationCompleted(object arg) {
            if ((this.GetQuantityOnHandByDigikeyPartNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetQuantityOnHandByDigikeyPartNumberCompleted(this, new GetQuantityOnHandByDigikeyPartNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/KeywordSearchSiteLanguage", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoCollection KeywordSearchSiteLanguage(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language) {
            object[] results = this.Invoke("KeywordSearchSiteLanguage", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language});
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginKeywordSearchSiteLanguage(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeywordSearchSiteLanguage", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoCollection EndKeywordSearchSiteLanguage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public void KeywordSearchSiteLanguageAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language) {
            this.KeywordSearchSiteLanguageAsync(keywords, recordCount, recordStartPosition, options, site, language, null);
        }
        
        /// <remarks/>
        public void KeywordSearchSiteLanguageAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language, object userState) {
            if ((this.KeywordSearchSiteLanguageOperationCompleted == null)) {
                this.KeywordSearchSiteLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnKeywordSearchSiteLanguageOperationCompleted);
            }
            this.InvokeAsync("KeywordSearchSiteLanguage", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language}, this.KeywordSearchSiteLanguageOperationCompleted, userState);
        }
        
        private void OnKeywordSearchSiteLanguageOperationCompleted(object arg) {
            if ((this.KeywordSearchSiteLanguageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.KeywordSearchSiteLanguageCompleted(this, new KeywordSearchSiteLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/KeywordSearch", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoCollection KeywordSearch(string keywords, int recordCount, int recordStartPosition, SearchOptions options) {
            object[] results = this.Invoke("KeywordSearch", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options});
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginKeywordSearch(string keywords, int recordCount, int recordStartPosition, SearchOptions options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeywordSearch", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoCollection EndKeywordSearch(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public void KeywordSearchAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options) {
            this.KeywordSearchAsync(keywords, recordCount, recordStartPosition, options, null);
        }
        
        /// <remarks/>
        public void KeywordSearchAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, object userState) {
            if ((this.KeywordSearchOperationCompleted == null)) {
                this.KeywordSearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnKeywordSearchOperationCompleted);
            }
            this.InvokeAsync("KeywordSearch", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options}, this.KeywordSearchOperationCompleted, userState);
        }
        
        private void OnKeywordSearchOperationCompleted(object arg) {
            if ((this.KeywordSearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.KeywordSearchCompleted(this, new KeywordSearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/SearchByManufacturerPartNumberSiteLanguage", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoCollection SearchByManufacturerPartNumberSiteLanguage(string manufacturerPartNumber, string site, string language) {
            object[] results = this.Invoke("SearchByManufacturerPartNumberSiteLanguage", new object[] {
                        manufacturerPartNumber,
                        site,
                        language});
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSearchByManufacturerPartNumberSiteLanguage(string manufacturerPartNumber, string site, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchByManufacturerPartNumberSiteLanguage", new object[] {
                        manufacturerPartNumber,
                        site,
                        language}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoCollection EndSearchByManufacturerPartNumberSiteLanguage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public void SearchByManufacturerPartNumberSiteLanguageAsync(string manufacturerPartNumber, string site, string language) {
            this.SearchByManufacturerPartNumberSiteLanguageAsync(manufacturerPartNumber, site, language, null);
        }
        
        /// <remarks/>
        public void SearchByManufacturerPartNumberSiteLanguageAsync(string manufacturerPartNumber, string site, string language, object userState) {
            if ((this.SearchByManufacturerPartNumberSiteLanguageOperationCompleted == null)) {
                this.SearchByManufacturerPartNumberSiteLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchByManufacturerPartNumberSiteLanguageOperationCompleted);
            }
            this.InvokeAsync("SearchByManufacturerPartNumberSiteLanguage", new object[] {
                        manufacturerPartNumber,
                        site,
                        language}, this.SearchByManufacturerPartNumberSiteLanguageOperationCompleted, userState);
        }
        
        private void OnSearchByManufacturerPartNumberSiteLanguageOperationCompleted(object arg) {
            if ((this.SearchByManufacturerPartNumberSiteLanguageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchByManufacturerPartNumberSiteLanguageCompleted(this, new SearchByManufacturerPartNumberSiteLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/SearchByManufacturerPartNumber", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoCollection SearchByManufacturerPartNumber(string manufacturerPartNumber) {
            object[] results = this.Invoke("SearchByManufacturerPartNumber", new object[] {
                        manufacturerPartNumber});
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSearchByManufacturerPartNumber(string manufacturerPartNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchByManufacturerPartNumber", new object[] {
                        manufacturerPartNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoCollection EndSearchByManufacturerPartNumber(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public void SearchByManufacturerPartNumberAsync(string manufacturerPartNumber) {
            this.SearchByManufacturerPartNumberAsync(manufacturerPartNumber, null);
        }
        
        /// <remarks/>
        public void SearchByManufacturerPartNumberAsync(string manufacturerPartNumber, object userState) {
            if ((this.SearchByManufacturerPartNumberOperationCompleted == null)) {
                this.SearchByManufacturerPartNumberOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchByManufacturerPartNumberOperationCompleted);
            }
            this.InvokeAsync("SearchByManufacturerPartNumber", new object[] {
                        manufacturerPartNumber}, this.SearchByManufacturerPartNumberOperationCompleted, userState);
        }
        
        private void OnSearchByManufacturerPartNumberOperationCompleted(object arg) {
            if ((this.SearchByManufacturerPartNumberCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchByManufacturerPartNumberCompleted(this, new SearchByManufacturerPartNumberCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/SearchByVendorSiteLanguage", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoCollection SearchByVendorSiteLanguage(int vendorID, int recordCount, int recordStartPosition, SearchOptions options, string site, string language) {
            object[] results = this.Invoke("SearchByVendorSiteLanguage", new object[] {
                        vendorID,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language});
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSearchByVendorSiteLanguage(int vendorID, int recordCount, int recordStartPosition, SearchOptions options, string site, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchByVendorSiteLanguage", new object[] {
                        vendorID,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoCollection EndSearchByVendorSiteLanguage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public void SearchByVendorSiteLanguageAsync(int vendorID, int recordCount, int recordStartPosition, SearchOptions options, string site, string language) {
            this.SearchByVendorSiteLanguageAsync(vendorID, recordCount, recordStartPosition, options, site, language, null);
        }
        
        /// <remarks/>
        public void SearchByVendorSiteLanguageAsync(int vendorID, int recordCount, int recordStartPosition, SearchOptions options, string site, string language, object userState) {
            if ((this.SearchByVendorSiteLanguageOperationCompleted == null)) {
                this.SearchByVendorSiteLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchByVendorSiteLanguageOperationCompleted);
            }
            this.InvokeAsync("SearchByVendorSiteLanguage", new object[] {
                        vendorID,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language}, this.SearchByVendorSiteLanguageOperationCompleted, userState);
        }
        
        private void OnSearchByVendorSiteLanguageOperationCompleted(object arg) {
            if ((this.SearchByVendorSiteLanguageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchByVendorSiteLanguageCompleted(this, new SearchByVendorSiteLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/SearchByVendor", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoCollection SearchByVendor(int vendorID, int recordCount, int recordStartPosition, SearchOptions options) {
            object[] results = this.Invoke("SearchByVendor", new object[] {
                        vendorID,
                        recordCount,
                        recordStartPosition,
                        options});
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSearchByVendor(int vendorID, int recordCount, int recordStartPosition, SearchOptions options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SearchByVendor", new object[] {
                        vendorID,
                        recordCount,
                        recordStartPosition,
                        options}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoCollection EndSearchByVendor(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoCollection)(results[0]));
        }
        
        /// <remarks/>
        public void SearchByVendorAsync(int vendorID, int recordCount, int recordStartPosition, SearchOptions options) {
            this.SearchByVendorAsync(vendorID, recordCount, recordStartPosition, options, null);
        }
        
        /// <remarks/>
        public void SearchByVendorAsync(int vendorID, int recordCount, int recordStartPosition, SearchOptions options, object userState) {
            if ((this.SearchByVendorOperationCompleted == null)) {
                this.SearchByVendorOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSearchByVendorOperationCompleted);
            }
            this.InvokeAsync("SearchByVendor", new object[] {
                        vendorID,
                        recordCount,
                        recordStartPosition,
                        options}, this.SearchByVendorOperationCompleted, userState);
        }
        
        private void OnSearchByVendorOperationCompleted(object arg) {
            if ((this.SearchByVendorCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SearchByVendorCompleted(this, new SearchByVendorCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/SystemAvailabilityCheck", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool SystemAvailabilityCheck() {
            object[] results = this.Invoke("SystemAvailabilityCheck", new object[0]);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginSystemAvailabilityCheck(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("SystemAvailabilityCheck", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public bool EndSystemAvailabilityCheck(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        public void SystemAvailabilityCheckAsync() {
            this.SystemAvailabilityCheckAsync(null);
        }
        
        /// <remarks/>
        public void SystemAvailabilityCheckAsync(object userState) {
            if ((this.SystemAvailabilityCheckOperationCompleted == null)) {
                this.SystemAvailabilityCheckOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSystemAvailabilityCheckOperationCompleted);
            }
            this.InvokeAsync("SystemAvailabilityCheck", new object[0], this.SystemAvailabilityCheckOperationCompleted, userState);
        }
        
        private void OnSystemAvailabilityCheckOperationCompleted(object arg) {
            if ((this.SystemAvailabilityCheckCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SystemAvailabilityCheckCompleted(this, new SystemAvailabilityCheckCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/KeywordSearchSiteLanguageIncludePricing", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoPricingCollection KeywordSearchSiteLanguageIncludePricing(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language) {
            object[] results = this.Invoke("KeywordSearchSiteLanguageIncludePricing", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language});
            return ((BaseProductInfoPricingCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginKeywordSearchSiteLanguageIncludePricing(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeywordSearchSiteLanguageIncludePricing", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoPricingCollection EndKeywordSearchSiteLanguageIncludePricing(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoPricingCollection)(results[0]));
        }
        
        /// <remarks/>
        public void KeywordSearchSiteLanguageIncludePricingAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language) {
            this.KeywordSearchSiteLanguageIncludePricingAsync(keywords, recordCount, recordStartPosition, options, site, language, null);
        }
        
        /// <remarks/>
        public void KeywordSearchSiteLanguageIncludePricingAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, string site, string language, object userState) {
            if ((this.KeywordSearchSiteLanguageIncludePricingOperationCompleted == null)) {
                this.KeywordSearchSiteLanguageIncludePricingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnKeywordSearchSiteLanguageIncludePricingOperationCompleted);
            }
            this.InvokeAsync("KeywordSearchSiteLanguageIncludePricing", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        site,
                        language}, this.KeywordSearchSiteLanguageIncludePricingOperationCompleted, userState);
        }
        
        private void OnKeywordSearchSiteLanguageIncludePricingOperationCompleted(object arg) {
            if ((this.KeywordSearchSiteLanguageIncludePricingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.KeywordSearchSiteLanguageIncludePricingCompleted(this, new KeywordSearchSiteLanguageIncludePricingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/KeywordSearchIncludePricing", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BaseProductInfoPricingCollection KeywordSearchIncludePricing(string keywords, int recordCount, int recordStartPosition, SearchOptions options) {
            object[] results = this.Invoke("KeywordSearchIncludePricing", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options});
            return ((BaseProductInfoPricingCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginKeywordSearchIncludePricing(string keywords, int recordCount, int recordStartPosition, SearchOptions options, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeywordSearchIncludePricing", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options}, callback, asyncState);
        }
        
        /// <remarks/>
        public BaseProductInfoPricingCollection EndKeywordSearchIncludePricing(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((BaseProductInfoPricingCollection)(results[0]));
        }
        
        /// <remarks/>
        public void KeywordSearchIncludePricingAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options) {
            this.KeywordSearchIncludePricingAsync(keywords, recordCount, recordStartPosition, options, null);
        }
        
        /// <remarks/>
        public void KeywordSearchIncludePricingAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, object userState) {
            if ((this.KeywordSearchIncludePricingOperationCompleted == null)) {
                this.KeywordSearchIncludePricingOperationCompleted = new System.Threading.SendOrPostCallback(this.OnKeywordSearchIncludePricingOperationCompleted);
            }
            this.InvokeAsync("KeywordSearchIncludePricing", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options}, this.KeywordSearchIncludePricingOperationCompleted, userState);
        }
        
        private void OnKeywordSearchIncludePricingOperationCompleted(object arg) {
            if ((this.KeywordSearchIncludePricingCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.KeywordSearchIncludePricingCompleted(this, new KeywordSearchIncludePricingCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/KeywordParametricSearchSiteLanguage", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CategoryCollection KeywordParametricSearchSiteLanguage(string keywords, int recordCount, int recordStartPosition, SearchOptions options, [System.Xml.Serialization.XmlArrayItemAttribute("CategoryID", IsNullable=false)] int[] categories, [System.Xml.Serialization.XmlArrayItemAttribute("FamilyID", IsNullable=false)] int[] families, ParametricValue[] parametricValues, string site, string language) {
            object[] results = this.Invoke("KeywordParametricSearchSiteLanguage", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        categories,
                        families,
                        parametricValues,
                        site,
                        language});
            return ((CategoryCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginKeywordParametricSearchSiteLanguage(string keywords, int recordCount, int recordStartPosition, SearchOptions options, int[] categories, int[] families, ParametricValue[] parametricValues, string site, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeywordParametricSearchSiteLanguage", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        categories,
                        families,
                        parametricValues,
                        site,
                        language}, callback, asyncState);
        }
        
        /// <remarks/>
        public CategoryCollection EndKeywordParametricSearchSiteLanguage(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CategoryCollection)(results[0]));
        }
        
        /// <remarks/>
        public void KeywordParametricSearchSiteLanguageAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, int[] categories, int[] families, ParametricValue[] parametricValues, string site, string language) {
            this.KeywordParametricSearchSiteLanguageAsync(keywords, recordCount, recordStartPosition, options, categories, families, parametricValues, site, language, null);
        }
        
        /// <remarks/>
        public void KeywordParametricSearchSiteLanguageAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, int[] categories, int[] families, ParametricValue[] parametricValues, string site, string language, object userState) {
            if ((this.KeywordParametricSearchSiteLanguageOperationCompleted == null)) {
                this.KeywordParametricSearchSiteLanguageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnKeywordParametricSearchSiteLanguageOperationCompleted);
            }
            this.InvokeAsync("KeywordParametricSearchSiteLanguage", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        categories,
                        families,
                        parametricValues,
                        site,
                        language}, this.KeywordParametricSearchSiteLanguageOperationCompleted, userState);
        }
        
        private void OnKeywordParametricSearchSiteLanguageOperationCompleted(object arg) {
            if ((this.KeywordParametricSearchSiteLanguageCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.KeywordParametricSearchSiteLanguageCompleted(this, new KeywordParametricSearchSiteLanguageCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/KeywordParametricSearch", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public CategoryCollection KeywordParametricSearch(string keywords, int recordCount, int recordStartPosition, SearchOptions options, [System.Xml.Serialization.XmlArrayItemAttribute("CategoryID", IsNullable=false)] int[] categories, [System.Xml.Serialization.XmlArrayItemAttribute("FamilyID", IsNullable=false)] int[] families, ParametricValue[] parametricValues) {
            object[] results = this.Invoke("KeywordParametricSearch", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        categories,
                        families,
                        parametricValues});
            return ((CategoryCollection)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginKeywordParametricSearch(string keywords, int recordCount, int recordStartPosition, SearchOptions options, int[] categories, int[] families, ParametricValue[] parametricValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("KeywordParametricSearch", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        categories,
                        families,
                        parametricValues}, callback, asyncState);
        }
        
        /// <remarks/>
        public CategoryCollection EndKeywordParametricSearch(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((CategoryCollection)(results[0]));
        }
        
        /// <remarks/>
        public void KeywordParametricSearchAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, int[] categories, int[] families, ParametricValue[] parametricValues) {
            this.KeywordParametricSearchAsync(keywords, recordCount, recordStartPosition, options, categories, families, parametricValues, null);
        }
        
        /// <remarks/>
        public void KeywordParametricSearchAsync(string keywords, int recordCount, int recordStartPosition, SearchOptions options, int[] categories, int[] families, ParametricValue[] parametricValues, object userState) {
            if ((this.KeywordParametricSearchOperationCompleted == null)) {
                this.KeywordParametricSearchOperationCompleted = new System.Threading.SendOrPostCallback(this.OnKeywordParametricSearchOperationCompleted);
            }
            this.InvokeAsync("KeywordParametricSearch", new object[] {
                        keywords,
                        recordCount,
                        recordStartPosition,
                        options,
                        categories,
                        families,
                        parametricValues}, this.KeywordParametricSearchOperationCompleted, userState);
        }
        
        private void OnKeywordParametricSearchOperationCompleted(object arg) {
            if ((this.KeywordParametricSearchCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.KeywordParametricSearchCompleted(this, new KeywordParametricSearchCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/GetProductInfoByDigikeyPartNumberSiteLanguage2", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileProductInfo GetProductInfoByDigikeyPartNumberSiteLanguage2(string digikeyPartNumber, string site, string language) {
            object[] results = this.Invoke("GetProductInfoByDigikeyPartNumberSiteLanguage2", new object[] {
                        digikeyPartNumber,
                        site,
                        language});
            return ((MobileProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProductInfoByDigikeyPartNumberSiteLanguage2(string digikeyPartNumber, string site, string language, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProductInfoByDigikeyPartNumberSiteLanguage2", new object[] {
                        digikeyPartNumber,
                        site,
                        language}, callback, asyncState);
        }
        
        /// <remarks/>
        public MobileProductInfo EndGetProductInfoByDigikeyPartNumberSiteLanguage2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MobileProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumberSiteLanguage2Async(string digikeyPartNumber, string site, string language) {
            this.GetProductInfoByDigikeyPartNumberSiteLanguage2Async(digikeyPartNumber, site, language, null);
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumberSiteLanguage2Async(string digikeyPartNumber, string site, string language, object userState) {
            if ((this.GetProductInfoByDigikeyPartNumberSiteLanguage2OperationCompleted == null)) {
                this.GetProductInfoByDigikeyPartNumberSiteLanguage2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductInfoByDigikeyPartNumberSiteLanguage2OperationCompleted);
            }
            this.InvokeAsync("GetProductInfoByDigikeyPartNumberSiteLanguage2", new object[] {
                        digikeyPartNumber,
                        site,
                        language}, this.GetProductInfoByDigikeyPartNumberSiteLanguage2OperationCompleted, userState);
        }
        
        private void OnGetProductInfoByDigikeyPartNumberSiteLanguage2OperationCompleted(object arg) {
            if ((this.GetProductInfoByDigikeyPartNumberSiteLanguage2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProductInfoByDigikeyPartNumberSiteLanguage2Completed(this, new GetProductInfoByDigikeyPartNumberSiteLanguage2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapHeaderAttribute("PartnerInformation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("Security")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://services.digikey.com/SearchWS/GetProductInfoByDigikeyPartNumber2", RequestNamespace="http://services.digikey.com/SearchWS", ResponseNamespace="http://services.digikey.com/SearchWS", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public MobileProductInfo GetProductInfoByDigikeyPartNumber2(string digikeyPartNumber) {
            object[] results = this.Invoke("GetProductInfoByDigikeyPartNumber2", new object[] {
                        digikeyPartNumber});
            return ((MobileProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginGetProductInfoByDigikeyPartNumber2(string digikeyPartNumber, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("GetProductInfoByDigikeyPartNumber2", new object[] {
                        digikeyPartNumber}, callback, asyncState);
        }
        
        /// <remarks/>
        public MobileProductInfo EndGetProductInfoByDigikeyPartNumber2(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((MobileProductInfo)(results[0]));
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumber2Async(string digikeyPartNumber) {
            this.GetProductInfoByDigikeyPartNumber2Async(digikeyPartNumber, null);
        }
        
        /// <remarks/>
        public void GetProductInfoByDigikeyPartNumber2Async(string digikeyPartNumber, object userState) {
            if ((this.GetProductInfoByDigikeyPartNumber2OperationCompleted == null)) {
                this.GetProductInfoByDigikeyPartNumber2OperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetProductInfoByDigikeyPartNumber2OperationCompleted);
            }
            this.InvokeAsync("GetProductInfoByDigikeyPartNumber2", new object[] {
                        digikeyPartNumber}, this.GetProductInfoByDigikeyPartNumber2OperationCompleted, userState);
        }
        
        private void OnGetProductInfoByDigikeyPartNumber2OperationCompleted(object arg) {
            if ((this.GetProductInfoByDigikeyPartNumber2Completed != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetProductInfoByDigikeyPartNumber2Completed(this, new GetProductInfoByDigikeyPartNumber2CompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
