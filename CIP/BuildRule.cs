using System;
using System.Collections.Generic;
using System.Data;

namespace SYDALIX.CIP
{
	/// <summary>
	/// A build rule: how a field of a table (or of every table when Table is "") is built from the
	/// part's other fields.  Rule is the rule's XML.
	/// </summary>
	public class BuildRule
	{
		public long ID;
		public string Table = "";
		public string Field = "";
		public string Rule = "";
		public string BlockDelimiter = "";
	}

	/// <summary>
	/// The build rules stored in the CIP database.
	/// </summary>
	public class BuildRuleList : List<BuildRule>
	{
		/// <summary>
		/// Loads every rule.
		/// </summary>
		public void Load()
		{
			Fill(Global.dbAdapter.GetAllBuildRules());
		}

		/// <summary>
		/// Loads the rules that apply to the table.
		/// </summary>
		public void Load(string table)
		{
			Fill(Global.dbAdapter.GetBuildRulesForTable(table));
		}

		private void Fill(DataTable rules)
		{
			Clear();
			foreach (DataRow row in rules.Rows)
			{
				BuildRule rule = new BuildRule();
				rule.ID = Convert.ToInt64(row["RuleID"]);
				rule.Table = row["RuleTable"].ToString();
				rule.Field = row["RuleField"].ToString();
				rule.Rule = row["Rule"].ToString();
				rule.BlockDelimiter = row["BlockDelimiter"].ToString();
				Add(rule);
			}
		}

		public BuildRule GetRuleByID(long id)
		{
			return Find(delegate(BuildRule r) { return r.ID == id; });
		}

		public bool HasRuleForField(string field)
		{
			return GetRuleForField(field) != null;
		}

		public BuildRule GetRuleForField(string field)
		{
			return Find(delegate(BuildRule r) { return r.Field.Equals(field, StringComparison.InvariantCultureIgnoreCase); });
		}
	}
}
