using System;
using System.Data;
using System.Text;

namespace SYDALIX.CIP
{
	/// <summary>
	/// Writes tables as comma (or otherwise) separated values.
	/// </summary>
	public static class CSV
	{
		public static string CreateCSV(DataView view, string separator, bool header, bool excel)
		{
			StringBuilder csv = new StringBuilder();
			if (header)
			{
				string[] names = new string[view.Table.Columns.Count];
				for (int i = 0; i < names.Length; i++)
					names[i] = Quote(view.Table.Columns[i].ColumnName, separator, false);
				csv.Append(string.Join(separator, names)).Append("\r\n");
			}
			foreach (DataRowView row in view)
			{
				string[] cells = new string[view.Table.Columns.Count];
				for (int i = 0; i < cells.Length; i++)
					cells[i] = Quote(row[i].ToString(), separator, excel);
				csv.Append(string.Join(separator, cells)).Append("\r\n");
			}
			return csv.ToString();
		}

		public static string CreateCSV(DataTable table, string separator, bool header, bool excel)
		{
			return CreateCSV(table.DefaultView, separator, header, excel);
		}

		/// <summary>
		/// Quotes a value that holds the separator, a quote or a line break; for Excel every value is
		/// written as a formula (="value") so that Excel keeps it as text, quoted in turn when the value holds the
		/// separator or a line break.
		/// </summary>
		private static string Quote(string value, string separator, bool excel)
		{
			string quoted = "\"" + value.Replace("\"", "\"\"") + "\"";
			if (excel)
				return value.Contains(separator) || value.IndexOfAny(new char[] { '\r', '\n' }) >= 0 ? Quote("=" + quoted, separator, false) : "=" + quoted;
			if (value.Contains(separator) || value.IndexOfAny(new char[] { '"', '\r', '\n' }) >= 0)
				return quoted;
			return value;
		}
	}
}
