/*
 * Checks main.aspx for a logged-in user. It covers the company name and date line, counts that
 * link to filtered customer lists, reminders for appointments due soon, and an announcement that
 * opens with its attachment.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace CustomerManagement.Tests
{
    [Collection("site")]
    public class HomeTests
    {
        private readonly Site site;

        public HomeTests(Site site)
        {
            this.site = site;
        }

        private static string Day(int days)
        {
            return DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
        }

        [Fact]
        public void HomePageCountsAndRemindsTheUsersOwnData()
        {
            Browser browser = site.User("home");
            site.Sql("insert into customer(customName,xingp,tjren) values('三星客户','★★★','home'),('十天客户','★','home'),('未约客户','','home')");
            string ten = site.Sql("select id from customer where customName='十天客户'");
            string other = site.Sql("select id from customer where customName='三星客户'");
            // Company appointments ('gs') point at a customer through gongsi: one is ten days past
            // and one is today.
            site.Sql("insert into yuyue(yulei,yusj,txri,yyren,gongsi,biaoshi) values('回访','" + Day(-10) + "',1,'home','" + ten + "','gs'),"
                + "('电话拜访','" + Day(0) + "',1,'home','" + other + "','gs')");
            // Personal entries ('gr') have a title and a 3-day reminder. 周会 in 2 days falls within
            // it and is shown, while 远期 in 9 days does not.
            site.Sql("insert into yuyue(title,yusj,txri,yyren,biaoshi) values('周会','" + Day(2) + "',3,'home','gr'),('远期','" + Day(9) + "',3,'home','gr')");
            // The expected count comes from the whole customer table, since other tests add
            // customers to the same database.
            string unseen = site.Sql("select count(*) from customer where id not in (select gongsi from yuyue where yyren='home' and biaoshi='gs')");

            string html = browser.Get("main.aspx");
            Assert.Contains("示例公司", html);
            Assert.Contains("今天日期是", html);
            // Both company appointments, 10 days ago and today, fall within 30 days, which gives
            // 2.
            Assert.Contains("otype=1\">30天内：2<", html);
            Assert.Contains("otype=5\">未预约：" + unseen + "<", html);
            Assert.Contains("viplevel=1\">★：1<", html);
            Assert.Contains("viplevel=3\">★★★：1<", html);
            Assert.Contains("预约：1<", html);
            Assert.Contains("未约客户", html);
            Assert.Matches("电话拜访</font></a><font color='blue'>&nbsp;&nbsp;&nbsp;今天要执行", html);
            Assert.Matches("周会</font></a>&nbsp;&nbsp;&nbsp;还有2天", html);
            Assert.DoesNotContain("远期", html);
        }

        [Fact]
        public void AnnouncementOpensWithItsAttachment()
        {
            Browser browser = site.User("reader");
            site.Sql("insert into rizhi(title,content,fujian,gonggao) values('年会通知','<b>周五开年会</b>','plan 1.doc','是')");
            string link = Regex.Match(browser.Get("main.aspx"), "href='(Detailri.aspx[^']*)'>年会通知").Groups[1].Value;
            // The href is HTML-encoded in the page, so &amp; is turned back into & before
            // requesting it.
            string html = browser.Get(link.Replace("&amp;", "&"));
            Assert.Contains("公司动态", html);
            Assert.Contains("年会通知", html);
            Assert.Contains("<b>周五开年会</b>", html);
            // The space in the attachment's file name is percent-encoded in the link.
            Assert.Contains("href=\"upImg/plan%201.doc\"", html);
        }
    }
}
