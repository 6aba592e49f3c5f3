/*
 * Shows every role with one checkbox column per CIPPermission value and lets a holder of the
 * DefineRoles permission edit, delete, create and reset roles; anyone else is redirected to
 * Search.aspx. The grid's template columns are built at Init, and each bind builds a fresh
 * DataTable with a RoleName column plus one Boolean column per permission, filled from the role
 * provider. Row commands go through UserRoleGridViewRowCommand to handlers that call the provider,
 * then clear EditIndex and rebind so the grid shows what is now stored. Three restore buttons set
 * fixed permission lists on named roles, creating the roles if they are absent.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web.Security;
using System.Configuration.Provider;
using System.Linq;
using System.Xml.Linq;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SYDALIX.CIP
{
    public partial class AdminRoles : System.Web.UI.Page
    {
        #region Private Classes
        /// <summary>
        /// Renders one permission column in each grid section: the permission's description in the
        /// header, a disabled checkbox in normal rows, an editable one in the edit row, and an
        /// unbound one in the footer used for new roles. The IDs "&lt;permission&gt;CheckBox" and
        /// "&lt;permission&gt;NewCheckBox" are the names UpdateUserRole, NewRole and
        /// ChangeSelection look up, so they must stay in step.
        /// </summary>
        private class UserRolesCheckBoxTemmplate : ITemplate
        {

            /// <summary>
            /// Which grid section this instance renders, chosen in SetupUserRolesGridView.
            /// </summary>
            private ListItemType templateType;
            private CIPPermission permission;

            public UserRolesCheckBoxTemmplate(ListItemType type, CIPPermission permission)
            {
                this.templateType = type;
                this.permission = permission;
            }


            /// <summary>
            /// Called by the grid for each row of the matching section; a template type not in the
            /// switch adds nothing.
            /// </summary>
            public void InstantiateIn(Control container)
            {

                Literal header;
                switch (templateType)
                {
                    case ListItemType.Header:
                        {
                            header = new Literal();
                            header.Text = CIPPermissions.GetDescription(permission);
                            container.Controls.Add(header);
                            break;
                        }
                    case ListItemType.Item:
                        {
                            CheckBox cb = new CheckBox();
                            // Disabled so normal rows only display the stored grant.
                            cb.Enabled = false;
                            cb.DataBinding += new EventHandler(CheckBoxDataBinding);
                            container.Controls.Add(cb);
                            break;
                        }
                    case ListItemType.EditItem:
                        {
                            CheckBox cb = new CheckBox();
                            // The enum name forms the ID; a permission named EditTMPParts gives
                            // "EditTMPPartsCheckBox", which UpdateUserRole finds with FindControl.
                            cb.ID = permission.ToString() + "CheckBox";
                            cb.Enabled = true;
                            cb.DataBinding += new EventHandler(CheckBoxDataBinding);
                            container.Controls.Add(cb);
                            break;
                        }
                    case ListItemType.Footer:
                        {
                            // No DataBinding handler here, so the footer box starts unchecked and
                            // keeps the user's posted state until NewRole reads it.
                            CheckBox cb = new CheckBox();
                            cb.ID = permission.ToString() + "NewCheckBox";
                            cb.Enabled = true;
                            container.Controls.Add(cb);
                            break;
                        }
                }
            }

            /// <summary>
            /// Reads the data item's column named after the permission, which
            /// DataBindUserRoleGridView creates as Boolean; any non-Boolean value, such as DBNull,
            /// leaves the box unchecked.
            /// </summary>
            private void CheckBoxDataBinding(object sender, EventArgs e)
            {
                CheckBox target = (CheckBox)sender;
                // The checkbox sits in a cell, and the cell's naming container is the GridViewRow
                // that carries the bound DataItem.
                GridViewRow container = (GridViewRow)target.NamingContainer;
                object dataValue = DataBinder.Eval(container.DataItem, permission.ToString());
                target.Checked = (dataValue is Boolean) ? (bool)dataValue : false;
            }
        }
        #endregion

        #region Protected Members
        #region Controls
        protected Label errorLabel;
        protected GridView userRoleGridView;
        protected Button RestoreReadOnlyUser;
        protected Button RestoreUpdateWithoutDelete;
        protected Button RestoreUpdateWithDelete;
        #endregion
        #endregion

        #region Member Variables
        /// <summary>
        /// Set by SetupPermissions at the start of each Page_Load.
        /// </summary>
        private bool isRoleAdmin;
        #endregion

        #region Event Handlers

        /// <summary>
        /// on page load
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Must run before the check below, since isRoleAdmin is false until this sets it.
            this.SetupPermissions();

            if (!isRoleAdmin)
            {
                // Passing true ends the response, so nothing below runs for users without
                // DefineRoles.
                Response.Redirect("Search.aspx", true);
            }

            // mark the Admin tab selected
            HtmlTableCell adminTab = (System.Web.UI.HtmlControls.HtmlTableCell)this.Master.Master.FindControl("admin_tab");
            if (adminTab != null)
            {
                adminTab.Attributes["class"] = "current last";
            }
     
            // mark the Roles tab selected
            ContentPlaceHolder cph = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            if (cph != null)
            {
                HtmlTableCell adminRolesTab = (System.Web.UI.HtmlControls.HtmlTableCell)cph.FindControl("admin_roles_tab");
                if (adminRolesTab != null)
                {
                    adminRolesTab.Attributes["class"] = "current";
                }                
            }

            // On postbacks the grid is restored from view state; rebinding here would replace the
            // rows, and with them the checkbox and textbox values the command handlers read later.
            if (!IsPostBack)
            {
                DataBindUserRoleGridView();
            }
        }

        //Setup permissions to allow the role admins access to this page
        private void SetupPermissions()
        {
            CIPPrinciple user = (CIPPrinciple)this.Page.User;
 
            isRoleAdmin = user.HasPermission(CIPPermission.DefineRoles);
                
        }

        /// <summary>
        /// Columns are added at Init so they exist before view state is restored; template columns
        /// added later would not be rebuilt on postback.
        /// </summary>
        protected void userRoleGridView_Init(object sender, EventArgs e)
        {
            SetupUserRolesGridView();
        }

        /// <summary>
        /// Only the role named exactly "Admin" (case-sensitive) gets its edit and delete buttons
        /// disabled. The buttons are used without null checks, so each data row's template must
        /// contain both IDs.
        /// </summary>
        protected void userRoleGridView_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                if (DataBinder.Eval(e.Row.DataItem, "RoleName").ToString().Equals("Admin"))
                {
                    Button editButton = (Button)e.Row.FindControl("editUserRoleButton");
                    editButton.Enabled = false;

                    Button deleteButton = (Button)e.Row.FindControl("deleteUserRoleButton");
                    deleteButton.Enabled = false;
                }
            }
        }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Appends one template column per enum value, after any columns declared in markup, in the
        /// order Enum.GetValues returns them.
        /// </summary>
        protected void SetupUserRolesGridView()
        {
            userRoleGridView.AutoGenerateColumns = false;

            // add in a column for each permission
            foreach (CIPPermission permission in Enum.GetValues(typeof(CIPPermission)))
            {
                TemplateField colTemplate = new TemplateField();
                colTemplate.HeaderTemplate = new UserRolesCheckBoxTemmplate(ListItemType.Header, permission);
                colTemplate.ItemTemplate = new UserRolesCheckBoxTemmplate(ListItemType.Item, permission);
                colTemplate.EditItemTemplate = new UserRolesCheckBoxTemmplate(ListItemType.EditItem, permission);
                colTemplate.FooterTemplate = new UserRolesCheckBoxTemmplate(ListItemType.Footer, permission);
                userRoleGridView.Columns.Add(colTemplate);
            }
        }

        /// <summary>
        /// For each role the provider's granted names are matched against every enum name: a role
        /// granted {"EditFormalParts"} gets true in that column and false in all others. Granted
        /// names that match no enum value are ignored.
        /// </summary>
        protected void DataBindUserRoleGridView()
        {
            DataTable dtData = new DataTable();

            dtData.Columns.Add(new DataColumn("RoleName"));

            foreach (CIPPermission permission in Enum.GetValues(typeof(CIPPermission)))
            {
                dtData.Columns.Add(new DataColumn(permission.ToString(), typeof(Boolean)));
            }

            string[] allRoles = Roles.GetAllRoles();

            foreach (string role in allRoles)
            {
                DataRow newRow = dtData.NewRow();

                newRow["RoleName"] = role;

                // Roles.Provider must be a CIPODBCRoleProvider, or this cast throws.
                CIPODBCRoleProvider provider = (CIPODBCRoleProvider)Roles.Provider;
 
                List<string> grantedPermissions = new List<string>(provider.GetPermissionsForRole(role));
 
                foreach (CIPPermission permission in Enum.GetValues(typeof(CIPPermission)))
                {
                    newRow[permission.ToString()] = grantedPermissions.Contains(permission.ToString());
                }

                dtData.Rows.Add(newRow);
            }

            userRoleGridView.DataSource = dtData;
            userRoleGridView.DataBind();

        }

        /// <summary>
        /// CommandArgument carries a row index for EditUserRole and a role name for UpdateUserRole
        /// and DeleteUserRole; unknown command names are ignored. int.Parse throws if the argument
        /// is not a number.
        /// </summary>
        protected void UserRoleGridViewRowCommand(object sender, GridViewCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "EditUserRole":
                    EditRow(int.Parse(e.CommandArgument.ToString()));
                    break;
                case "CancelUserRole":
                    CancelingEditing();
                    break;
                case "UpdateUserRole":
                    UpdateUserRole(e.CommandArgument.ToString());
                    break;
                case "DeleteUserRole":
                    DeleteUserRole(e.CommandArgument.ToString());
                    break;
                case "NewUserRole":
                    NewRole();
                    break;
                case "SelectAll":
                    ChangeSelection(true);
                    break;
                case "SelectNone":
                    ChangeSelection(false);
                    break;
            }
        }

        protected void EditRow(int rowIndex)
        {
            errorLabel.Text = "";
            // Setting EditIndex before the rebind makes that row render with EditItemTemplate,
            // which creates the editable checkboxes.
            userRoleGridView.EditIndex = rowIndex;
            DataBindUserRoleGridView();
        }

        protected void CancelingEditing()
        {
            errorLabel.Text = "";
            userRoleGridView.EditIndex = -1;
            DataBindUserRoleGridView();
        }

        /// <summary>
        /// Sends only the differences to the provider. Example: stored {A, B}, checked {B, C}; B is
        /// struck from the stored list and C goes to newPermissions, leaving remove {A} and add
        /// {C}.
        /// </summary>
        protected void UpdateUserRole(string roleName)
        {
            List<string> alreadyGrantedPermissions;
            List<string> grantedPermissions = new List<string>();
            List<string> newPermissions = new List<string>();
            GridViewRow row = userRoleGridView.Rows[userRoleGridView.EditIndex];
         
            errorLabel.Text = "";

            if (row != null)
            {
                alreadyGrantedPermissions = new List<string>(((CIPODBCRoleProvider)Roles.Provider).GetPermissionsForRole(roleName));

                foreach (CIPPermission permission in Enum.GetValues(typeof(CIPPermission)))
                {
                    CheckBox cb = (CheckBox)row.FindControl(permission.ToString() + "CheckBox");
                    if (cb != null && cb.Checked)
                    {
                        grantedPermissions.Add(permission.ToString());
                    }
                }

                // permissions that were already granted but are no longer checked stay in the list - need to remove these
                foreach (string permission in grantedPermissions)
                {
                    // After this loop alreadyGrantedPermissions holds only the permissions that
                    // were stored but are now unchecked.
                    if (alreadyGrantedPermissions.Contains(permission))
                    {
                        alreadyGrantedPermissions.Remove(permission);
                    }
                    else
                    {
                        // these are the new permissions
                        newPermissions.Add(permission);
                    }
                }

                try
                {
                    // Removal runs first; if it throws ProviderException the additions are skipped
                    // and the message is shown.
                    if (alreadyGrantedPermissions.Count > 0)
                        ((CIPODBCRoleProvider)Roles.Provider).RemovePermissionsFromRoles(alreadyGrantedPermissions.ToArray(), new string[] { roleName });

                    if (newPermissions.Count > 0)
                        ((CIPODBCRoleProvider)Roles.Provider).AddPermissionsToRoles(newPermissions.ToArray(), new string[] { roleName });

                }
                catch (ProviderException ex)
                {
                    errorLabel.Text = ex.Message;
                }

            }

            // Leaves edit mode whether or not the provider calls succeeded.
            userRoleGridView.EditIndex = -1;
            DataBindUserRoleGridView();
        }

        protected void DeleteUserRole(string roleName)
        {
            errorLabel.Text = "";

            try
            {
                // With true as the second argument, deleting a role that still has users throws
                // ProviderException, whose message is shown below.
                Roles.DeleteRole(roleName, true);
            }
            catch (ProviderException ex)
            {
                errorLabel.Text = ex.Message;
            }

            userRoleGridView.EditIndex = -1;
            DataBindUserRoleGridView();
        }

        protected void NewRole()
        {
            // Stays empty when there is no footer row, in which case no role is created.
            string roleName = "";
            List<string> grantedPermissions = new List<string>();
            GridViewRow row = userRoleGridView.FooterRow;

            errorLabel.Text = "";

            if (row != null)
            {
                // The footer template must contain NewRoleNameTextBox; the name goes to the
                // provider as typed, including empty.
                roleName = ((TextBox)row.FindControl("NewRoleNameTextBox")).Text;

                foreach (CIPPermission permission in Enum.GetValues(typeof(CIPPermission)))
                {
                    CheckBox cb = (CheckBox)row.FindControl(permission.ToString() + "NewCheckBox");
                    if (cb != null && cb.Checked)
                    {
                        grantedPermissions.Add(permission.ToString());
                    }
                }

                try
                {
                    ((CIPODBCRoleProvider)Roles.Provider).CreateRole(roleName, grantedPermissions.ToArray());
                }
                catch (ProviderException ex)
                {
                    errorLabel.Text = ex.Message;
                }
            }

            userRoleGridView.EditIndex = -1;
            DataBindUserRoleGridView();
        }

        /// <summary>
        /// Checks or unchecks every footer checkbox without rebinding, so the new-role name already
        /// typed is kept.
        /// </summary>
        protected void ChangeSelection(bool selected)
        {
            GridViewRow row = userRoleGridView.FooterRow;

            foreach (CIPPermission permission in Enum.GetValues(typeof(CIPPermission)))
            {
                CheckBox cb = (CheckBox)row.FindControl(permission.ToString() + "NewCheckBox");
                if (cb != null)
                {
                    cb.Checked = selected;
                }
            }
        }

        #region RestoreRolePermissions
        /// <summary>
        /// Gives "Read Only" an empty permission list, either through SetPermissionsForRole on the
        /// existing role or by creating it.
        /// </summary>
        protected void RestoreReadOnlyUser_Click(object sender, EventArgs e)
        {
            List<string> permissions = new List<string>();

            if (Roles.Provider.RoleExists("Read Only"))
            {
                ((CIPODBCRoleProvider)Roles.Provider).SetPermissionsForRole(permissions.ToArray(), "Read Only");
            }
            else
            {
                ((CIPODBCRoleProvider)Roles.Provider).CreateRole("Read Only", permissions.ToArray());
            }

            userRoleGridView.EditIndex = -1;
            DataBindUserRoleGridView();
        }

        /// <summary>
        /// Sets seven permissions: create, edit and delete for formal and TMP parts, plus
        /// EditManufacturerParts.
        /// </summary>
        protected void RestoreUpdateWithDelete_Click(object sender, EventArgs e)
        {
            List<string> permissions = new List<string>();
            permissions.Add(CIPPermission.CreateFormalParts.ToString());
            permissions.Add(CIPPermission.DeleteFormalParts.ToString());
            permissions.Add(CIPPermission.DeleteTMPParts.ToString());
            permissions.Add(CIPPermission.CreateTMPParts.ToString());
            permissions.Add(CIPPermission.EditFormalParts.ToString());
            permissions.Add(CIPPermission.EditTMPParts.ToString());
            permissions.Add(CIPPermission.EditManufacturerParts.ToString());

            if (Roles.Provider.RoleExists("UpdateWithDelete"))
            {
                ((CIPODBCRoleProvider)Roles.Provider).SetPermissionsForRole(permissions.ToArray(), "UpdateWithDelete");
            }
            else
            {
                ((CIPODBCRoleProvider)Roles.Provider).CreateRole("UpdateWithDelete", permissions.ToArray());
            }

            userRoleGridView.EditIndex = -1;
            DataBindUserRoleGridView();
        }

        /// <summary>
        /// Sets four permissions, the UpdateWithDelete list without any delete or CreateTMPParts.
        /// </summary>
        protected void RestoreUpdateWithoutDelete_Click(object sender, EventArgs e)
        {
            List<string> permissions = new List<string>();
            permissions.Add(CIPPermission.CreateFormalParts.ToString());
            permissions.Add(CIPPermission.EditFormalParts.ToString());
            permissions.Add(CIPPermission.EditTMPParts.ToString());
            permissions.Add(CIPPermission.EditManufacturerParts.ToString());

            if (Roles.Provider.RoleExists("UpdateWithoutDelete"))
            {
                ((CIPODBCRoleProvider)Roles.Provider).SetPermissionsForRole(permissions.ToArray(), "UpdateWithoutDelete");
            }
            else
            {
                ((CIPODBCRoleProvider)Roles.Provider).CreateRole("UpdateWithoutDelete", permissions.ToArray());
            }

            userRoleGridView.EditIndex = -1;
            DataBindUserRoleGridView();
        }
        #endregion

        #endregion
    }
}
