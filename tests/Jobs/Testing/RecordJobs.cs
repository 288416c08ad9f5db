/*
 * Runs the same page tests over the Status, PriorityLevel, Users and Roles tables, driven by the
 * entries in the tables map. Add posts a table's Add form over HTTP and returns the tag. Find
 * repeats a user's search, and Id reads a record's key by matching the table's Mark expression
 * against a tag. Edits combines them for the four edit page kinds: it adds a record, finds it in
 * Chrome and writes a value built from a new tag. It then checks that the key found under the new
 * tag is unchanged.
 */
using System;
using System.Collections.Generic;
using Xunit;
using static Tests.Jobs.Sites;
using static Tests.Jobs.Testing.Site;

namespace Tests.Jobs.Testing
{
    /// <summary>The user, role, status and priority-level jobs: each page kind, for each table, as a user drives it
    /// (the form saves in Chrome, the rest over HTTP).</summary>
    [Collection("sites")]
    public class RecordJobs
    {
        readonly Sites sites;
        public RecordJobs(Sites sites) { this.sites = sites; }

        /// <summary>A table as its pages show it: key column, the column a test marks with its tag (SQL), the control that edits it.</summary>
        sealed class Table
        {
            /// <summary>
            /// Key is read back by Id, Mark is a SQL column or expression compared with the tag,
            /// and Field is the control an edit fills.
            /// </summary>
            public string Key, Mark, Field;
            public Func<Sites, string, Dictionary<string, string>> New;    // the Add form of a record marked with the tag
            public Func<Sites, string, object> Value;                       // the Field's value that marks a record with the tag
            public Func<string, Dictionary<string, string>> Find;           // what a user types or picks to find it (default: the search box)
        }

        /// <summary>
        /// Status needs its StatusID typed in. Next(1000, int.MaxValue) keeps it at 1000 or above,
        /// clear of low ids such as 1, which is already taken.
        /// </summary>
        static readonly Random random = new Random();
        /// <summary>
        /// Roles has no text column of its own and is marked by its user's LastName. So Value and
        /// New create a user named by the tag and post its id, and Find filters by that user's id.
        /// </summary>
        static readonly Dictionary<string, Table> tables = new Dictionary<string, Table> {
            { "Status", new Table { Key = "StatusID", Mark = "Status", Field = "Status", Value = (s, t) => t,
                New = (s, t) => Set("StatusID", random.Next(1000, int.MaxValue), "Status", t) } },
            { "PriorityLevel", new Table { Key = "PriorityID", Mark = "PriorityLevel", Field = "PriorityLevel", Value = (s, t) => t,
                New = (s, t) => Set("PriorityLevel", t) } },
            { "Users", new Table { Key = "UserID", Mark = "UserName", Field = "UserName1", Value = (s, t) => t,
                New = (s, t) => Set("UserName1", t, "Password", t, "FirstName", "F", "LastName", t, "EmailAddress", t + "@test", "Role", "Administrator") } },
            { "Roles", new Table { Key = "RoleID", Mark = "(SELECT LastName FROM Users u WHERE u.UserID = Roles.UserID)", Field = "UserId1",
                Value = (s, t) => s.NewUser(t), New = (s, t) => Set("UserId1", s.NewUser(t), "Role", "Administrator"),
                Find = t => Set("UserIDFilter", Scalar("testing", "SELECT UserID FROM Users WHERE LastName = @p0", t)) } },
        };

        /// <summary>Adds a record marked with a new tag on Add{table}Page; returns the tag.</summary>
        string Add(string table)
        {
            string tag = Tag();
            var form = tables[table].New(sites, tag);
            // The form is posted over HTTP; the saved record is found afterwards only through its
            // tag.
            sites.Open("testing/" + table + "/Add" + table + "Page.aspx", SignIn).Link("SaveButton$_Button", form);
            return tag;
        }

        /// <summary>Opens a page of the table and finds the record marked with the tag, as a user does.</summary>
        Browser Find(string table, string page, string tag)
        {
            // Without a Find entry the tag goes into the {table}SearchArea box, for example
            // StatusSearchArea.
            var find = tables[table].Find == null ? Set(table + "SearchArea", tag) : tables[table].Find(tag);
            return sites.Open("testing/" + table + "/" + page + ".aspx", SignIn).Link(table + "SearchButton$_Button", find);
        }

        /// <summary>
        /// The table name, Key and Mark are pasted into the SQL and only the tag is a parameter.
        /// The result is null when no row matches, which tests below assert.
        /// </summary>
        object Id(string table, string tag) { return Scalar("testing", "SELECT " + tables[table].Key + " FROM " + table + " WHERE " + tables[table].Mark + " = @p0", tag); }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void Add_SavesTheRecord(string table)
        {
            string tag = Tag();
            var form = tables[table].New(sites, tag);
            using (var c = Chrome.Open(sites, "testing/" + table + "/Add" + table + "Page.aspx", SignIn))
                c.Fill(form).Click("SaveButton$_Button");
            Assert.NotNull(Id(table, tag));
        }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void List_SearchFindsTheRecord(string table)
        {
            string tag = Add(table);
            Assert.Contains(tag, Find(table, "Show" + table + "TablePage", tag).Text());
        }

        [Fact]
        public void List_FilterChoiceNarrowsTheListAtOnce()
        {
            string tag = Add("PriorityLevel");
            using (var c = Chrome.Open(sites, "testing/PriorityLevel/ShowPriorityLevelTablePage.aspx", SignIn))
            {
                c.Choose("PriorityLevelFilter", tag);
                // Choosing a filter value narrows the list without a button press; the count line
                // must read 1, with the tag after it.
                Assert.Matches("Items: 1\\s[\\s\\S]*" + tag, c.Text);
            }
        }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void View_ShowsTheRecord(string table)
        {
            string tag = Add(table);
            Assert.Contains(tag, sites.Open("testing/" + table + "/Show" + table + "Page.aspx?" + table + "=" + Id(table, tag), SignIn).Text());
        }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void WebReport_ShowsTheRecord(string table)
        {
            string tag = Add(table);
            Assert.Contains(tag, sites.Open("testing/" + table + "/" + table + "WebReport.aspx", SignIn).Text());
        }

        [Theory, InlineData("SearchEditPriorityLevelPage"), InlineData("EditPriorityLevelTablePage")]
        public void PriorityLevelAutoComplete_SuggestsALevelNamedLikeCPlusPlus(string page)
        {
            // The ++ suffix checks that plus signs survive the suggestion lookup.
            string tag = Tag() + "++";
            sites.Open("testing/PriorityLevel/AddPriorityLevelPage.aspx", SignIn).Link("SaveButton$_Button", Set("PriorityLevel", tag));
            // The suggestion must appear as a quoted string in the returned JSON.
            Assert.Contains("\"" + tag + "\"", sites.Open("testing/PriorityLevel/" + page + ".aspx", SignIn).PageMethod("GetAutoCompletionList_PriorityLevelSearchArea", "{\"prefixText\":\"" + tag + "\",\"count\":10}"));
        }

        [Fact]
        public void UsersListAndView_DoNotShowThePassword()
        {
            // The password gets its own tag so its absence can be checked apart from the user
            // name.
            string tag = Tag(), password = Tag("pw");
            sites.Open("testing/Users/AddUsersPage.aspx", SignIn).Link("SaveButton$_Button", Set("UserName1", tag, "Password", password, "FirstName", "F", "LastName", tag, "EmailAddress", tag + "@test", "Role", "Administrator"));
            foreach (var b in new[] { Find("Users", "ShowUsersTablePage", tag), sites.Open("testing/Users/ShowUsersPage.aspx?Users=" + Id("Users", tag), SignIn) })
            {
                Assert.Contains(tag, b.Text());
                Assert.DoesNotContain(password, b.Text());
            }
        }

        [Fact]
        public void AddStatus_TakenStatusIdIsRefusedAndReported()
        {
            string tag = Tag();
            // StatusID 1 is taken (its status is Open, as the last assert shows). So the save must
            // raise a non-empty alert, add nothing and leave the existing row unchanged.
            var b = sites.Open("testing/Status/AddStatusPage.aspx", SignIn).Link("SaveButton$_Button", Set("StatusID", 1, "Status", tag));
            Assert.NotEqual("", b.Alert());
            Assert.Null(Id("Status", tag));
            Assert.Equal("Open", Scalar("testing", "SELECT Status FROM Status WHERE StatusID = 1"));
        }

        /// <summary>Edits a new record in Chrome on one of the edit pages (how = Edit, Grid, SearchEdit, SelectEdit), finding it first
        /// as a user does on the pages with a search, and checks the change is saved.</summary>
        void Edits(string table, string how)
        {
            var t = tables[table];
            string tag = Add(table), changed = Tag();
            // For Roles, Value creates a user whose LastName is the changed tag and returns its
            // id, so Id(table, changed) can find the role afterwards.
            object id = Id(table, tag), value = t.Value(sites, changed);
            // For Status, Edit gives EditStatusPage.aspx?Status=<id>, Grid gives
            // EditStatusTablePage.aspx and SearchEdit gives SearchEditStatusPage.aspx.
            string page = how == "Edit" ? "Edit" + table + "Page.aspx?" + table + "=" + id : how == "Grid" ? "Edit" + table + "TablePage.aspx" : how + table + "Page.aspx";
            using (var c = Chrome.Open(sites, "testing/" + table + "/" + page, SignIn))
            {
                // Every page kind except Edit opens without a record, so the record is searched
                // for first.
                if (how != "Edit") c.Fill(t.Find == null ? Set(table + "SearchArea", tag) : t.Find(tag)).Click(table + "SearchButton$_Button");
                // The Edit page saves with SaveButton$_Button; the other pages use
                // {table}SaveButton.
                c.Fill(Set(t.Field, value)).Click(how == "Edit" ? "SaveButton$_Button" : table + "SaveButton");
                Assert.Empty(c.Dialogs);
            }
            // The key under the changed tag must equal the original key, so the record was updated
            // and not added.
            Assert.Equal(id, Id(table, changed));
        }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void Edit_SavesTheChange(string table) { Edits(table, "Edit"); }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void GridEdit_SavesTheChangedRow(string table) { Edits(table, "Grid"); }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void SearchEdit_SavesTheFoundRecord(string table) { Edits(table, "SearchEdit"); }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void SelectEdit_SavesTheFoundRecord(string table) { Edits(table, "SelectEdit"); }
    }
}
