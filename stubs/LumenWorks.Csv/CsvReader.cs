// Stand-in for LumenWorks.Framework.IO.Csv (the LumenWorks CSV reader), which no package registry serves:
// CsvReader(TextReader, hasHeaders, delimiter), GetFieldHeaders(), IDataReader for DataTable.Load, Dispose,
// and MalformedCsvException.  The reading is handed on to the CsvHelper package.
using System;
using System.Globalization;
using System.IO;
using CsvHelper.Configuration;

namespace LumenWorks.Framework.IO.Csv
{
    /// <summary>The CSV text is not well formed (e.g. an unbalanced quote).</summary>
    public class MalformedCsvException : Exception
    {
        public MalformedCsvException(string message) : base(message) { }
    }

    /// <summary>Reads CSV records as a data reader.</summary>
    public class CsvReader : CsvHelper.CsvDataReader
    {
        private readonly CsvHelper.CsvReader csv;

        public CsvReader(TextReader reader, bool hasHeaders, char delimiter)
            : this(new CsvHelper.CsvReader(reader, new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                Delimiter = delimiter.ToString(),
                HasHeaderRecord = hasHeaders,
                BadDataFound = args => { throw new MalformedCsvException("Bad data in record " + args.Context.Parser.Row + ": " + args.RawRecord); }
            }))
        {
        }

        private CsvReader(CsvHelper.CsvReader csv) : base(csv)
        {
            this.csv = csv;
        }

        public string[] GetFieldHeaders()
        {
            return csv.HeaderRecord;
        }
    }
}
