/*
 * Holds one license record with a product, a company, a concurrent-user count, a perpetual flag,
 * an expiration date and a license string. The constructor sets every value once, and the
 * properties only read them back.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public class CIPLicense
{
    private string product;
    private string company;
    private string license;
    private int numUsers;
    private bool perpetual;
    /// <summary>
    /// Stored even when perpetual is true, since nothing in this class links the two values.
    /// </summary>
    private DateTime expiration;

	public string Product {
        get { return product; }
    }

    public string Company {
        get { return company; }
    }

    public int ConcurrentUsers {
        get { return numUsers; }
    }

    public bool Perpetual {
        get { return perpetual; }
    }

    public DateTime Expiration {
        get { return expiration; }
    }

    public string License {
        get { return license; }
    }

    /// <summary>
    /// Copies each argument as given without checks, so null strings or a zero or negative user
    /// count are kept unchanged.
    /// </summary>
    public CIPLicense(string product, string company, int concurrentUsers, bool perpetual, DateTime expiration, string license)
    {
        this.product = product;
        this.company = company;
        this.numUsers = concurrentUsers;
        this.perpetual = perpetual;
        this.expiration = expiration;
        this.license = license;
    }
}
