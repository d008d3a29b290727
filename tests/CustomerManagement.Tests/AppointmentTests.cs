/*
 * Walks one appointment through yuyue.aspx for a customer of the logged-in user. It opens the add
 * form, picks a date on the calendar, and is refused for a past date and for a reminder as long as
 * the wait. It then adds, edits and deletes the appointment, and finally checks that an
 * appointment dated yesterday is not listed.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using Xunit;

namespace CustomerManagement.Tests
{
    [Collection("site")]
    public class AppointmentTests
    {
        private readonly Site site;

        public AppointmentTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void AddCheckEditAndDeleteAnAppointment()
        {
            Browser browser = site.User("booker");
            site.Sql("insert into customer(customName,tjren) values('预约客户','booker')");
            string id = site.Sql("select id from customer where customName='预约客户'");
            string url = "yuyue.aspx?sw=add&id=" + id;
            browser.Get(url);
            Assert.Contains("name=\"TextBox2\"", browser.Post(url, "Button2", "添加预约"));
            Assert.Contains("id=\"Calendar1\"", browser.Post(url, "Button5", "选择日期"));
            DateTime day = DateTime.Today.AddDays(5);
            // An ASP.NET Calendar day postback carries the number of days since 1 January 2000 as
            // its argument.
            browser.Click(url, "Calendar1", ((int)(day - new DateTime(2000, 1, 1)).TotalDays).ToString());
            string chosen = Regex.Match(browser.Html, "value=\"([^\"]*)\" name=\"TextBox2\"").Groups[1].Value;
            Assert.Equal(day, DateTime.Parse(chosen, CultureInfo.InvariantCulture));

            string[] form = { "TextBox1", "预约客户", "DropDownList1", "电话拜访", "TextBox4", "带上合同", "Button3", "添加" };
            Assert.Contains("预约日期应大于当前日期！", browser.Post(url, form.Concat(new[] { "TextBox2", DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd"), "TextBox3", "0" }).ToArray()));
            // The chosen date is 5 days ahead, so a 5-day reminder is refused, while 2 days is
            // accepted below.
            Assert.Contains("提醒天数应小于预约日期！", browser.Post(url, form.Concat(new[] { "TextBox2", chosen, "TextBox3", "5" }).ToArray()));
            Assert.Equal("0", site.Sql("select count(*) from yuyue where yyren='booker'"));
            Assert.Contains("添加成功", browser.Post(url, form.Concat(new[] { "TextBox2", chosen, "TextBox3", "2" }).ToArray()));
            // sqlite3 joins the columns with |. gongsi holds the customer's id and biaoshi is
            // 'gs'.
            Assert.Equal("电话拜访|带上合同|2|" + id + "|gs", site.Sql("select yulei,content,txri,gongsi,biaoshi from yuyue where yyren='booker'"));
            Assert.Contains("带上合同", browser.Html);

            // The delete button's UniqueID is read from the list before editing and clicked at the
            // end.
            string delete = browser.InRow("预约客户", "LinkButton2");
            browser.Click(url, browser.InRow("预约客户", "LinkButton1"));
            Assert.Contains("预约修改", browser.Html);
            Assert.Contains("value=\"更新\"", browser.Html);
            Assert.Contains("更新成功", browser.Post(url, "TextBox4", "改为上门", "Button3", "更新"));
            Assert.Equal("改为上门", site.Sql("select content from yuyue where yyren='booker'"));

            Assert.Contains("删除成功", browser.Click(url, delete));
            Assert.Equal("0", site.Sql("select count(*) from yuyue where yyren='booker'"));
            site.Sql("insert into yuyue(yulei,content,yusj,txri,yyren,gongsi,biaoshi) values('回访','昨天的','" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "',1,'booker','" + id + "','gs')");
            Assert.DoesNotContain("昨天的", browser.Get(url));
        }
    }
}
