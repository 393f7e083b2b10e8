// A small working stand-in for ASP.NET's SQL Server membership provider: keeps users in the
// "users" table reached over ODBC (DSN from the "dsn"/"connectionStringName" attribute, default
// "useradmin"). ProviderUserKey is users.PKID (a Guid kept as CHAR(36)); passwords are stored as
// lower-case hex SHA-256 of their UTF-8 bytes. Members that the site does not use throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Data.Odbc;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace TelveVex.Providers
{
    public class OdbcMembershipProvider : MembershipProvider
    {
        private string _dsn = "useradmin";
        private string _appName = "/";
        private bool _enableReset = true, _requiresQA;
        private int _minLength = 6;

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(string.IsNullOrEmpty(name) ? "OdbcMembershipProvider" : name, config);
            _dsn = config["dsn"] ?? config["connectionStringName"] ?? _dsn;
            _appName = config["applicationName"] ?? _appName;
            if (config["enablePasswordReset"] != null) _enableReset = bool.Parse(config["enablePasswordReset"]);
            if (config["requiresQuestionAndAnswer"] != null) _requiresQA = bool.Parse(config["requiresQuestionAndAnswer"]);
            if (config["minRequiredPasswordLength"] != null) _minLength = int.Parse(config["minRequiredPasswordLength"]);
        }

        public override string ApplicationName { get { return _appName; } set { _appName = value; } }
        public override bool EnablePasswordRetrieval { get { return false; } }
        public override bool EnablePasswordReset { get { return _enableReset; } }
        public override bool RequiresQuestionAndAnswer { get { return _requiresQA; } }
        /// <summary>
        /// Fixed false whatever the configuration says, whereas SqlMembershipProvider reads
        /// requiresUniqueEmail; CreateUser here never checks for a duplicate e-mail.
        /// </summary>
        public override bool RequiresUniqueEmail { get { return false; } }
        public override MembershipPasswordFormat PasswordFormat { get { return MembershipPasswordFormat.Hashed; } }
        /// <summary>
        /// These are fixed at 5 and 10 whatever the configuration says, and ValidateUser never
        /// counts failed attempts or locks a user out. SqlMembershipProvider reads both settings
        /// and locks the account once the limit is reached.
        /// </summary>
        public override int MaxInvalidPasswordAttempts { get { return 5; } }
        public override int PasswordAttemptWindow { get { return 10; } }
        public override int MinRequiredPasswordLength { get { return _minLength; } }
        public override int MinRequiredNonAlphanumericCharacters { get { return 0; } }
        public override string PasswordStrengthRegularExpression { get { return ""; } }

        /// <summary>
        /// SqlMembershipProvider hashes a password together with a per-user salt and stores Base64.
        /// This stub hashes the password's bytes alone, so the two stores' values cannot be
        /// exchanged.
        /// </summary>
        internal static string Hash(string s)
        {
            using (SHA256 sha = SHA256.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(s ?? ""))) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion,
            string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            // Only password length and a duplicate name are checked. Unlike SqlMembershipProvider,
            // this raises no ValidatingPassword event and ignores the non-alphanumeric minimum. It
            // also does not reject a missing question or answer when RequiresQuestionAndAnswer is
            // true.
            if (string.IsNullOrEmpty(password) || password.Length < _minLength) { status = MembershipCreateStatus.InvalidPassword; return null; }
            if (GetUser(username, false) != null) { status = MembershipCreateStatus.DuplicateUserName; return null; }
            Guid key = providerUserKey == null ? Guid.NewGuid() : new Guid(providerUserKey.ToString());
            DateTime now = DateTime.Now;
            OdbcStore.Exec(_dsn, "INSERT INTO users (PKID, Username, ApplicationName, Email, Comment, Password, PasswordQuestion, PasswordAnswer, IsApproved, " +
                "LastActivityDate, LastLoginDate, LastPasswordChangedDate, CreationDate, IsOnLine, IsLockedOut, LastLockedOutDate) " +
                "VALUES (?, ?, ?, ?, '', ?, ?, ?, ?, ?, ?, ?, ?, 0, 0, ?)",
                key.ToString(), username, _appName, email, Hash(password), passwordQuestion,
                passwordAnswer == null ? null : Hash(passwordAnswer), isApproved ? 1 : 0, now, now, now, now, now);
            status = MembershipCreateStatus.Success;
            return GetUser(username, false);
        }

        private const string UserColumns = "SELECT PKID, Username, Email, PasswordQuestion, Comment, IsApproved, IsLockedOut, CreationDate, " +
            "LastLoginDate, LastActivityDate, LastPasswordChangedDate, LastLockedOutDate FROM users ";

        private MembershipUser ToUser(object[] r)
        {
            Func<int, DateTime> date = i => r[i] == null ? DateTime.MinValue : Convert.ToDateTime(r[i]);
            return new MembershipUser(Name, (string)r[1], new Guid(r[0].ToString()), (string)r[2], (string)r[3], (string)r[4],
                Convert.ToBoolean(r[5]), Convert.ToBoolean(r[6]), date(7), date(8), date(9), date(10), date(11));
        }

        private MembershipUser FirstUser(string where, object arg)
        {
            List<object[]> rows = OdbcStore.Rows(_dsn, UserColumns + where + " AND ApplicationName = ?", arg, _appName);
            return rows.Count == 0 ? null : ToUser(rows[0]);
        }

        /// <summary>
        /// userIsOnline is ignored here; SqlMembershipProvider updates the user's last activity
        /// date when it is true, but this stub only reads.
        /// </summary>
        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            return FirstUser("WHERE Username = ?", username);
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            return FirstUser("WHERE PKID = ?", providerUserKey.ToString());
        }

        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords)
        {
            List<object[]> rows = OdbcStore.Rows(_dsn, UserColumns + "WHERE ApplicationName = ? ORDER BY Username", _appName);
            totalRecords = rows.Count;
            MembershipUserCollection users = new MembershipUserCollection();
            long first = (long)pageIndex * pageSize;
            for (long i = first; i < rows.Count && i < first + pageSize; i++) users.Add(ToUser(rows[(int)i]));
            return users;
        }

        public override void UpdateUser(MembershipUser user)
        {
            OdbcStore.Exec(_dsn, "UPDATE users SET Email = ?, Comment = ?, IsApproved = ? WHERE Username = ? AND ApplicationName = ?",
                user.Email, user.Comment, user.IsApproved ? 1 : 0, user.UserName, _appName);
        }

        public override bool DeleteUser(string username, bool deleteAllRelatedData)
        {
            int n = OdbcStore.Exec(_dsn, "DELETE FROM users WHERE Username = ? AND ApplicationName = ?", username, _appName);
            if (deleteAllRelatedData)
                OdbcStore.Exec(_dsn, "DELETE FROM usersinroles WHERE Username = ? AND ApplicationName = ?", username, _appName);
            return n > 0;
        }

        public override bool ValidateUser(string username, string password)
        {
            List<object[]> rows = OdbcStore.Rows(_dsn, "SELECT Password, IsApproved, IsLockedOut FROM users WHERE Username = ? AND ApplicationName = ?",
                username, _appName);
            if (rows.Count == 0 || (string)rows[0][0] != Hash(password) || !Convert.ToBoolean(rows[0][1]) || Convert.ToBoolean(rows[0][2]))
                return false;
            DateTime now = DateTime.Now;
            OdbcStore.Exec(_dsn, "UPDATE users SET LastLoginDate = ?, LastActivityDate = ? WHERE Username = ? AND ApplicationName = ?",
                now, now, username, _appName);
            return true;
        }

        public override string ResetPassword(string username, string answer)
        {
            if (!_enableReset) throw new NotSupportedException("Password reset is not enabled.");
            List<object[]> rows = OdbcStore.Rows(_dsn, "SELECT PasswordAnswer FROM users WHERE Username = ? AND ApplicationName = ?", username, _appName);
            if (rows.Count == 0) throw new ProviderException("The user was not found.");
            if (_requiresQA && (string)rows[0][0] != Hash(answer)) throw new MembershipPasswordException("The password answer is wrong.");
            const string chars = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            byte[] random = new byte[Math.Max(10, _minLength)];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) rng.GetBytes(random);
            StringBuilder password = new StringBuilder();
            foreach (byte b in random) password.Append(chars[b % chars.Length]);
            OdbcStore.Exec(_dsn, "UPDATE users SET Password = ?, LastPasswordChangedDate = ? WHERE Username = ? AND ApplicationName = ?",
                Hash(password.ToString()), DateTime.Now, username, _appName);
            return password.ToString();
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword) { throw new NotSupportedException(); }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
    }

    // The ODBC calls that both stand-in providers share; values go in as ? parameters (null as NULL).
    internal static class OdbcStore
    {
        private static OdbcCommand Command(OdbcConnection conn, string sql, object[] args)
        {
            OdbcCommand cmd = new OdbcCommand(sql, conn);
            foreach (object a in args) cmd.Parameters.AddWithValue("", a ?? DBNull.Value);
            return cmd;
        }

        internal static int Exec(string dsn, string sql, params object[] args)
        {
            using (OdbcConnection conn = new OdbcConnection("DSN=" + dsn))
            {
                conn.Open();
                return Command(conn, sql, args).ExecuteNonQuery();
            }
        }

        // Every row as an array of its values, DBNull given as null.
        internal static List<object[]> Rows(string dsn, string sql, params object[] args)
        {
            List<object[]> rows = new List<object[]>();
            using (OdbcConnection conn = new OdbcConnection("DSN=" + dsn))
            {
                conn.Open();
                using (OdbcDataReader reader = Command(conn, sql, args).ExecuteReader())
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        for (int i = 0; i < row.Length; i++) row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                        rows.Add(row);
                    }
            }
            return rows;
        }
    }
}
