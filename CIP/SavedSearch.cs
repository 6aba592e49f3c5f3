using SYDALIX.CIP;

/// <summary>
/// A search query as it is saved, personal or global.
/// </summary>
public class SavedSearch {

    protected SearchQuery query;
    protected bool isGlobal;

    public SearchQuery Query
    {
        get { return query; }
        set { query = value; }
    }

    public bool IsGlobal
    {
        get { return isGlobal; }
        set { isGlobal = value; }
    }

    public SavedSearch(SearchQuery query, bool isGlobal) {
        this.query = query;
        this.isGlobal = isGlobal;
    }
}
