using System;
using System.Globalization;

namespace Tests.Jobs.Buglog
{
    /// <summary>Buglog's own: its sign-in form, the date its forms take, its pages and its records (a user or a bug made through its add pages).</summary>
    static class Buglog
    {
        /// <summary>Buglog's sign-in page.</summary>
        public static readonly SignInForm SignIn = new SignInForm { Url = "buglog/Security/SignIn.aspx", UserName = "UserName", Password = "Password", Remember = "RememberUserName", Button = "SignInButton$_Button" };

        /// <summary>Today as buglog's date boxes take it.</summary>
        public static string Today { get { return DateTime.Today.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture); } }

        /// <summary>The bug list (signed in as admin) filtered to the bugs assigned to <paramref name="userId"/>.</summary>
        public static Browser BugList(this Sites sites, long userId)
        {
            return sites.Open("buglog/BugsTrace/ShowBugsTraceTablePage.aspx", SignIn).Post(Sites.Set("AssignedToFilter1", userId), "AssignedToFilter1");
        }

        /// <summary>The bug list in the window, filtered (chosen in its Assigned To filter) to the bugs assigned to <paramref name="userId"/>.</summary>
        public static Chrome BugList(this Chrome c, long userId)
        {
            return c.Go("buglog/BugsTrace/ShowBugsTraceTablePage.aspx").Choose("AssignedToFilter1", userId.ToString());
        }

        /// <summary>Adds a user on AddUsersPage; returns its UserId.</summary>
        public static long NewUser(this Sites sites, string userName)
        {
            sites.Open("buglog/Users/AddUsersPage.aspx").Post(Sites.Set("UserName1", userName, "Password", "pw" + userName, "FirstName", "F" + userName,
                "LastName", "L" + userName, "Role", "Tester", "TesterEMail", userName + "@test"), "SaveButton$_Button");
            return (long)Sites.Scalar("buglog", "SELECT UserId FROM Users WHERE UserName = @p0", userName);
        }

        /// <summary>Adds a bug on AddBugsTracePage (signed in as admin); returns its BugID.</summary>
        public static long NewBug(this Sites sites, string description, object assignedTo = null, string priority = "High", string status = "Open", string date = null)
        {
            var b = sites.Open("buglog/BugsTrace/AddBugsTracePage.aspx", SignIn);
            b.Post(Sites.Set("Priority1", priority, "Status1", status, "AssignedTo1", assignedTo ?? "--PLEASE_SELECT--",
                "BugDescription1", description, "Data2", date ?? b.Fields["Data2"]), "SaveButton$_Button");
            return (long)Sites.Scalar("buglog", "SELECT BugID FROM BugsTrace WHERE BugDescription = @p0", description);
        }
    }
}
