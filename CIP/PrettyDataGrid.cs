namespace SYDALIX.CIP
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// This control sets an attribute of a datagrid item to
	/// highlight the background when the mouse is over it.
	/// </summary>
	public class PrettyDataGrid : DataGrid
	{
		private const string PrettyDataGridScriptKey = "prettyDGscript";

		/// <summary>
		/// The color a row will display when the mouse is over it.
		/// </summary>
		[Bindable(true), Category("Appearance"), Description("Specifies the color a row is highlighted when the mouse is over it.")]
		[TypeConverter(typeof(WebColorConverter))]
		public Color RowHighlightColor {
			get {
				object d = ViewState["RowHighlightColor"];
				if (d == null)
					return Color.Empty;
				return ((Color)d);
			}
			set {
				ViewState["RowHighlightColor"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the CommandName generated when a row is clicked.
		/// </summary>
		[DefaultValue(""), Description("Specifies the CommandName used in the server-side DataGrid event when the row is clicked.")]
		public string RowClickEventCommandName {
			get {
				object d = ViewState["RowClickEventCommandName"];
				if (d == null)
					return string.Empty;
				return ((string)d);
			}
			set {
				ViewState["RowClickEventCommandName"] = value;
			}
		}

		/// <summary>
		/// Gets or sets whether or not rows are highlighted and clickable.
		/// </summary>
		[DefaultValue(true), Description("Indicates whether or not rows are highlighted/clickable.")]
		public bool RowSelectionEnabled {
			get {
				object d = ViewState["RowSelectionEnabled"];
				if (d == null)
					return true;
				return ((bool)d);
			}
			set {
				ViewState["RowSelectionEnabled"] = value;
			}
		}

		/// <summary>
		/// Overridden to specify a PrettyDataGridItem instead of a DataGridItem.
		/// </summary>
		override protected System.Web.UI.WebControls.DataGridItem CreateItem(int itemIndex, int dataSourceIndex, System.Web.UI.WebControls.ListItemType itemType) {
			PrettyDataGridItem item = new PrettyDataGridItem(itemIndex, dataSourceIndex, itemType);
			if(RowSelectionEnabled && RowHighlightColor != Color.Empty) {
				 switch(itemType) {
					case ListItemType.Item:
					case ListItemType.AlternatingItem:
					case ListItemType.EditItem:
					case ListItemType.SelectedItem:
					case ListItemType.Separator:
						item.Attributes["onmouseover"] = "javascript:prettyDG_changeBackColor(this, true);";
						item.Attributes["onmouseout"] = "javascript:prettyDG_changeBackColor(this, false);";
						break;
				}
			}
			return item;
		}

		/// <summary>
		/// Overridden so no matter what value is set when the page is created,
		/// the row background color will view what our RowHighlightColor is set to.
		/// </summary>
		override protected void OnPreRender(EventArgs e) {
			base.OnPreRender(e);
			if(!RowSelectionEnabled) return;

			if(RowHighlightColor != Color.Empty) {
				// only register the client script if we need it
				if(!Page.ClientScript.IsClientScriptBlockRegistered(PrettyDataGridScriptKey)) {
					Page.ClientScript.RegisterClientScriptBlock(
						this.GetType(),
						PrettyDataGridScriptKey,
						String.Format(
							"<script language=\"JavaScript\">\r\n<!--\r\nvar lastColorUsed;\r\nfunction prettyDG_changeBackColor(row, highlight)\r\n{{\r\n  if (highlight)\r\n  {{\r\n    lastColorUsed = row.style.backgroundColor;\r\n    row.style.backgroundColor = '#{0:X2}{1:X2}{2:X2}';\r\n  }}\r\n  else\r\n    row.style.backgroundColor = lastColorUsed;\r\n}}\r\n// -->\r\n</script>", RowHighlightColor.R, RowHighlightColor.G, RowHighlightColor.B
						)
					);
				}  // end if client script not already registered
			}  // end if we need to send a script

			// if we have the command name defined, add the event
			// NOTE: only do this if the child controls have been created.
			if(RowClickEventCommandName != string.Empty && ChildControlsCreated && Controls.Count > 0)
				CreateClickEvent();
		}

		/// <summary>
		/// Adds the postback onclick attribute to every selectable item.
		/// This method is called on every PreRender -- even if the server-side datagrid event does not fire.
		/// </summary>
		virtual protected void CreateClickEvent() {
			foreach(PrettyDataGridItem item in this.Items)
			{
				switch(item.ItemType)
				{
					case ListItemType.AlternatingItem:
					case ListItemType.EditItem:
					case ListItemType.Item:
					case ListItemType.SelectedItem:
					case ListItemType.Separator:
						item.Attributes["onclick"] = Page.ClientScript.GetPostBackClientHyperlink(item, RowClickEventCommandName);
						break;
				}
			}
		}
	}

	/// <summary>
	/// This DataGridItem handles the postback event raised
	/// when the item is clicked. 
	/// </summary>
	public class PrettyDataGridItem : DataGridItem, IPostBackEventHandler {

		// Constructor
		public PrettyDataGridItem(int itemIndex, int dataSetIndex, ListItemType itemType) : base(itemIndex, dataSetIndex, itemType) {}

		public void RaisePostBackEvent(string eventArgument){
			CommandEventArgs e = new CommandEventArgs(eventArgument, null);
			DataGridCommandEventArgs de = new DataGridCommandEventArgs(this, this, e);
			RaiseBubbleEvent(this, de);
		}
	}
}
