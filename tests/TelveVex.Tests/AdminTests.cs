/*
 * Drives the administration screens over HTTP and checks both the returned HTML and the database
 * rows behind it. A Site keeps the current page: Get and Post change its Html and Url in place, so
 * the helpers and tests read s.Html even after calls whose result they drop. Form field names and
 * postback targets are not fixed in the tests but pulled out of the current page with regular
 * expressions, and then posted back. Each test makes its own users, roles or domains, named with a
 * fragment of a new GUID, and signs in as admin/admin through Admin() before using them.
 */
using System;
using System.Data.Odbc;
using System.Text.RegularExpressions;
using Xunit;

namespace TelveVex.Tests
{
	// User and role administration (admin/ManageMembership.aspx and the screens it leads to).
	public class AdminTests
	{
		static Site Go(Site s, string path) { return s.Get(Site.Root + path); }

		/// <summary>
		/// Convert.ToString turns a null result into "", and numeric counts into text, so
		/// assertions can compare against "0" and "1" whatever type the database returns.
		/// </summary>
		static string Scalar(string sql, params object[] values) { return Convert.ToString(Site.Scalar(sql, values)); }

		// Creates a user with one role through Admin/CreateUser.aspx; the password is "secret1".
		static string NewUser(Site admin, string role, string name = null)
		{
			// "u" plus eight hex characters of a new GUID.
			name = name ?? "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Go(admin, "Admin/CreateUser.aspx");
			// Role checkboxes are named RoleList$<n>; the one whose value is the role is picked so
			// the post ticks that role.
			string box = Regex.Match(admin.Html, "name=\"(RoleList\\$\\d+)\" value=\"" + Regex.Escape(role) + "\"").Groups[1].Value;
			admin.Post("UserName", name, "Password", "secret1", "Email", name + "@x.org", box, role, "CreateButton", "Create user");
			return name;
		}

		// The postback target of a grid link (Edit/Delete) in the user's row of ManageUsers.
		static string RowLink(Site s, string user, string text)
		{
			// Without RegexOptions.Singleline the lazy .*? cannot cross a line break, so the link
			// must sit on the same line as the user's cell; &#39; is the HTML-encoded quote around
			// the __doPostBack target.
			return Regex.Match(s.Html, "<td>" + user + "</td>.*?__doPostBack\\(&#39;([^&]*)&#39;,&#39;&#39;\\)\">" + text).Groups[1].Value;
		}

		// Clicks the user's row of ManageUsers, which makes it the user the popups work on.
		static Site SelectRow(Site s, string user)
		{
			// The row index is the postback argument of the UsersGridView click script that comes
			// just before the user's cell; posting it with the grid as target makes that row
			// selected.
			string index = Regex.Match(s.Html, "UsersGridView&#39;,&#39;(\\d+)&#39;\\)\"[^>]*>\\s*<td>" + user + "</td>").Groups[1].Value;
			return s.Post("__EVENTTARGET", "ListUsersControl1$UsersGridView", "__EVENTARGUMENT", index);
		}

		static Site Admin() { return Go(new Site().SignIn("admin", "admin"), "admin/ManageMembership.aspx"); }

		[Fact]
		public void AdministratorSeesAllUsersAndDeletesOne()
		{
			Site s = Admin();
			string user = NewUser(s, "Read (Guest)");
			Go(s, "admin/ManageMembership.aspx");
			// For the administrator, ManageMembership ends on ManageUsers.
			Assert.EndsWith("/admin/ManageUsers.aspx", s.Url.AbsolutePath);
			Assert.Contains("Manage users", s.Html);
			Assert.Contains("<td>useradmin</td>", s.Html);
			Assert.Contains("<td>" + user + "</td>", s.Html);
			// Posting the Delete link's target as __EVENTTARGET fires that row's delete.
			s.Post("__EVENTTARGET", RowLink(s, user, "Delete"));
			Assert.DoesNotContain("<td>" + user + "</td>", s.Html);
			Assert.Equal("0", Scalar("select count(*) from users where Username = ?", user));
		}

		[Fact]
		public void CreateUserGivesTheRoleAndRefusesAnExistingName()
		{
			Site s = Admin();
			string user = NewUser(s, "Read (Guest)");
			Assert.EndsWith("/Admin/SuccessUser.aspx", s.Url.AbsolutePath);
			Assert.Contains("created successfully", s.Html);
			Assert.Equal("Read (Guest)", Scalar("select Rolename from usersinroles where Username = ?", user));
			NewUser(s, "Reqts only", user);
			Assert.EndsWith("/Admin/FailedUser.aspx", s.Url.AbsolutePath);
			Assert.Contains("already in use", s.Html);
			Assert.Equal("1", Scalar("select count(*) from usersinroles where Username = ?", user));
		}

		[Fact]
		public void ProjectManagerLinksAndUnlinksAUser()
		{
			Site admin = Admin();
			string pm = NewUser(admin, "Project Manager"), user = NewUser(admin, "Read (Guest)"), other = NewUser(admin, "Read (Guest)");
			Site s = Go(new Site().SignIn(pm, "secret1"), "admin/ManageMembership.aspx");
			Assert.DoesNotContain("<td>" + user + "</td>", s.Html);
			// The lambda reads s.Html when called, so it works on whichever page is current;
			// Singleline lets the match span the lines between the user's cell and its cbUser
			// checkbox.
			Func<string, string> box = u => Regex.Match(s.Html, "<td>" + u + "</td>.*?name=\"([^\"]*cbUser)\"", RegexOptions.Singleline).Groups[1].Value;
			Go(s, "Admin/SelectUsersToProject.aspx").Post(box(user), "on", "LinkUsersToProjectControl1$btnSelectUsers", "Link selected users");
			Assert.Contains("linked successfully", s.Html);
			// linking him again, together with a new one, keeps one link and adds the new one
			Go(s, "Admin/SelectUsersToProject.aspx").Post(box(user), "on", box(other), "on", "LinkUsersToProjectControl1$btnSelectUsers", "Link selected users");
			Assert.Contains("linked successfully", s.Html);
			Go(s, "admin/ManageUsers.aspx");
			Assert.Contains("<td>" + user + "</td>", s.Html);
			Assert.Contains("<td>" + other + "</td>", s.Html);
			// Two link posts for the same user still leave a single link row.
			Assert.Equal("1", Scalar("select count(*) from userlinkedtoprojectmanager where UserID = (select PKID from users where Username = ?)", user));
			// For a project manager, Delete removes only the link: the user row stays, as the last
			// assertion shows.
			s.Post("__EVENTTARGET", RowLink(s, user, "Delete"));
			Assert.DoesNotContain("<td>" + user + "</td>", s.Html);
			Assert.Equal("0", Scalar("select count(*) from userlinkedtoprojectmanager where UserID = (select PKID from users where Username = ?)", user));
			Assert.Equal("1", Scalar("select count(*) from users where Username = ?", user));
		}

		[Fact]
		public void ProjectManagerListSurvivesALinkedUserThatTheAdministratorDeleted()
		{
			Site admin = Admin();
			string pm = NewUser(admin, "Project Manager"), user = NewUser(admin, "Read (Guest)");
			// The link is written directly in SQL, then the administrator deletes the user; the
			// manager's list must still render.
			Site.Sql("insert into userlinkedtoprojectmanager (ProjectManagerID, UserID) select p.PKID, u.PKID from users p, users u where p.Username = ? and u.Username = ?", pm, user);
			Go(admin, "admin/ManageUsers.aspx").Post("__EVENTTARGET", RowLink(admin, user, "Delete"));
			Assert.Contains("add User to Project", Go(new Site().SignIn(pm, "secret1"), "admin/ManageUsers.aspx").Html);
		}

		[Fact]
		public void ManageUserEditsResetsAndDeletes()
		{
			Site s = Admin();
			string user = NewUser(s, "Read (Guest)");
			SelectRow(Go(s, "admin/ManageUsers.aspx"), user);
			Go(s, "admin/ManageUser.aspx");
			Assert.Contains(user, s.Html);
			// The checkbox of the "Reqts only" role is found through its label text.
			string reqts = Regex.Match(s.Html, "name=\"([^\"]*CheckBox1)\"[^>]*/><label[^>]*>Reqts only").Groups[1].Value;
			s.Post("ManageUsersControl1$EmailText", "new@x.org", "ManageUsersControl1$IsApprovedCheck", "on", reqts, "on",
				"ManageUsersControl1$ActionUpdateUser", "Update");
			Assert.Equal("new@x.org", Scalar("select Email from users where Username = ?", user));
			// Only the Reqts only box was posted, so the user's roles become exactly that one and
			// Read (Guest) is gone.
			Assert.Equal("Reqts only", Scalar("select group_concat(Rolename) from usersinroles where Username = ?", user));
			s.Post("ManageUsersControl1$btnResetPassword", "Reset password");
			string password = Regex.Match(s.Html, "new password is: (\\w+)").Groups[1].Value;
			// Signing in with the reset password lands on ViewSystems.aspx.
			Assert.EndsWith("/ViewSystems.aspx", new Site().SignIn(user, password).Url.AbsolutePath);
			s.Post("ManageUsersControl1$btnDeleteUser", "Delete");
			Assert.Equal("0", Scalar("select count(*) from users where Username = ?", user));
		}

		[Fact]
		public void DomainExplorerLinksADomainAndOneUseCaseThatTheUserThenSees()
		{
			string tag = Guid.NewGuid().ToString("N").Substring(0, 6), dom = "dom" + tag, sys = "sys" + tag;
			Site.Sql("insert into domain (DomName) values (?)", dom);
			Site.Sql("insert into system (SysName, DomID) values (?, ?)", sys, Scalar("select DomID from domain where DomName = ?", dom));
			string sysId = Scalar("select SysID from system where SysName = ?", sys);
			// Two use cases in the same system; only ucA is linked later.
			Site.Sql("insert into usecase (UseCaseName, DomainName, SysID) values (?, ?, ?), (?, ?, ?)", "ucA" + tag, dom, sysId, "ucB" + tag, dom, sysId);
			Site s = Admin();
			string user = NewUser(s, "Read (Guest)");
			Go(SelectRow(Go(s, "admin/ManageUsers.aspx"), user), "Admin/DomainExplorer.aspx");
			// Group 1 is the domain row's click index, group 2 the name of the checkbox in that
			// row.
			Match d = Regex.Match(s.Html, "PrettyDataGrid1&#39;,&#39;(\\d+)&#39;\\)\"[^>]*>\\s*<td>" + dom + "</td><td><input[^>]*name=\"([^\"]*)\"");
			string domBox = d.Groups[2].Value;
			// Ticks the domain and clicks its row, which brings up its systems in PrettyDataGrid2.
			s.Post(domBox, "on", "__EVENTTARGET", "PrettyDataGrid1", "__EVENTARGUMENT", d.Groups[1].Value);
			string sysBox = Regex.Match(s.Html, "name=\"(PrettyDataGrid2[^\"]*)\"").Groups[1].Value;
			// The domain has only the one system inserted above, so its row index is 0.
			s.Post(domBox, "on", sysBox, "on", "__EVENTTARGET", "PrettyDataGrid2", "__EVENTARGUMENT", "0");
			Func<string, string> box = uc => Regex.Match(s.Html, "<td>" + uc + tag + "</td><td><input[^>]*name=\"([^\"]*)\"").Groups[1].Value;
			string ucA = box("ucA");
			// An unticked ASP.NET checkbox sends nothing, so posting ucB's box as event target
			// without a value leaves ucB unticked while ucA is ticked.
			s.Post(domBox, "on", sysBox, "on", ucA, "on", "__EVENTTARGET", box("ucB"));
			s.Post(domBox, "on", sysBox, "on", ucA, "on", "btnUpdateUserDomains", "Save");
			Assert.Contains("updated successfully", s.Html);
			Site u = new Site().SignIn(user, "secret1");
			// The user's domain list holds this domain as its only option.
			Assert.Matches("id=\"DropDownDomain\">\\s*<option[^>]*>" + dom + "</option>\\s*</select>", u.Html);
			// UCSpec is an image button, posted through its .x and .y click coordinates.
			u.Post("DropDownSystem", sys, "__EVENTTARGET", "DropDownSystem").Post("UCSpec.x", "1", "UCSpec.y", "1");
			Assert.Contains("ucA" + tag, u.Html);
			Assert.DoesNotContain("ucB" + tag, u.Html);
			// Posting the domain box as target without its value unticks it; saving then drops the
			// user's use case links.
			Go(s, "Admin/DomainExplorer.aspx").Post("__EVENTTARGET", domBox).Post("btnUpdateUserDomains", "Save");
			Assert.Equal("0", Scalar("select count(*) from userinusecase where UserID = (select PKID from users where Username = ?)", user));
			// in a new visit, the domain's box ticked without selecting its row, then its system unticked: the domain alone is linked
			Site a = Go(SelectRow(Go(new Site().SignIn("admin", "admin"), "admin/ManageUsers.aspx"), user), "Admin/DomainExplorer.aspx");
			// First post ticks the domain through its own postback; the second posts the system
			// box as target without its value, unticking the system.
			a.Post(domBox, "on", "__EVENTTARGET", domBox).Post(domBox, "on", "__EVENTTARGET", sysBox);
			Assert.DoesNotContain("An error occurred", a.Html);
			a.Post(domBox, "on", "btnUpdateUserDomains", "Save");
			Assert.Equal("1", Scalar("select count(*) from userindomain where UserID = (select PKID from users where Username = ?)", user));
			Assert.Equal("0", Scalar("select count(*) from userinsystem where UserID = (select PKID from users where Username = ?)", user));
		}

		[Fact]
		public void RolesAreCreatedAndDeleted()
		{
			string role = "r" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Site s = Go(Admin(), "admin/ManageRoles.aspx");
			s.Post("ManageRolesControl1$txtRoleName", role, "ManageRolesControl1$btnAddRole", "Add role");
			Assert.Contains(">" + role + "</option>", s.Html);
			Assert.Equal("1", Scalar("select count(*) from roles where Rolename = ?", role));
			// A name of one space must be refused.
			s.Post("ManageRolesControl1$txtRoleName", " ", "ManageRolesControl1$btnAddRole", "Add role");
			Assert.Contains("You must enter a Role name.", s.Html);
			Assert.Equal("0", Scalar("select count(*) from roles where trim(Rolename) = ''"));
			s.Post("ManageRolesControl1$lstRoles", role, "ManageRolesControl1$btnDeleteRole", "Delete role");
			Assert.Contains("Role deleted successfully", s.Html);
			Assert.Equal("0", Scalar("select count(*) from roles where Rolename = ?", role));
			// a role that still has a user stays, and the screen says why
			s.Post("ManageRolesControl1$txtRoleName", role, "ManageRolesControl1$btnAddRole", "Add role");
			// A fresh admin session puts a user in the role so the delete below must be refused.
			NewUser(Admin(), role);
			Go(s, "admin/ManageRoles.aspx").Post("ManageRolesControl1$lstRoles", role, "ManageRolesControl1$btnDeleteRole", "Delete role");
			Assert.Contains("has users", s.Html);
			Assert.Contains(">" + role + "</option>", s.Html);
			Assert.Equal("1", Scalar("select count(*) from roles where Rolename = ?", role));
		}
	}
}
