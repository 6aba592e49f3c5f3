using System;
using System.Collections.Generic;
using System.Web;
using System.Security.Principal;

namespace SYDALIX.CIP
{
    /// <summary>
    ///      Class definition for the PARTdirector IPrinciple.  The IPrinciple interface is like a server side 
    ///      Identity, but it also has Roles which are used for User Group purposes.  This is used to manage permissions
    ///      throughout the website (see CIPPermission for possible permissions)
    /// </summary>
    public class CIPPrinciple : GenericPrincipal
    {
        private string[] permissions;

        /// <summary>
        ///     Constructor to create a new IPrinciple with the supplied IDentity and roles
        /// </summary>
        /// <param name="identity">the supplied user</param>
        /// <param name="roles">the supplied user's roles</param>
        public CIPPrinciple(IIdentity identity, string[] roles)
            : base(identity, roles)
        {
            permissions = new string[0];
        }

        /// <summary>
        ///     Constructor to create a new IPrinciple with the supplied IDentity and roles as well as the
        ///     supplied IPrinicple permissions
        /// </summary>
        /// <param name="identity">the supplied Identity</param>
        /// <param name="roles">the supplied User's roles</param>
        /// <param name="permissions">the supplied User's permissions</param>
        public CIPPrinciple(IIdentity identity, string[] roles, string[] permissions)
            : base(identity, roles)
        {  
            this.permissions = permissions;
        }

        /// <summary>
        ///     Checks to see if this IPrinciple has a specified permission
        /// </summary>
        /// <param name="p">the supplied permission to check</param>
        /// <returns>true if this IPrinciple has access to the supplied permission; false otherwise</returns>
        public bool HasPermission(CIPPermission p)
        {
            return HasPermission(p.ToString());
        }

        /// <summary>
        ///     Checks to see if this IPrinciple has a specified permission when only the string value is provided
        /// </summary>
        /// <param name="permission">the supplied permission string</param>
        /// <returns>true if the user has access to the supplied permission; false otherwise</returns>
        public bool HasPermission(string permission)
        {
            List<string> permissionList = new List<string>(permissions);
            return permissionList.Contains(permission);
        }
    }
}
