using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using SYDALIX.CIP;

namespace SYDALIX.CIP.DistributorSearch.Arrow.PriceServiceResult
{
    #region PriceServiceResult

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResult
    {

        private PricingResultServiceMetadata serviceMetadataField;

        private PricingResultTransactionArea transactionAreaField;

        private PricingResultData dataField;

        /// <remarks/>
        public PricingResultServiceMetadata serviceMetadata
        {
            get
            {
                return this.serviceMetadataField;
            }
            set
            {
                this.serviceMetadataField = value;
            }
        }

        /// <remarks/>
        public PricingResultTransactionArea transactionArea
        {
            get
            {
                return this.transactionAreaField;
            }
            set
            {
                this.transactionAreaField = value;
            }
        }

        /// <remarks/>
        public PricingResultData data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultServiceMetadata
    {

        private float versionField;

        private string classField;

        /// <remarks/>
        public float version
        {
            get
            {
                return this.versionField;
            }
            set
            {
                this.versionField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string @class
        {
            get
            {
                return this.classField;
            }
            set
            {
                this.classField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultTransactionArea
    {

        private PricingResultTransactionAreaPricingServiceStatus pricingServiceStatusField;

        private PricingResultTransactionAreaAuthenticationState authenticationStateField;

        /// <remarks/>
        public PricingResultTransactionAreaPricingServiceStatus pricingServiceStatus
        {
            get
            {
                return this.pricingServiceStatusField;
            }
            set
            {
                this.pricingServiceStatusField = value;
            }
        }

        /// <remarks/>
        public PricingResultTransactionAreaAuthenticationState authenticationState
        {
            get
            {
                return this.authenticationStateField;
            }
            set
            {
                this.authenticationStateField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultTransactionAreaPricingServiceStatus
    {

        private string successField;

        private string returnCodeField;

        private string returnMsgField;

        /// <remarks/>
        public string success
        {
            get
            {
                return this.successField;
            }
            set
            {
                this.successField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string returnCode
        {
            get
            {
                return this.returnCodeField;
            }
            set
            {
                this.returnCodeField = value;
            }
        }

        /// <remarks/>
        public string returnMsg
        {
            get
            {
                return this.returnMsgField;
            }
            set
            {
                this.returnMsgField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultTransactionAreaAuthenticationState
    {

        private string authenticationStatusField;

        /// <remarks/>
        public string authenticationStatus
        {
            get
            {
                return this.authenticationStatusField;
            }
            set
            {
                this.authenticationStatusField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultData
    {

        private PricingResultDataPricingPart[] pricingPartListField;

        private string classField;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("PricingPart", IsNullable = false)]
        public PricingResultDataPricingPart[] PricingPartList
        {
            get
            {
                return this.pricingPartListField;
            }
            set
            {
                this.pricingPartListField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string @class
        {
            get
            {
                return this.classField;
            }
            set
            {
                this.classField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultDataPricingPart
    {

        private string arrowPartCompressedField;

        private string arrowPartFullField;

        private object customerPartFullField;

        private string supplierPartFullField;

        private string partKeyField;

        private string documentIdField;

        private string requestedQuantityField;

        private string calculatedQuantityField;

        private string packSizeField;

        private string partWasResolvedField;

        private string leadTimeWeeksField;

        private string supplierNameField;

        private string descriptionField;

        private PricingResultDataPricingPartInventory inventoryField;

        private string availabilityMessageField;

        private PricingResultDataPricingPartPrice[] pricesField;

        private string pricingMessageField;

        private string buyOnlineFlagField;

        /// <remarks/>
        public string arrowPartCompressed
        {
            get
            {
                return this.arrowPartCompressedField;
            }
            set
            {
                this.arrowPartCompressedField = value;
            }
        }

        /// <remarks/>
        public string arrowPartFull
        {
            get
            {
                return this.arrowPartFullField;
            }
            set
            {
                this.arrowPartFullField = value;
            }
        }

        /// <remarks/>
        public object customerPartFull
        {
            get
            {
                return this.customerPartFullField;
            }
            set
            {
                this.customerPartFullField = value;
            }
        }

        /// <remarks/>
        public string supplierPartFull
        {
            get
            {
                return this.supplierPartFullField;
            }
            set
            {
                this.supplierPartFullField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string partKey
        {
            get
            {
                return this.partKeyField;
            }
            set
            {
                this.partKeyField = value;
            }
        }

        /// <remarks/>
        public string documentId
        {
            get
            {
                return this.documentIdField;
            }
            set
            {
                this.documentIdField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string requestedQuantity
        {
            get
            {
                return this.requestedQuantityField;
            }
            set
            {
                this.requestedQuantityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string calculatedQuantity
        {
            get
            {
                return this.calculatedQuantityField;
            }
            set
            {
                this.calculatedQuantityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string packSize
        {
            get
            {
                return this.packSizeField;
            }
            set
            {
                this.packSizeField = value;
            }
        }

        /// <remarks/>
        public string partWasResolved
        {
            get
            {
                return this.partWasResolvedField;
            }
            set
            {
                this.partWasResolvedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string leadTimeWeeks
        {
            get
            {
                return this.leadTimeWeeksField;
            }
            set
            {
                this.leadTimeWeeksField = value;
            }
        }

        /// <remarks/>
        public string supplierName
        {
            get
            {
                return this.supplierNameField;
            }
            set
            {
                this.supplierNameField = value;
            }
        }

        /// <remarks/>
        public string description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        /// <remarks/>
        public PricingResultDataPricingPartInventory inventory
        {
            get
            {
                return this.inventoryField;
            }
            set
            {
                this.inventoryField = value;
            }
        }

        /// <remarks/>
        public string availabilityMessage
        {
            get
            {
                return this.availabilityMessageField;
            }
            set
            {
                this.availabilityMessageField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("price", IsNullable = false)]
        public PricingResultDataPricingPartPrice[] prices
        {
            get
            {
                return this.pricesField;
            }
            set
            {
                this.pricesField = value;
            }
        }

        /// <remarks/>
        public string pricingMessage
        {
            get
            {
                return this.pricingMessageField;
            }
            set
            {
                this.pricingMessageField = value;
            }
        }

        /// <remarks/>
        public string buyOnlineFlag
        {
            get
            {
                return this.buyOnlineFlagField;
            }
            set
            {
                this.buyOnlineFlagField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultDataPricingPartInventory
    {

        private string publicInventoryField;

        private string bondedInventoryField;

        private string restrictedInventoryField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string publicInventory
        {
            get
            {
                return this.publicInventoryField;
            }
            set
            {
                this.publicInventoryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string bondedInventory
        {
            get
            {
                return this.bondedInventoryField;
            }
            set
            {
                this.bondedInventoryField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string restrictedInventory
        {
            get
            {
                return this.restrictedInventoryField;
            }
            set
            {
                this.restrictedInventoryField = value;
            }
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    public class PricingResultDataPricingPartPrice
    {

        private float resaleField;

        private int minQuantityField = 1;

        /// <remarks/>
        public float resale
        {
            get
            {
                return this.resaleField;
            }
            set
            {
                this.resaleField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "int")]
        [System.ComponentModel.DefaultValueAttribute(1)]
        public int minQuantity
        {
            get
            {
                return this.minQuantityField;
            }
            set
            {
                this.minQuantityField = value;
            }
        }
    }

    #endregion

}
