/*
 * Drives the running site end to end through Site, which keeps one session across its calls to
 * sign in, fetch pages and post unlocks. A doctor and the care desk each unlock only with their
 * own password and are sent to their own home page. A wrong password at sign-in, or signing out,
 * leaves no user. The last test stops the database so that an unlock must report an error.
 */
using System;
using System.Diagnostics;
using Xunit;

// The database test stops PostgreSQL for a moment: no other test may run then.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Cylaza.Sysatro.CAS.Tests
{
	/// <summary>The site end to end: sign in, the lock page, unlocking and signing out.</summary>
	public class SiteTests
	{
		/// <summary>
		/// Text the home page contains while the session is locked; its absence means the session
		/// is unlocked.
		/// </summary>
		private const string Locked = "'LockPage.aspx', 'Y'";

		[Fact]
		public void LockPage_ShowsTheTimeAndWhyItIsLocked()
		{
			Site objSite = new Site();
			string sPage = objSite.Get("EMR/LockPage.aspx?From=CR");
			Assert.Matches("class=\"cssTime\">\\d\\d:\\d\\d [AP]M<", sPage);
			Assert.Contains(">Your Session is Locked</div>", sPage);
			Assert.Matches("class=\"cssTime\">\\d\\d:\\d\\d [AP]M<[\\s\\S]*>Your Session is Locked<", objSite.Get("EMR/LockPage.aspx"));
			Assert.Matches("class=\"cssTime\">\\d\\d:\\d\\d [AP]M<[\\s\\S]*>Your Session is Locked due to Inactivity<", objSite.Get("EMR/LockPage.aspx?From=CR&AutoLock=1"));
		}

		[Fact]
		public void Doctor_LocksAndUnlocksOnlyWithOwnPassword()
		{
			Site objSite = new Site();
			Assert.Equal("/EMR/DoctorHome.aspx", objSite.SignIn("jsmith", "lock123").Item1);
			Assert.Contains(">Dr. John Smith<", objSite.Get("EMR/LockPage.aspx"));
			Assert.Contains(Locked, objSite.Get("EMR/DoctorHome.aspx"));

			// Both the asynchronous and the full postback must refuse the desk password, neither
			// redirecting nor showing a message.
			foreach (bool bAsync in new[] { true, false })
			{
				string sReply = objSite.Unlock("EMR/LockPage.aspx", "desk123", bAsync);
				Assert.DoesNotContain("Home.aspx", sReply);
				Assert.DoesNotContain("divMessage').html", sReply);
			}
			Assert.Contains(Locked, objSite.Get("EMR/DoctorHome.aspx"));

			string sUnlock = objSite.Unlock("EMR/LockPage.aspx", "lock123");
			// The reply is an ASP.NET partial-postback delta whose script block redirects to the
			// doctor's home page.
			Assert.Contains("|scriptBlock|", sUnlock);
			Assert.Contains("window.location.href ='DoctorHome.aspx'", sUnlock);
			Assert.DoesNotContain(Locked, objSite.Get("EMR/DoctorHome.aspx"));
		}

		[Fact]
		public void CareDesk_UnlocksToTheCareDesk()
		{
			Site objSite = new Site();
			Assert.Equal("/EMR/CareDeskHome.aspx", objSite.SignIn("frontdesk", "desk123").Item1);
			Assert.Contains(">User : frontdesk<", objSite.Get("EMR/LockPage.aspx?From=CR"));
			Assert.Contains("window.location.href ='CareDeskHome.aspx'", objSite.Unlock("EMR/LockPage.aspx?From=CR", "desk123"));
		}

		[Fact]
		public void SignIn_RefusesAWrongPassword_AndLogoutEndsTheSession()
		{
			Site objSite = new Site();
			Tuple<string, string> objReply = objSite.SignIn("jsmith", "desk123");
			Assert.Equal("/Login.aspx", objReply.Item1);
			Assert.Contains("The user name or password is wrong.", objReply.Item2);
			// After a failed sign-in, the lock page shows an empty user name.
			Assert.Contains(">User : <", objSite.Get("EMR/LockPage.aspx?From=CR"));

			objSite.SignIn("jsmith", "lock123");
			objSite.Get("Login.aspx?Logout=1");
			Assert.Contains(">User : <", objSite.Get("EMR/LockPage.aspx?From=CR"));
		}

		[Fact]
		public void Unlock_ShowsTheErrorWhenTheDatabaseIsDown()
		{
			Site objSite = new Site();
			objSite.Get("EMR/LockPage.aspx");
			Process.Start("pg_ctlcluster", "15 main stop").WaitForExit();
			try
			{
				// The unlock must answer with a script that writes a non-empty error into
				// divMessage.
				Assert.Matches("\\$\\('#divMessage'\\)\\.html\\('.+'\\)", objSite.Unlock("EMR/LockPage.aspx", "lock123", false));
			}
			finally
			{
				// Restarting in finally keeps the database up for later tests, even if the
				// assertion fails.
				Process.Start("pg_ctlcluster", "15 main start").WaitForExit();
			}
		}
	}
}
