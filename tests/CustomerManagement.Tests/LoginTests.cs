/*
 * Checks login.aspx against the stub licence client. A first load is redirected, a correct login
 * opens the site until logout, and a wrong password or a locked user is refused.
 */
using System.Net;
using Xunit;

namespace CustomerManagement.Tests
{
    [Collection("site")]
    public class LoginTests
    {
        private readonly Site site;

        public LoginTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void FirstLoadOfLoginGoesToRegistration()
        {
            HttpResponseMessage response = new Browser(site).Send(HttpMethod.Get, "login.aspx", null);
            // Browser does not follow redirects, so the 302 itself is seen.
            Assert.Equal(HttpStatusCode.Found, response.StatusCode);
            Assert.EndsWith("regin.aspx", response.Headers.Location.ToString());
        }

        [Fact]
        public void LoginOpensTheSiteAndLogoutClosesIt()
        {
            Browser browser = new Browser(site);
            string answer = browser.Login("admin", "admin");
            Assert.Contains("登陆成功", answer);
            Assert.Contains("index.aspx", answer);
            Assert.Contains("客户管理：示例公司", browser.Get("index.aspx"));
            Assert.DoesNotContain("登录超时", browser.Get("menu.aspx"));
            Assert.Contains("注销成功", browser.Get("logout.aspx"));
            Assert.Contains("登录超时", browser.Get("main.aspx"));
        }

        [Fact]
        public void WrongPasswordAndLockedUserAreRefused()
        {
            Assert.Contains("用户名或密码错误", new Browser(site).Login("admin", "wrong"));
            // A user with isou = 0 is refused as locked.
            site.Sql("insert into usertab(useName,usepass,isou) values('locked','pw',0)");
            Browser browser = new Browser(site);
            Assert.Contains("此用户被锁定", browser.Login("locked", "pw"));
            // A refused login leaves no session behind.
            Assert.Contains("登录超时", browser.Get("menu.aspx"));
        }
    }
}
