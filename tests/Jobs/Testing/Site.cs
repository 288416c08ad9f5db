namespace Tests.Jobs.Testing
{
    /// <summary>What is 003_testing's own: its sign-in page and its records, made through its add pages.</summary>
    static class Site
    {
        /// <summary>The testing sign-in page.</summary>
        public static readonly SignInForm SignIn = new SignInForm { Url = "testing/Security/SignIn.aspx", UserName = "_UserName", Password = "_Password", Remember = "_RememberUserName", Button = "OKButton$_Button" };

        /// <summary>Adds a user on AddUsersPage (signed in as admin); returns its UserID.</summary>
        public static long NewUser(this Sites sites, string tag)
        {
            sites.Open("testing/Users/AddUsersPage.aspx", SignIn).Link("SaveButton$_Button", Sites.Set("UserName1", tag, "Password", tag, "FirstName", "F",
                "LastName", tag, "EmailAddress", tag + "@test", "Role", "Administrator"));
            return (long)Sites.Scalar("testing", "SELECT UserID FROM Users WHERE UserName = @p0", tag);
        }

        /// <summary>Adds a bug on AddBugsSummaryPage (signed in as admin); returns its BugId.</summary>
        public static long NewBug(this Sites sites, string description, int priority = 1, int status = 1)
        {
            sites.Open("testing/BugsSummary/AddBugsSummaryPage.aspx", SignIn).Link("SaveButton$_Button",
                Sites.Set("PriorityID", priority, "StatusID", status, "Description", description));
            return (long)Sites.Scalar("testing", "SELECT BugId FROM BugsSummary WHERE Description = @p0", description);
        }
    }
}
