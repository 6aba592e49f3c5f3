using System;
using System.Collections.Generic;
using System.Data;
using SYDALIX.CIP.DistributorSearch.DigiKey;

namespace SYDALIX.CIP.DistributorSearch
{
    public enum DistributorFieldType
    {
        Standard,
        Attribute,
        Empty,
        Image
    }

    public enum RoHSType
    {
        None = 0x00,
        GenericRoHS = 0x01,
        EU_RoHS = 0x02,
        CH_RoHS = 0x04
    }

    public enum SearchFunctions
    {
        Keyword,
        ManufacturerPartNumber,
        DistributorPartNumberSearch
    }

    public interface IDistributorConfiguration
    {
        /// <summary>
        /// The name of this configuration.  Representing this configurations brand/identity.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// The logo file name of this configuration.  Representing this configurations brand/identity.
        /// </summary>
        string Logo { get; }
        /// <summary>
        /// The url of the search service
        /// </summary>
        string SearchServiceUrl { get; set; }

        string DefaultFootprint { get; set; }

        string FootprintField { get; set; }
        int FootprintFieldSize { get; set; }

        string DefaultSchematicSymbol { get; set; }

        string SchematicSymbolField { get; set; }
        int SchematicSymbolFieldSize { get; set; }

        string UpdateTimeField { get; set; }

        string ImageField { get; set; }

        int MaxResults { get; }

        List<Replacement> CharacterReplacements { get; set; }

        /// <summary>
        /// These mappings are applied to every mapping to fields, no
        /// matter which table they are from.
        /// </summary>
        List<FieldMapping> CommonMappings { get; }

        List<ManufacturerFieldMapping> ManufacturerPartMappings { get; }

        List<TableMapping> TableMappings { get; }

        List<FieldMapping> FindFieldMappingsForTable(string table);

        List<DataField> StandardFields { get; }

        string XmlEncode();
    }

    public interface IDistributorSearch
    {
        bool SupportsInStock { get; }

        bool SupportsRoHSCompliant { get; }

        RoHSType RoHSTypeSupported { get; }

        bool SupportsLeadFree { get; }
        
        bool SupportsProductImage { get; }

        IDistributorConfiguration Configuration { get; }

        IDistributorSearchResultsHelper ResultsHelper { get; }

        List<SearchFunctions> SupportedSearchFunctions { get; }

        DataTable KeywordSearch(string searchText, int startPostion, int numRecords,  
            bool inStock, bool rohsCompliant, RoHSType rohsType, bool leadFree, 
            out int numberOfMatches, out int numberOfMatchesReturned);

        DataTable ManufacturerPartNumberSearch(string manufacturerPartNumber,
            out int numberOfMatches, out int numberOfMatchesReturned);

        /// <summary>
        /// searchs distributor service using the partnumber the distributor uses to identify
        /// the part. An example would be Digikey part numbers.
        /// </summary>
        DistributorFieldValueSet DistributorPartNumberSearch(string distributorPartNumber);
        SerializableDictionary<string, DistributorFieldValueSet> DistributorPartNumberSearch(List<string> distributorPartNumbers);
    }

    public interface IDistributorSearchResultsHelper
    {
        DistributorFieldValue GetProductAttributeValue(string name, DistributorFieldValueSet set);

        /// <summary>
        /// Retrieves a distributor field from a result set returned from a call to the 
        /// actuall distributor service for this product. In the case of digikey this would
        /// return a digikey DataReturn object. 
        /// </summary>
        object GetProductAttributeValue(string name, object resultSet);
    }
}
