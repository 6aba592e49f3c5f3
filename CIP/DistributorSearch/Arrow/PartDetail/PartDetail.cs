using System.Xml.Serialization;

namespace SYDALIX.CIP.DistributorSearch.Arrow.PartDetail {


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
public class partserviceresult {
    
    private float partServiceVersionField;
    
    private string fastEspSearchApiVersionField;
    
    private partserviceresultResponse responseField;
    
    private string nextStartField;
    
    private string nextLimitField;
    
    private string totalItemsField;
    
    private partserviceresultPart partField;
    
    /// <remarks/>
    public float partServiceVersion {
        get {
            return this.partServiceVersionField;
        }
        set {
            this.partServiceVersionField = value;
        }
    }
    
    /// <remarks/>
    public string fastEspSearchApiVersion {
        get {
            return this.fastEspSearchApiVersionField;
        }
        set {
            this.fastEspSearchApiVersionField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultResponse response {
        get {
            return this.responseField;
        }
        set {
            this.responseField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string nextStart {
        get {
            return this.nextStartField;
        }
        set {
            this.nextStartField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string nextLimit {
        get {
            return this.nextLimitField;
        }
        set {
            this.nextLimitField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string totalItems {
        get {
            return this.totalItemsField;
        }
        set {
            this.totalItemsField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPart Part {
        get {
            return this.partField;
        }
        set {
            this.partField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultResponse {
    
    private string errorCodeField;
    
    private string messageField;
    
    private string partnerField;
    
    private string authenticationStatusField;
    
    private string successField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string errorCode {
        get {
            return this.errorCodeField;
        }
        set {
            this.errorCodeField = value;
        }
    }
    
    /// <remarks/>
    public string message {
        get {
            return this.messageField;
        }
        set {
            this.messageField = value;
        }
    }
    
    /// <remarks/>
    public string partner {
        get {
            return this.partnerField;
        }
        set {
            this.partnerField = value;
        }
    }
    
    /// <remarks/>
    public string authenticationStatus {
        get {
            return this.authenticationStatusField;
        }
        set {
            this.authenticationStatusField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string success {
        get {
            return this.successField;
        }
        set {
            this.successField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPart {
    
    private string partNumField;
    
    private string billToIdField;
    
    private partserviceresultPartSupp suppField;
    
    private partserviceresultPartIcc iccField;
    
    private partserviceresultPartLeadTime leadTimeField;
    
    private partserviceresultPartEnvData envDataField;
    
    private partserviceresultPartParam[] paramDataField;
    
    private partserviceresultPartInvOrg invOrgField;
    
    private string partlinkField;
    
    private string partdataField;
    
    private string docidField;
    
    /// <remarks/>
    public string partNum {
        get {
            return this.partNumField;
        }
        set {
            this.partNumField = value;
        }
    }
    
    /// <remarks/>
    public string billToId {
        get {
            return this.billToIdField;
        }
        set {
            this.billToIdField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPartSupp supp {
        get {
            return this.suppField;
        }
        set {
            this.suppField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPartIcc icc {
        get {
            return this.iccField;
        }
        set {
            this.iccField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPartLeadTime leadTime {
        get {
            return this.leadTimeField;
        }
        set {
            this.leadTimeField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPartEnvData EnvData {
        get {
            return this.envDataField;
        }
        set {
            this.envDataField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlArrayItemAttribute("param", IsNullable=false)]
    public partserviceresultPartParam[] paramData {
        get {
            return this.paramDataField;
        }
        set {
            this.paramDataField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPartInvOrg InvOrg {
        get {
            return this.invOrgField;
        }
        set {
            this.invOrgField = value;
        }
    }
    
    /// <remarks/>
    public string partlink {
        get {
            return this.partlinkField;
        }
        set {
            this.partlinkField = value;
        }
    }
    
    /// <remarks/>
    public string partdata {
        get {
            return this.partdataField;
        }
        set {
            this.partdataField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string docid {
        get {
            return this.docidField;
        }
        set {
            this.docidField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartSupp {
    
    private string cdField;

    private string valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cd {
        get {
            return this.cdField;
        }
        set {
            this.cdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartIcc {
    
    private string treeField;

    private string valueField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string tree {
        get {
            return this.treeField;
        }
        set {
            this.treeField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTextAttribute()]
    public string Value {
        get {
            return this.valueField;
        }
        set {
            this.valueField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartLeadTime {
    
    private string weeksField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string weeks {
        get {
            return this.weeksField;
        }
        set {
            this.weeksField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartEnvData {
    
    private partserviceresultPartEnvDataCompl[] complField;
    
    private partserviceresultPartEnvDataParam[] paramField;
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("Compl")]
    public partserviceresultPartEnvDataCompl[] Compl {
        get {
            return this.complField;
        }
        set {
            this.complField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute("param")]
    public partserviceresultPartEnvDataParam[] param {
        get {
            return this.paramField;
        }
        set {
            this.paramField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartEnvDataCompl {
    
    private object descField;
    
    private string cdField;
    
    private string typeField;
    
    /// <remarks/>
    public object desc {
        get {
            return this.descField;
        }
        set {
            this.descField = value;
        }
    }
    
    /// <remarks/>
    public string cd {
        get {
            return this.cdField;
        }
        set {
            this.cdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartEnvDataParam {
    
    private string nameField;
    
    private string valField;
    
    private string uomField;
    
    private string cdField;
    
    /// <remarks/>
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    /// <remarks/>
    public string val {
        get {
            return this.valField;
        }
        set {
            this.valField = value;
        }
    }
    
    /// <remarks/>
    public string uom {
        get {
            return this.uomField;
        }
        set {
            this.uomField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cd {
        get {
            return this.cdField;
        }
        set {
            this.cdField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartParam {
    
    private string nameField;
    
    private string valField;
    
    private string uomField;
    
    private string idField;
    
    private string cdField;
    
    private string typeField;
    
    /// <remarks/>
    public string name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    /// <remarks/>
    public string val {
        get {
            return this.valField;
        }
        set {
            this.valField = value;
        }
    }
    
    /// <remarks/>
    public string uom {
        get {
            return this.uomField;
        }
        set {
            this.uomField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string id {
        get {
            return this.idField;
        }
        set {
            this.idField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string cd {
        get {
            return this.cdField;
        }
        set {
            this.cdField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string type {
        get {
            return this.typeField;
        }
        set {
            this.typeField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartInvOrg {
    private string descField;
    
    private string statusField;
    
    private partserviceresultPartInvOrgDemandClass demandClassField;
    
    private partserviceresultPartInvOrgWebPrice webPriceField;
    
    private string pkgQtyField;
    
    private string bomIndField;
    
    private string buyAvailField;
    
    /// <remarks/>
    public string desc {
        get {
            return this.descField;
        }
        set {
            this.descField = value;
        }
    }
    
    /// <remarks/>
    public string status {
        get {
            return this.statusField;
        }
        set {
            this.statusField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPartInvOrgDemandClass DemandClass {
        get {
            return this.demandClassField;
        }
        set {
            this.demandClassField = value;
        }
    }
    
    /// <remarks/>
    public partserviceresultPartInvOrgWebPrice webPrice {
        get {
            return this.webPriceField;
        }
        set {
            this.webPriceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlElementAttribute(DataType="integer")]
    public string pkgQty {
        get {
            return this.pkgQtyField;
        }
        set {
            this.pkgQtyField = value;
        }
    }
    
    /// <remarks/>
    public string bomInd {
        get {
            return this.bomIndField;
        }
        set {
            this.bomIndField = value;
        }
    }
    
    /// <remarks/>
    public string buyAvail {
        get {
            return this.buyAvailField;
        }
        set {
            this.buyAvailField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartInvOrgWebPrice {
    
    private partserviceresultPartInvOrgWebPriceResale resaleField;
    
    /// <remarks/>
    public partserviceresultPartInvOrgWebPriceResale resale {
        get {
            return this.resaleField;
        }
        set {
            this.resaleField = value;
        }
    }
}

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
public class partserviceresultPartInvOrgWebPriceResale {
    
    private float priceField;
    
    private bool priceFieldSpecified;
    
    private string pricelinkField;

    /// <remarks/>
    public float price {
        get {
            return this.priceField;
        }
        set {
            this.priceField = value;
        }
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool priceSpecified {
        get {
            return this.priceFieldSpecified;
        }
        set {
            this.priceFieldSpecified = value;
        }
    }
    
    /// <remarks/>
    public string pricelink {
        get {
            return this.pricelinkField;
        }
        set {
            this.pricelinkField = value;
        }
    }
}
}
