/*
 * Loads five site properties when constructed and writes all of them back in Update. The property
 * setters only change this object, so edits are lost unless Update is called afterwards.
 */
using System;

namespace SYDALIX.CIP
{
	/// <summary>
	/// The site's e-mail notification preferences, stored as properties in the CIP database.
	/// </summary>
	public class SitePreferences
	{
		/// <summary>
		/// These names are used both to read and to write, so renaming one would leave the stored
		/// value behind under the old name.
		/// </summary>
		public const string EMAIL_ENABLED_PROPERTY = "EmailEnabled";
		public const string INSERT_ALIAS_PROPERTY = "InsertAlias";
		public const string UPDATE_ALIAS_PROPERTY = "UpdateAlias";
		public const string DELETE_ALIAS_PROPERTY = "DeleteAlias";
		public const string TEMP_ASSIGNED_NOTIFY_PROPERTY = "TempAssignedNotify";

		private bool emailEnabled;
		private bool tempAssignedNotify;
		private string insertAlias;
		private string updateAlias;
		private string deleteAlias;

		public SitePreferences()
		{
			ICIPDatabase db = Global.dbAdapter;
			// bool.TryParse ignores case and leaves the field false for any other text, so a
			// garbled value reads as disabled. "False" is passed as the second GetProperty
			// argument.
			bool.TryParse(db.GetProperty(EMAIL_ENABLED_PROPERTY, "False"), out emailEnabled);
			bool.TryParse(db.GetProperty(TEMP_ASSIGNED_NOTIFY_PROPERTY, "False"), out tempAssignedNotify);
			insertAlias = db.GetProperty(INSERT_ALIAS_PROPERTY);
			updateAlias = db.GetProperty(UPDATE_ALIAS_PROPERTY);
			deleteAlias = db.GetProperty(DELETE_ALIAS_PROPERTY);
		}

		public bool EmailEnabled
		{
			get { return emailEnabled; }
			set { emailEnabled = value; }
		}

		public bool TempAssignedNotify
		{
			get { return tempAssignedNotify; }
			set { tempAssignedNotify = value; }
		}

		public string InsertAlias
		{
			get { return insertAlias; }
			set { insertAlias = value; }
		}

		public string UpdateAlias
		{
			get { return updateAlias; }
			set { updateAlias = value; }
		}

		public string DeleteAlias
		{
			get { return deleteAlias; }
			set { deleteAlias = value; }
		}

		/// <summary>
		/// Stores the preferences.
		/// </summary>
		public void Update()
		{
			ICIPDatabase db = Global.dbAdapter;
			// Every property is written even if unchanged. bool.ToString writes "True" or "False",
			// which the constructor's TryParse reads back.
			db.SetProperty(EMAIL_ENABLED_PROPERTY, emailEnabled.ToString());
			db.SetProperty(TEMP_ASSIGNED_NOTIFY_PROPERTY, tempAssignedNotify.ToString());
			db.SetProperty(INSERT_ALIAS_PROPERTY, insertAlias);
			db.SetProperty(UPDATE_ALIAS_PROPERTY, updateAlias);
			db.SetProperty(DELETE_ALIAS_PROPERTY, deleteAlias);
		}
	}
}
