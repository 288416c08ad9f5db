using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.SessionState;
using BaseClasses;
using BaseClasses.Configuration;
using BaseClasses.Data;
using BaseClasses.Web.UI;
using BaseClasses.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace Tests.Web
{
    // Rules of the web stand-in: page roles, sign-in, URL-parameter encryption, URL placeholders.
    public class WebRulesTests
    {
        private static BasePage NewPageInRequest()
        {
            HttpContext.Current = null; // the page and settings read the test's config, not a web one
            ApplicationSettings.Current.UserIdentityTable = "Tests.Web.FakeUsersTable, App_Code";
            BasePage page = new BasePage();
            HttpContext context = new HttpContext(new HttpRequest("", "http://localhost/testing/Page.aspx", ""), new HttpResponse(new StringWriter()));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("s", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            return page;
        }

        [Fact]
        public void PageNamingRolesRefusesUserWithoutThemAndAdmitsUserWithThem()
        {
            BasePage page = NewPageInRequest();
            string error;
            Assert.True(page.CurrentSecurity.Login("ann", "secret", out error));

            HttpException refused = Assert.Throws<HttpException>(() => page.Authorize(new[] { "Admin" }));
            Assert.Equal(403, refused.GetHttpCode());
            page.Authorize(new[] { "Admin", "Editor" });
            page.Authorize(new[] { "NOT_ANONYMOUS" });
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            BasePage page = NewPageInRequest();
            string error;
            Assert.False(page.CurrentSecurity.Login("ann", "Secret", out error));
            Assert.NotNull(error);
            Assert.Equal("", page.CurrentSecurity.GetUserStatus());
        }

        [Fact]
        public void EncryptedUrlParameterDecryptsToItsValue()
        {
            BasePage page = new BasePage();
            string url = page.EncryptUrlParameter("../Shared/SelectFileToImport.aspx?TableName=Status");
            string value = HttpUtility.ParseQueryString(url.Substring(url.IndexOf('?')))["TableName"];
            Assert.NotEqual("Status", value);
            Assert.Equal("Status", page.Decrypt(value));
        }

        [Fact]
        public void ModifyRedirectUrlFillsPlaceholdersFromRecord()
        {
            ItemsTable table = new ItemsTable();
            PrimaryKeyRecord rec = new PrimaryKeyRecord(table);
            rec.SetString("7", (BaseColumn)table.TableDefinition.ColumnList[0]);
            rec.SetString("Bob & Co", (BaseColumn)table.TableDefinition.ColumnList[1]);
            rec.SetString("3", (BaseColumn)table.TableDefinition.ColumnList[2]);

            string url = new BasePage().ModifyRedirectUrl("Edit.aspx?Items={ItemsRecordControl:PK}&n={FV:Name}&u={ItemsRecordControl:FK:FK_Items_Users}&x={Other}", "", rec, false);

            Assert.Equal("Edit.aspx?Items=7&n=Bob+%26+Co&u=3&x={Other}", url);
        }
    }

    public class MaxLengthValidatorTests
    {
        [Fact]
        public void TextLongerThanMaxLengthIsInvalid()
        {
            Page page = new Page();
            TextBox box = new TextBox { ID = "Name", MaxLength = 3, Text = "abcd" };
            TextBoxMaxLengthValidator validator = new TextBoxMaxLengthValidator { ControlToValidate = "Name" };
            page.Controls.Add(box);
            page.Controls.Add(validator);

            validator.Validate();
            Assert.False(validator.IsValid);
            box.Text = "abc";
            validator.Validate();
            Assert.True(validator.IsValid);
        }
    }

    public class ItemsTable : PrimaryKeyTable
    {
        public ItemsTable()
        {
            this.TableDefinition = new TableDefinition();
            new XmlTableDefinition("<XMLDefinition><ColumnDefinition>" +
                "<Column InternalName=\"0\"><columnName>Id</columnName><columnType>Number</columnType><columnPK>Y</columnPK></Column>" +
                "<Column InternalName=\"1\"><columnName>Name</columnName><columnType>String</columnType></Column>" +
                "<Column InternalName=\"2\"><columnName>OwnerId</columnName><columnType>Number</columnType>" +
                "<foreignKey><columnFKName>FK_Items_Users</columnFKName></foreignKey></Column>" +
                "</ColumnDefinition><TableName>Items</TableName></XMLDefinition>").InitializeTableDefinition(this.TableDefinition);
        }
    }

    // The site's users: ann (role Editor). Returns the rows of the user name whatever the password, so the
    // password check is the library's.
    public class FakeUsersTable : IUserIdentityTable
    {
        public static readonly FakeUsersTable Instance = new FakeUsersTable();

        public ArrayList GetRecordList(string userName, string userPassword, BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows)
        {
            ArrayList list = new ArrayList();
            if (userName == "ann")
            {
                list.Add(new FakeUser());
            }
            totalRows = list.Count;
            return list;
        }

        public BaseColumn UserNameColumn { get { throw new NotSupportedException(); } }
        public BaseColumn UserPasswordColumn { get { throw new NotSupportedException(); } }
        public BaseColumn UserEmailColumn { get { throw new NotSupportedException(); } }
        public BaseColumn UserIdColumn { get { throw new NotSupportedException(); } }
        public IUserRoleTable GetUserRoleTable() { throw new NotSupportedException(); }
        public ArrayList GetRecordList(string userId, BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows) { throw new NotSupportedException(); }
        public ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize) { throw new NotSupportedException(); }
        public ArrayList GetRecordList(BaseFilter filter, OrderBy orderBy, int pageNumber, int batchSize, ref int totalRows) { throw new NotSupportedException(); }
    }

    public class FakeUser : IUserIdentityRecord
    {
        public string GetUserId() { return "1"; }
        public string GetUserName() { return "ann"; }
        public string GetUserPassword() { return "secret"; }
        public string GetUserEmail() { return "ann@example.org"; }
        public string[] GetUserRoles() { return new[] { "Editor" }; }
    }
}
