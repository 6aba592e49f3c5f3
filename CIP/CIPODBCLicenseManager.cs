using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using SYDALIX.CIP;

/// <summary>
/// The licence stored in the CIP database (table License).  A licence text is accepted only when
/// CIPLicenseManager.ValidateLicense accepts it.
/// </summary>
public static class CIPODBCLicenseManager
{
    private static CIPODBCDatabaseAdapter Db
    {
        get { return new CIPODBCDatabaseAdapter(); }
    }

    /// <summary>
    /// Reads the seven lines of a licence file (product, licence version, company, users, perpetual,
    /// expiration, key), validates them and stores them when they are valid.
    /// </summary>
    public static bool LoadLicense(string text)
    {
        StringReader reader = new StringReader(text ?? "");
        string product = Line(reader);
        Line(reader);
        string company = Line(reader);
        int numUsers;
        if (!int.TryParse(Line(reader), out numUsers))
            numUsers = 0;
        bool perpetual;
        if (!bool.TryParse(Line(reader), out perpetual))
            perpetual = false;
        DateTime expiration;
        if (!DateTime.TryParseExact(Line(reader), "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out expiration))
            expiration = DateTime.Now;
        string license = Line(reader);

        if (!new CIPLicenseManager().ValidateLicense(product, company, numUsers, perpetual, expiration, license))
            return false;
        CIPODBCDatabaseAdapter db = Db;
        db.Execute("DELETE FROM License");
        db.Execute("INSERT INTO License (Product, Company, ConcurrentUsers, Perpetual, Expiration, License) VALUES (?, ?, ?, ?, ?, ?)",
            product, company, numUsers, perpetual, expiration.Date, license);
        return true;
    }

    private static string Line(StringReader reader)
    {
        string str = reader.ReadLine();
        return str == null ? "" : str.Trim();
    }

    /// <summary>
    /// The stored licence, or none.
    /// </summary>
    public static List<CIPLicense> GetCurrentLicense()
    {
        List<CIPLicense> result = new List<CIPLicense>();
        foreach (DataRow r in Db.Query("SELECT Product, Company, ConcurrentUsers, Perpetual, Expiration, License FROM License").Rows)
            result.Add(new CIPLicense(r["Product"].ToString(), r["Company"].ToString(), Convert.ToInt32(r["ConcurrentUsers"]),
                Convert.ToBoolean(r["Perpetual"]), Convert.ToDateTime(r["Expiration"]), r["License"].ToString()));
        return result;
    }

    /// <summary>
    /// True when a licence is stored and its product and key are valid.
    /// </summary>
    public static bool ValidateLicense()
    {
        List<CIPLicense> licenses = GetCurrentLicense();
        if (licenses.Count == 0)
            return false;
        CIPLicense l = licenses[0];
        return new CIPLicenseManager().ValidateLicense(l.Product, l.Company, l.ConcurrentUsers, l.Perpetual, l.Expiration, l.License);
    }

    public static bool IsPerpetual()
    {
        List<CIPLicense> licenses = GetCurrentLicense();
        return licenses.Count > 0 && licenses[0].Perpetual;
    }

    public static DateTime GetExpirationDate()
    {
        List<CIPLicense> licenses = GetCurrentLicense();
        return licenses.Count > 0 ? licenses[0].Expiration : DateTime.MinValue;
    }

    public static int GetNumberOfConcurrentUsers()
    {
        List<CIPLicense> licenses = GetCurrentLicense();
        return licenses.Count > 0 ? licenses[0].ConcurrentUsers : 0;
    }
}
