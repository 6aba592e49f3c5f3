/*
 * Extends MembershipUser with a licence-seat flag and three notification choices, which the
 * provider reads from and writes to the Users table. The user name is also passed as the provider
 * key, and the password question is null.
 */
using System;
using System.Web.Security;

namespace SYDALIX.CIP
{
    /// <summary>
    /// A CIP user: a membership user with the licence seat flag and the e-mail notification choices.
    /// </summary>
    public class CIPODBCMembershipUser : MembershipUser
    {
        private bool isLoggedOn;
        private bool insertNotify;
        private bool updateNotify;
        private bool deleteNotify;

        /// <summary>
        /// The name is passed twice, as both the user name and the provider key that
        /// GetUser(object, bool) looks up.
        /// </summary>
        public CIPODBCMembershipUser(string providerName, string name, string email, string comment, bool isApproved, bool isLockedOut,
            DateTime creationDate, DateTime lastLoginDate, DateTime lastActivityDate, DateTime lastPasswordChangedDate, DateTime lastLockoutDate,
            bool isLoggedOn, bool insertNotify, bool updateNotify, bool deleteNotify)
            : base(providerName, name, name, email, null, comment, isApproved, isLockedOut, creationDate, lastLoginDate, lastActivityDate, lastPasswordChangedDate, lastLockoutDate)
        {
            this.isLoggedOn = isLoggedOn;
            this.insertNotify = insertNotify;
            this.updateNotify = updateNotify;
            this.deleteNotify = deleteNotify;
        }

        /// <summary>
        /// True while the user holds a licence seat (from login to logout or release).
        /// </summary>
        public bool IsLoggedOn
        {
            get { return isLoggedOn; }
            set { isLoggedOn = value; }
        }

        /// <summary>
        /// Reports the seat flag instead of the base class's recent-activity test, so setting
        /// IsLoggedOn changes IsOnline too.
        /// </summary>
        public override bool IsOnline
        {
            get { return isLoggedOn; }
        }

        /// <summary>
        /// These three flags, like IsLoggedOn, change in the database only when the user is passed
        /// to the provider's UpdateUser.
        /// </summary>
        public bool InsertNotify
        {
            get { return insertNotify; }
            set { insertNotify = value; }
        }

        public bool UpdateNotify
        {
            get { return updateNotify; }
            set { updateNotify = value; }
        }

        public bool DeleteNotify
        {
            get { return deleteNotify; }
            set { deleteNotify = value; }
        }
    }
}
