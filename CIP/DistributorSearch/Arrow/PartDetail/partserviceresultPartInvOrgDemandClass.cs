namespace SYDALIX.CIP.DistributorSearch.Arrow.PartDetail {

/// <remarks>The demand class of an inventory organisation (PartDetail.cs names the type only).</remarks>
[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
public class partserviceresultPartInvOrgDemandClass {
}
}
