/*
 * Checks that signing in through the login form sends each user to the right screen, that logout
 * ends the session, and that CDataService picks its DSN from the connection name. Each test uses a
 * new Site, so no cookies carry over between tests.
 */
using System;
using Xunit;

namespace TelveVex.Tests
{
	public class SignInTests
	{
		[Fact]
		public void AdministratorLandsOnTheHomeMenuAndLogsOut()
		{
			Site site = new Site().SignIn("admin", "admin");
			Assert.EndsWith("/TelveVex/default.aspx", site.Url.AbsolutePath);
			Assert.Contains("UseCaseButton", site.Html);
			// Logout is an image button, which Post leaves out, so its click coordinates are
			// posted by hand.
			site.Post("Logout.x", "1", "Logout.y", "1");
			Assert.EndsWith("/TelveVex/login.aspx", site.Url.AbsolutePath);
			Assert.Contains("Login1$UserName", site.Get("default.aspx").Html);
			// A signed-in client that opens login.aspx with a ReturnUrl is expected to land on
			// NotAuthorized.aspx.
			Assert.EndsWith("/TelveVex/NotAuthorized.aspx", new Site().SignIn("admin", "admin").Get("login.aspx?ReturnUrl=%2fTelveVex%2fdefault.aspx").Url.AbsolutePath);
		}

		[Fact]
		public void WrongPasswordShowsTheFailureText()
		{
			Site site = new Site().SignIn("admin", "wrong");
			Assert.EndsWith("/TelveVex/login.aspx", site.Url.AbsolutePath);
			Assert.Contains("Your login attempt was not successful", site.Html);
		}

		[Fact]
		public void UseradminAndUsersInNoRoleLandOnTheirScreens()
		{
			Assert.Contains("/TelveVex/admin/ManageMembership.aspx", new Site().SignIn("useradmin", "useradmin").Trail);
			// Insert ignore lets reruns pass once the row already exists.
			Site.Sql("insert ignore into users (PKID, Username, ApplicationName, Password, IsApproved, CreationDate) values (?, 'plainuser', '/', SHA2('plainuser', 256), 1, NOW())", Guid.NewGuid().ToString());
			Assert.Contains("/TelveVex/ViewSystems.aspx", new Site().SignIn("plainuser", "plainuser").Trail);
		}

		[Fact]
		public void ConnectionNameSelectsTheDsn()
		{
			// Count(*) always returns one row, so this checks that the query runs.
			Assert.Equal(1, new DataService_.CDataService("useradmin").SelectSqlData("select count(*) from users where Username = 'useradmin'").Tables[0].Rows.Count);
			Assert.NotNull(new DataService_.CDataService().SelectSqlData("select * from requirementtypes"));
			Assert.ThrowsAny<Exception>(() => new DataService_.CDataService("NoSuchDsn").SelectSqlData("select 1"));
		}
	}
}
