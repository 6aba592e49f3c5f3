/*
 * Keeps roles, user-to-role links and role permissions in three tables through parameterised SQL,
 * with each ? filled from the arguments in order. Initialize has to run first, because it creates
 * the adapter object that every other member sends its SQL through. Reads go through Column, which
 * flattens a one-column result into a string array. Writes that name a role first pass RequireRole
 * or an existence check, and deleting a role clears its links and permissions before the role row
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Data;
using System.Web.Security;

namespace SYDALIX.CIP
{
    /// <summary>
    /// The CIP roles and their permissions (CIPPermission names), stored in the tables Roles,
    /// UsersInRoles and RolePermissions of the CIP database.
    /// </summary>
    public class CIPODBCRoleProvider : RoleProvider
    {
        private CIPODBCDatabaseAdapter db;
        /// <summary>
        /// Defaults to "CIP" and is replaced by the configuration's applicationName entry when that
        /// entry is present.
        /// </summary>
        private string applicationName = "CIP";

        public override void Initialize(string name, NameValueCollection config)
        {
            // A null name falls back to the class name. A null config makes the base method throw
            // ArgumentNullException before config is read below.
            base.Initialize(name ?? "CIPODBCRoleProvider", config);
            db = new CIPODBCDatabaseAdapter();
            if (config["applicationName"] != null)
                applicationName = config["applicationName"];
        }

        public override string ApplicationName
        {
            get { return applicationName; }
            set { applicationName = value; }
        }

        /// <summary>
        /// Returns the first column of every row as text, in the query's row order. A query without
        /// rows gives an empty array, never null.
        /// </summary>
        private string[] Column(string sql, params object[] values)
        {
            List<string> result = new List<string>();
            foreach (DataRow row in db.Query(sql, values).Rows)
                result.Add(row[0].ToString());
            return result.ToArray();
        }

        /// <summary>
        /// Throws ProviderException for an unknown role, which stops callers before they write rows
        /// that name it.
        /// </summary>
        private void RequireRole(string roleName)
        {
            if (!RoleExists(roleName))
                throw new ProviderException("Role '" + roleName + "' does not exist.");
        }

        #region Roles
        public override void CreateRole(string roleName)
        {
            // Checked first, so a duplicate name raises ProviderException instead of reaching the
            // insert.
            if (RoleExists(roleName))
                throw new ProviderException("Role '" + roleName + "' already exists.");
            db.Execute("INSERT INTO Roles (RoleName) VALUES (?)", roleName);
        }

        public void CreateRole(string roleName, string[] permissions)
        {
            // The role is created before its permissions because AddPermissionsToRoles calls
            // RequireRole. An existing name throws here, and no permission is touched.
            CreateRole(roleName);
            AddPermissionsToRoles(permissions, new string[] { roleName });
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            // An unknown role throws rather than returning false.
            RequireRole(roleName);
            if (throwOnPopulatedRole && GetUsersInRole(roleName).Length > 0)
                throw new ProviderException("Role '" + roleName + "' still has users.");
            // Memberships and permissions are removed before the role row, so no row is left
            // naming a deleted role. With throwOnPopulatedRole false, the members are dropped as
            // well.
            db.Execute("DELETE FROM UsersInRoles WHERE RoleName = ?", roleName);
            db.Execute("DELETE FROM RolePermissions WHERE RoleName = ?", roleName);
            // True when the delete from Roles reports more than zero.
            return db.Execute("DELETE FROM Roles WHERE RoleName = ?", roleName) > 0;
        }

        public override bool RoleExists(string roleName)
        {
            return Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM Roles WHERE RoleName = ?", roleName)) > 0;
        }

        public override string[] GetAllRoles()
        {
            return Column("SELECT RoleName FROM Roles ORDER BY RoleName");
        }
        #endregion

        #region Users in roles
        public override string[] GetRolesForUser(string username)
        {
            // Reads only UsersInRoles, so an unknown user gives an empty array rather than an
            // error.
            return Column("SELECT RoleName FROM UsersInRoles WHERE UserName = ? ORDER BY RoleName", username);
        }

        public override string[] GetUsersInRole(string roleName)
        {
            return Column("SELECT UserName FROM UsersInRoles WHERE RoleName = ? ORDER BY UserName", roleName);
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch)
        {
            // usernameToMatch is used as a LIKE pattern, so its wildcards apply: "jo%" matches
            // both "john" and "joan" in the role.
            return Column("SELECT UserName FROM UsersInRoles WHERE RoleName = ? AND UserName LIKE ? ORDER BY UserName", roleName, usernameToMatch);
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM UsersInRoles WHERE UserName = ? AND RoleName = ?", username, roleName)) > 0;
        }

        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            // Roles are checked one at a time inside the loop. If the second of two roles is
            // unknown, the users have already been added to the first when ProviderException is
            // thrown.
            foreach (string roleName in roleNames)
            {
                RequireRole(roleName);
                // INSERT IGNORE turns a row the table rejects, such as a pair already held under a
                // unique key, into no change instead of an error.
                foreach (string username in usernames)
                    db.Execute("INSERT IGNORE INTO UsersInRoles (UserName, RoleName) VALUES (?, ?)", username, roleName);
            }
        }

        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            // Every listed user is removed from every listed role without any role check. A pair
            // that is not present deletes nothing and raises nothing.
            foreach (string roleName in roleNames)
                foreach (string username in usernames)
                    db.Execute("DELETE FROM UsersInRoles WHERE UserName = ? AND RoleName = ?", username, roleName);
        }
        #endregion

        #region Permissions
        public string[] GetPermissionsForUser(string username)
        {
            // DISTINCT lists a permission once even when several of the user's roles grant it:
            // roles A (Edit, View) and B (View) give Edit and View. No ORDER BY is given, so the
            // order is whatever the database returns.
            return Column("SELECT DISTINCT p.Permission FROM RolePermissions p JOIN UsersInRoles u ON u.RoleName = p.RoleName WHERE u.UserName = ?", username);
        }

        public string[] GetPermissionsForRole(string roleName)
        {
            return Column("SELECT Permission FROM RolePermissions WHERE RoleName = ?", roleName);
        }

        /// <summary>
        /// Follows the same pattern as AddUsersToRoles: each role is checked only when the loop
        /// reaches it, and INSERT IGNORE lets a repeated pair pass without an error.
        /// </summary>
        public void AddPermissionsToRoles(string[] permissions, string[] roleNames)
        {
            foreach (string roleName in roleNames)
            {
                RequireRole(roleName);
                foreach (string permission in permissions)
                    db.Execute("INSERT IGNORE INTO RolePermissions (RoleName, Permission) VALUES (?, ?)", roleName, permission);
            }
        }

        public void RemovePermissionsFromRoles(string[] permissions, string[] roleNames)
        {
            foreach (string roleName in roleNames)
                foreach (string permission in permissions)
                    db.Execute("DELETE FROM RolePermissions WHERE RoleName = ? AND Permission = ?", roleName, permission);
        }

        public void SetPermissionsForRole(string[] permissions, string roleName)
        {
            // The check comes before the delete, so an unknown role throws with nothing changed.
            // The permission set is then replaced wholesale, and an empty array leaves the role
            // with none.
            RequireRole(roleName);
            db.Execute("DELETE FROM RolePermissions WHERE RoleName = ?", roleName);
            AddPermissionsToRoles(permissions, new string[] { roleName });
        }
        #endregion
    }
}
