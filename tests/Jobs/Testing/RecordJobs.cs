using System;
using System.Collections.Generic;
using Xunit;
using static Tests.Jobs.Testing.Site;

namespace Tests.Jobs.Testing
{
    /// <summary>The user, role, status and priority-level jobs of issue 15: each page kind, for each table, as a user drives it.</summary>
    [Collection("sites")]
    public class RecordJobs
    {
        readonly Sites sites;
        public RecordJobs(Sites sites) { this.sites = sites; }

        /// <summary>A table as its pages show it: key column, the column a test marks with its tag (SQL), the control that edits it.</summary>
        sealed class Table
        {
            public string Key, Mark, Field;
            public Func<Sites, string, Dictionary<string, string>> New;    // the Add form of a record marked with the tag
            public Func<Sites, string, object> Value;                       // the Field's value that marks a record with the tag
            public Func<string, Dictionary<string, string>> Find;           // what a user types or picks to find it (default: the search box)
        }

        static readonly Random random = new Random();
        static readonly Dictionary<string, Table> tables = new Dictionary<string, Table> {
            { "Status", new Table { Key = "StatusID", Mark = "Status", Field = "Status", Value = (s, t) => t,
                New = (s, t) => Set("StatusID", random.Next(1000, int.MaxValue), "Status", t) } },
            { "PriorityLevel", new Table { Key = "PriorityID", Mark = "PriorityLevel", Field = "PriorityLevel", Value = (s, t) => t,
                New = (s, t) => Set("PriorityLevel", t) } },
            { "Users", new Table { Key = "UserID", Mark = "UserName", Field = "UserName1", Value = (s, t) => t,
                New = (s, t) => Set("UserName1", t, "Password", t, "FirstName", "F", "LastName", t, "EmailAddress", t + "@test", "Role", "Administrator"),
                Find = t => Set("UsersSearchArea", t, "UserNameFilter", t) } },
            { "Roles", new Table { Key = "RoleID", Mark = "(SELECT LastName FROM Users u WHERE u.UserID = Roles.UserID)", Field = "UserId1",
                Value = (s, t) => s.NewUser(t), New = (s, t) => Set("UserId1", s.NewUser(t), "Role", "Administrator"),
                Find = t => Set("UserIDFilter", Scalar("SELECT UserID FROM Users WHERE LastName = @p0", t)) } },
        };

        /// <summary>Adds a record marked with a new tag on Add{table}Page; returns the tag.</summary>
        string Add(string table)
        {
            string tag = Tag();
            var form = tables[table].New(sites, tag);
            sites.Open(table + "/Add" + table + "Page.aspx").Link("SaveButton$_Button", form);
            return tag;
        }

        /// <summary>Opens a page of the table and finds the record marked with the tag, as a user does.</summary>
        Browser Find(string table, string page, string tag)
        {
            var find = tables[table].Find == null ? Set(table + "SearchArea", tag) : tables[table].Find(tag);
            return sites.Open(table + "/" + page + ".aspx").Link(table + "SearchButton$_Button", find);
        }

        object Id(string table, string tag) { return Scalar("SELECT " + tables[table].Key + " FROM " + table + " WHERE " + tables[table].Mark + " = @p0", tag); }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void Add_SavesTheRecord(string table)
        {
            Assert.NotNull(Id(table, Add(table)));
        }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void List_SearchFindsTheRecord(string table)
        {
            string tag = Add(table);
            Assert.Contains(tag, Find(table, "Show" + table + "TablePage", tag).Text());
        }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void View_ShowsTheRecord(string table)
        {
            string tag = Add(table);
            Assert.Contains(tag, sites.Open(table + "/Show" + table + "Page.aspx?" + table + "=" + Id(table, tag)).Text());
        }

        [Theory, InlineData("Status"), InlineData("PriorityLevel"), InlineData("Users"), InlineData("Roles")]
        public void WebReport_ShowsTheRecord(string table)
        {
            string tag = Add(table);
            Assert.Contains(tag, sites.Open(table + "/" + table + "WebReport.aspx").Text());
        }

        [Fact]
        public void AddStatus_TakenStatusIdIsRefusedAndReported()
        {
            string tag = Tag();
            var b = sites.Open("Status/AddStatusPage.aspx").Link("SaveButton$_Button", Set("StatusID", 1, "Status", tag));
            Assert.NotEqual("", b.Alert());
            Assert.Null(Id("Status", tag));
            Assert.Equal("Open", Scalar("SELECT Status FROM Status WHERE StatusID = 1"));
        }

        /// <summary>Edits a new record on one of the edit pages (how = Edit, Grid, SearchEdit, SelectEdit) and checks the change is saved.</summary>
        void Edits(string table, string how)
        {
            var t = tables[table];
            string tag = Add(table), changed = Tag();
            object id = Id(table, tag), value = t.Value(sites, changed);
            if (how == "Edit") sites.Open(table + "/Edit" + table + "Page.aspx?" + table + "=" + id).Link("SaveButton$_Button", Set(t.Field, value));
            else if (how == "Grid") Find(table, "Edit" + table + "TablePage", tag).Click(table + "SaveButton", Set(table + "TableControlRepeater$ctl00$" + t.Field, value));
            else Assert.Equal("", Find(table, how + table + "Page", tag).Click(table + "SaveButton", Set(t.Field, value)).Alert());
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
