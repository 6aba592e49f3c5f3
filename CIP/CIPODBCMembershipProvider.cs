/*
 * Implements an ASP.NET membership provider over the Users table, going through a
 * CIPODBCDatabaseAdapter whose statements take positional "?" parameters. Initialize must run
 * first, because it creates the adapter that every other member uses and reads the password limits
 * from configuration. Passwords are stored as a hash plus a per-user random salt. New and changed
 * passwords go through IsValidPassword, which checks length and non-alphanumeric count and then
 * raises the ValidatingPassword event. ValidateUser sets the IsLoggedOn flag that
 * GetNumberOfUsersOnline counts and UpdateUser writes back.
 */
using System;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace SYDALIX.CIP
{
    /// <summary>
    /// Membership of the CIP users, stored in the table Users of the CIP database.  Passwords are kept
    /// as salted SHA-256 hashes.
    /// </summary>
    public class CIPODBCMembershipProvider : MembershipProvider
    {
        /// <summary>
        /// GetUser and GetAllUsers share this column list, and ToUser reads each of its names. The
        /// hash and salt columns are not in the list, so they are never loaded into user objects.
        /// </summary>
        private const string USER_COLUMNS = "UserName, Email, Comment, IsApproved, IsLockedOut, CreationDate, LastLoginDate, LastActivityDate, LastPasswordChangedDate, LastLockoutDate, IsLoggedOn, InsertNotify, UpdateNotify, DeleteNotify";

        /// <summary>
        /// Created in Initialize, so calling any database member before Initialize throws a
        /// NullReferenceException.
        /// </summary>
        private CIPODBCDatabaseAdapter db;
        /// <summary>
        /// These defaults hold when the configuration omits a key: a password must then be 6 to 50
        /// characters long, with no non-alphanumeric minimum.
        /// </summary>
        private string applicationName = "CIP";
        private int minRequiredPasswordLength = 6;
        private int minRequiredNonAlphanumericCharacters = 0;
        private int maxPasswordLength = 50;

        public override void Initialize(string name, NameValueCollection config)
        {
            // The base class rejects a null name, so the class name is used instead.
            base.Initialize(name ?? "CIPODBCMembershipProvider", config);
            db = new CIPODBCDatabaseAdapter();
            if (config["applicationName"] != null)
                applicationName = config["applicationName"];
            // int.Parse throws on a non-numeric setting, so a bad value makes Initialize fail
            // rather than fall back to the default.
            if (config["minRequiredPasswordLength"] != null)
                minRequiredPasswordLength = int.Parse(config["minRequiredPasswordLength"]);
            if (config["minRequiredNonalphanumericCharacters"] != null)
                minRequiredNonAlphanumericCharacters = int.Parse(config["minRequiredNonalphanumericCharacters"]);
            if (config["maxPasswordLength"] != null)
                maxPasswordLength = int.Parse(config["maxPasswordLength"]);
        }

        #region Passwords
        /// <summary>
        /// Hashes the UTF-8 bytes of the salt followed by the password with SHA-256, giving a
        /// 44-character Base64 string.
        /// </summary>
        internal static string HashPassword(string password, string salt)
        {
            using (SHA256 sha = SHA256.Create())
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(salt + password)));
        }

        private static string NewSalt()
        {
            // Sixteen random bytes become a 24-character Base64 string. HashPassword prefixes this
            // text, not the raw bytes, so the same string must be stored with the hash.
            byte[] salt = new byte[16];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            return Convert.ToBase64String(salt);
        }

        private bool CheckPassword(string username, string password)
        {
            // Returns false when no row or more than one row matches, or when the password is
            // null. Otherwise it rehashes with the stored salt and compares the Base64 strings.
            DataTable t = db.Query("SELECT PasswordHash, PasswordSalt FROM Users WHERE UserName = ?", username);
            return t.Rows.Count == 1 && password != null &&
                HashPassword(password, t.Rows[0]["PasswordSalt"].ToString()) == t.Rows[0]["PasswordHash"].ToString();
        }

        private bool IsValidPassword(string username, string password, bool isNewUser)
        {
            // Both limits are inclusive: with the defaults, 5 characters fail while 6 and 50 pass.
            if (password == null || password.Length < MinRequiredPasswordLength || password.Length > MaxPasswordLength)
                return false;
            int nonAlphanumeric = 0;
            // Counts the characters that are neither letters nor digits, so "abc12!?" counts 2.
            foreach (char c in password)
                if (!char.IsLetterOrDigit(c))
                    nonAlphanumeric++;
            if (nonAlphanumeric < MinRequiredNonAlphanumericCharacters)
                return false;
            // ValidatingPassword handlers can veto the password by setting Cancel. They only run
            // after the built-in checks pass.
            ValidatePasswordEventArgs args = new ValidatePasswordEventArgs(username, password, isNewUser);
            OnValidatingPassword(args);
            return !args.Cancel;
        }

        /// <summary>
        /// Sets a new password without the old one (the administrator's reset); refuses an invalid one with the reason.
        /// </summary>
        public bool ChangePassword(string username, string newPassword)
        {
            // Throws rather than returning false, and builds the message from the current limits.
            if (!IsValidPassword(username, newPassword, false))
                throw new ArgumentException("The password must be " + MinRequiredPasswordLength + " to " + MaxPasswordLength +
                    " characters long, with at least " + MinRequiredNonAlphanumericCharacters + " non-alphanumeric characters.");
            // Every change gets a fresh salt, so setting the same password again stores a
            // different hash. The result is true only when a row was updated, that is, when the
            // user exists.
            string salt = NewSalt();
            return db.Execute("UPDATE Users SET PasswordHash = ?, PasswordSalt = ?, LastPasswordChangedDate = ? WHERE UserName = ?",
                HashPassword(newPassword, salt), salt, DateTime.Now, username) > 0;
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            // The && short-circuits: a wrong old password returns false without checking the new
            // one, while a correct old password with an invalid new one throws.
            return CheckPassword(username, oldPassword) && ChangePassword(username, newPassword);
        }
        #endregion

        #region Users
        private CIPODBCMembershipUser ToUser(DataRow r)
        {
            // The flag columns are converted directly and need non-null values. A null Comment
            // becomes null through "as string", and null dates go through Date.
            return new CIPODBCMembershipUser(Name, r["UserName"].ToString(), r["Email"].ToString(), r["Comment"] as string,
                Convert.ToBoolean(r["IsApproved"]), Convert.ToBoolean(r["IsLockedOut"]), Date(r["CreationDate"]), Date(r["LastLoginDate"]),
                Date(r["LastActivityDate"]), Date(r["LastPasswordChangedDate"]), Date(r["LastLockoutDate"]),
                Convert.ToBoolean(r["IsLoggedOn"]), Convert.ToBoolean(r["InsertNotify"]), Convert.ToBoolean(r["UpdateNotify"]), Convert.ToBoolean(r["DeleteNotify"]));
        }

        private static DateTime Date(object value)
        {
            // A never-set date, such as LastLoginDate before a first login, becomes
            // DateTime.MinValue.
            return value == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(value);
        }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            // Checks run in order name, password, duplicate, and the first failure sets the
            // status. A name with leading or trailing spaces is refused, so " bob" cannot exist
            // beside "bob".
            if (string.IsNullOrEmpty(username) || username.Trim() != username)
                status = MembershipCreateStatus.InvalidUserName;
            else if (!IsValidPassword(username, password, true))
                status = MembershipCreateStatus.InvalidPassword;
            else if (GetUser(username, false) != null)
                status = MembershipCreateStatus.DuplicateUserName;
            else
            {
                // One timestamp serves creation, password change and activity. Columns not named
                // in the INSERT take whatever the table supplies.
                string salt = NewSalt();
                DateTime now = DateTime.Now;
                db.Execute("INSERT INTO Users (UserName, Email, PasswordHash, PasswordSalt, IsApproved, CreationDate, LastPasswordChangedDate, LastActivityDate) VALUES (?, ?, ?, ?, ?, ?, ?, ?)",
                    username, email, HashPassword(password, salt), salt, isApproved, now, now, now);
                status = MembershipCreateStatus.Success;
                // Reads the row back, so the caller gets the user as stored.
                return GetUser(username, false);
            }
            // Reached only when one of the checks failed.
            return null;
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            // The activity time is stamped before the read, so the returned user already shows it.
            // IsLoggedOn is not touched here.
            if (userIsOnline)
                db.Execute("UPDATE Users SET LastActivityDate = ? WHERE UserName = ?", DateTime.Now, username);
            DataTable t = db.Query("SELECT " + USER_COLUMNS + " FROM Users WHERE UserName = ?", username);
            return t.Rows.Count == 0 ? null : ToUser(t.Rows[0]);
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            // The key is the user name, because the user constructor passes the name as the key. A
            // key that is not a string is passed on as null.
            return GetUser(providerUserKey as string, userIsOnline);
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            MembershipUserCollection users = new MembershipUserCollection();
            // Reads every user sorted by name and pages in memory, and totalRecords is the full
            // count. For example, pageIndex 2 with pageSize 10 returns rows 20 to 29, or fewer if
            // the table is shorter.
            DataTable t = db.Query("SELECT " + USER_COLUMNS + " FROM Users ORDER BY UserName");
            totalRecords = t.Rows.Count;
            for (int i = pageIndex * pageSize; i < t.Rows.Count && i < (pageIndex + 1) * pageSize; i++)
                users.Add(ToUser(t.Rows[i]));
            return users;
        }

        public override void UpdateUser(MembershipUser user)
        {
            // Any MembershipUser that is not a CIPODBCMembershipUser makes the cast throw. The
            // name is used only as the key, and the password and creation date are left unchanged.
            CIPODBCMembershipUser u = (CIPODBCMembershipUser)user;
            db.Execute("UPDATE Users SET Email = ?, Comment = ?, IsApproved = ?, LastLoginDate = ?, LastActivityDate = ?, IsLoggedOn = ?, InsertNotify = ?, UpdateNotify = ?, DeleteNotify = ? WHERE UserName = ?",
                u.Email, u.Comment, u.IsApproved, u.LastLoginDate, u.LastActivityDate, u.IsLoggedOn, u.InsertNotify, u.UpdateNotify, u.DeleteNotify, u.UserName);
        }

        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            // Role links are removed only on request. The result reflects only whether a Users row
            // was deleted.
            if (deleteAllRelatedData)
                db.Execute("DELETE FROM UsersInRoles WHERE UserName = ?", username);
            return db.Execute("DELETE FROM Users WHERE UserName = ?", username) > 0;
        }

        public override int GetNumberOfUsersOnline()
        {
            // Counts users holding a seat through the IsLoggedOn flag, not by recent activity.
            return Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM Users WHERE IsLoggedOn = 1"));
        }

        /// <summary>
        /// Accepts an approved user that is not locked out and not already logged on, and takes a seat for it.
        /// </summary>
        public override bool ValidateUser(string username, string password)
        {
            // A user who is already logged on is refused, so a second login with the same name
            // fails until IsLoggedOn is cleared, for example through UpdateUser. The password is
            // checked after the flags.
            CIPODBCMembershipUser user = (CIPODBCMembershipUser)GetUser(username, false);
            if (user == null || !user.IsApproved || user.IsLockedOut || user.IsLoggedOn || !CheckPassword(username, password))
                return false;
            DateTime now = DateTime.Now;
            db.Execute("UPDATE Users SET IsLoggedOn = 1, LastLoginDate = ?, LastActivityDate = ? WHERE UserName = ?", now, now, username);
            return true;
        }
        #endregion

        #region Settings
        public override string ApplicationName
        {
            get { return applicationName; }
            set { applicationName = value; }
        }

        /// <summary>
        /// Not part of the base class; IsValidPassword and the ChangePassword message use it.
        /// </summary>
        public int MaxPasswordLength { get { return maxPasswordLength; } }
        public override int MinRequiredPasswordLength { get { return minRequiredPasswordLength; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return minRequiredNonAlphanumericCharacters; } }
        /// <summary>
        /// These values match the members below that throw: there is no reset or retrieval and no
        /// question and answer.
        /// </summary>
        public override bool EnablePasswordReset { get { return false; } }
        public override bool EnablePasswordRetrieval { get { return false; } }
        public override bool RequiresQuestionAndAnswer { get { return false; } }
        public override bool RequiresUniqueEmail { get { return false; } }
        /// <summary>
        /// Together with a window of 0, these values mean the provider counts no failed attempts.
        /// </summary>
        public override int MaxInvalidPasswordAttempts { get { return int.MaxValue; } }
        public override int PasswordAttemptWindow { get { return 0; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Hashed; } }
        /// <summary>
        /// Empty means no pattern, and IsValidPassword does not consult this property.
        /// </summary>
        public override string PasswordStrengthRegularExpression { get { return ""; } }
        #endregion

        #region Not supported
        /// <summary>
        /// Every member in this region throws ProviderException with its reason.
        /// </summary>
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new ProviderException("Password questions are not used."); }
        public override string GetPassword(string username, string answer) { throw new ProviderException("Passwords can not be retrieved."); }
        public override string ResetPassword(string username, string answer) { throw new ProviderException("Passwords are reset by an administrator."); }
        public override bool UnlockUser(string userName) { throw new ProviderException("Users are not locked out by CIP."); }
        public override string GetUserNameByEmail(string email) { throw new ProviderException("Not supported."); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new ProviderException("Not supported."); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new ProviderException("Not supported."); }
        #endregion
    }
}
