using Xunit;
namespace Tests.Jobs.Buglog
{
    [Collection("sites")]
    public class TmpDebug
    {
        readonly Sites sites;
        public TmpDebug(Sites sites) { this.sites = sites; }
        [Fact]
        public void Dbg()
        {
            var b = sites.NewBrowser().Get("buglog/Security/SignIn.aspx");
            b.Send(Buglog.Set("UserName", "admin", "Password", "admin", "RememberUserName", "on"), "SignInButton$_Button");
            var u1 = b.Url;
            var f = b.Get("buglog/Security/SignIn.aspx").Fields;
            var b2 = sites.NewBrowser().Get("buglog/Security/SignIn.aspx");
            b2.Post(Buglog.Set("UserName", "admin", "Password", "admin", "RememberUserName", "on"), "SignInButton$_Button");
            var f2 = b2.Get("buglog/Security/SignIn.aspx").Fields;
            Assert.Equal("x", u1 + " | " + string.Join(",", f.Keys) + "=" + (f.ContainsKey("UserName") ? f["UserName"] : "?") + " | " + string.Join(",", f2.Keys) + "=" + (f2.ContainsKey("UserName") ? f2["UserName"] : "?"));
        }
    }
}
