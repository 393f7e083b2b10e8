// A small working stand-in for ASP.NET's SQL Server role provider: keeps roles in the "roles" and
// "usersinroles" tables reached over ODBC (DSN from the "dsn"/"connectionStringName" attribute,
// default "useradmin"). Members that the site does not use throw NotSupportedException.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration.Provider;
using System.Web.Security;

namespace TelveVex.Providers
{
    public class OdbcRoleProvider : RoleProvider
    {
        private string _dsn = "useradmin";
        private string _appName = "/";

        public override void Initialize(string name, NameValueCollection config)
        {
            base.Initialize(string.IsNullOrEmpty(name) ? "OdbcRoleProvider" : name, config);
            _dsn = config["dsn"] ?? config["connectionStringName"] ?? _dsn;
            _appName = config["applicationName"] ?? _appName;
        }

        public override string ApplicationName { get { return _appName; } set { _appName = value; } }

        // The first column of every row that the query returns, as strings.
        private string[] Names(string sql, params object[] args)
        {
            List<string> names = new List<string>();
            foreach (object[] row in OdbcStore.Rows(_dsn, sql, args)) names.Add((string)row[0]);
            return names.ToArray();
        }

        public override bool IsUserInRole(string username, string roleName)
        {
            return Names("SELECT Username FROM usersinroles WHERE Username = ? AND Rolename = ? AND ApplicationName = ?",
                username, roleName, _appName).Length > 0;
        }

        public override string[] GetRolesForUser(string username)
        {
            return Names("SELECT Rolename FROM usersinroles WHERE Username = ? AND ApplicationName = ? ORDER BY Rolename", username, _appName);
        }

        public override string[] GetUsersInRole(string roleName)
        {
            return Names("SELECT Username FROM usersinroles WHERE Rolename = ? AND ApplicationName = ? ORDER BY Username", roleName, _appName);
        }

        public override string[] GetAllRoles()
        {
            return Names("SELECT Rolename FROM roles WHERE ApplicationName = ? ORDER BY Rolename", _appName);
        }

        public override bool RoleExists(string roleName)
        {
            return Names("SELECT Rolename FROM roles WHERE Rolename = ? AND ApplicationName = ?", roleName, _appName).Length > 0;
        }

        public override void CreateRole(string roleName)
        {
            if (string.IsNullOrWhiteSpace(roleName)) throw new ArgumentException("The role name must not be empty.", "roleName");
            if (RoleExists(roleName)) throw new ProviderException("The role '" + roleName + "' already exists.");
            OdbcStore.Exec(_dsn, "INSERT INTO roles (Rolename, ApplicationName) VALUES (?, ?)", roleName, _appName);
        }

        public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
        {
            if (throwOnPopulatedRole && GetUsersInRole(roleName).Length > 0)
                throw new ProviderException("The role '" + roleName + "' cannot be deleted because it has users.");
            OdbcStore.Exec(_dsn, "DELETE FROM usersinroles WHERE Rolename = ? AND ApplicationName = ?", roleName, _appName);
            return OdbcStore.Exec(_dsn, "DELETE FROM roles WHERE Rolename = ? AND ApplicationName = ?", roleName, _appName) > 0;
        }

        /// <summary>
        /// Every pair is inserted without checks, whereas SqlRoleProvider throws ProviderException
        /// when a role does not exist or a user is already in it.
        /// </summary>
        public override void AddUsersToRoles(string[] usernames, string[] roleNames)
        {
            foreach (string user in usernames)
                foreach (string role in roleNames)
                    OdbcStore.Exec(_dsn, "INSERT INTO usersinroles (Username, Rolename, ApplicationName) VALUES (?, ?, ?)", user, role, _appName);
        }

        /// <summary>
        /// There is no check here either: SqlRoleProvider throws when a user is not in one of the
        /// roles, but here such a pair just deletes nothing.
        /// </summary>
        public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
        {
            foreach (string user in usernames)
                foreach (string role in roleNames)
                    OdbcStore.Exec(_dsn, "DELETE FROM usersinroles WHERE Username = ? AND Rolename = ? AND ApplicationName = ?", user, role, _appName);
        }

        public override string[] FindUsersInRole(string roleName, string usernameToMatch) { throw new NotSupportedException(); }
    }
}
