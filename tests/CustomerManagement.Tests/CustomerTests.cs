/*
 * Checks the customer pages for users of the shared site. It covers adding through
 * Customers_Add1.aspx; listing, paging and searching on Customers.aspx; deleting into delcustomer;
 * editing on customEdit.aspx; refusing a post after logout; and the query-string filters and links
 * on Customers.aspx. Each test logs in a user of its own and finds its rows by that user's name in
 * tjren.
 */
using Xunit;

namespace CustomerManagement.Tests
{
    [Collection("site")]
    public class CustomerTests
    {
        private readonly Site site;

        public CustomerTests(Site site)
        {
            this.site = site;
        }

        /// <summary>
        /// Adds a customer the way a browser would: it chooses the province first, then posts the
        /// whole form.
        /// </summary>
        private void Add(Browser browser, string name)
        {
            browser.Get("Customers_Add1.aspx");
            // Posting DropDownList4 as __EVENTTARGET acts as its change event. The reply must list
            // the cities of 广东, which the next post picks from.
            Assert.Contains("<option value=\"广州\">广州</option>", browser.Post("Customers_Add1.aspx", "__EVENTTARGET", "DropDownList4", "DropDownList4", "广东"));
            string answer = browser.Post("Customers_Add1.aspx", "TextBox1", name, "TextBox3", "020-1", "DropDownList1", "电话", "DropDownList5", "深圳",
                "TextBox8", "李四", "DropDownList3", "经理", "DropDownList6", "正式客户", "DropDownList7", "VIP", "Button1", "添加");
            Assert.Contains("添加成功", answer);
        }

        [Fact]
        public void AddedCustomersAreListedSearchedAndPaged()
        {
            Browser browser = site.User("lister");
            Add(browser, "页加客户");
            // sqlite3 prints the columns joined by |, and tjren is the logged-in user.
            Assert.Equal("广东|深圳|VIP|lister", site.Sql("select sheng,dshi,xingp,tjren from customer where customName='页加客户'"));
            for (int i = 1; i <= 11; i++)
            {
                // With the added customer this makes 12 rows on 2 pages. Page 1 holds 批量11 but not
                // 页加客户, and page 2 holds 页加客户 and 批量1 but not 批量2.
                site.Sql("insert into customer(customName,klei,tjren) values('批量" + i + "','潜在客户','lister')");
            }
            string html = browser.Get("Customers.aspx");
            Assert.Contains("批量11", html);
            Assert.DoesNotContain("页加客户", html);
            Assert.Contains("<span id=\"Label3\">12</span>", html);
            Assert.Contains("<span id=\"Label1\">2</span>", html);
            // The page validator's maximum follows the page count.
            Assert.Contains("RangeValidator1.maximumvalue = \"2\"", html);

            // LinkButton3 moves to the next page and LinkButton1 back to the first. The GO post
            // with TextBox2 then jumps to a page by number.
            html = browser.Click("Customers.aspx", "LinkButton3");
            Assert.Contains("<span id=\"Label2\">2</span>", html);
            Assert.Contains("页加客户", html);
            Assert.Contains("批量1<", html);
            Assert.DoesNotContain("批量2<", html);

            html = browser.Click("Customers.aspx", "LinkButton1");
            Assert.Contains("批量2<", html);
            html = browser.Post("Customers.aspx", "TextBox2", "2", "Button3", "GO");
            Assert.Contains("页加客户", html);

            // 批量1 matches 批量1, 批量10 and 批量11, so 3 rows.
            html = browser.Post("Customers.aspx", "TextBox1", "批量1", "Button1", "查询");
            Assert.Contains("<span id=\"Label3\">3</span>", html);
            Assert.DoesNotContain("批量2<", html);
            // TextBox1 is emptied because Form would otherwise resend the 批量1 still rendered in
            // it.
            html = browser.Post("Customers.aspx", "TextBox1", "", "DropDownList1", "正式客户", "Button1", "查询");
            Assert.Contains("<span id=\"Label3\">1</span>", html);
            Assert.Contains("页加客户", html);
        }

        [Fact]
        public void DeleteKeepsTheCustomerInDelcustomerAndTakesItsAppointments()
        {
            Browser browser = site.User("deleter");
            site.Sql("insert into customer(customName,tjren) values('将删客户','deleter')");
            string id = site.Sql("select id from customer where customName='将删客户'");
            site.Sql("insert into yuyue(yulei,yusj,txri,yyren,gongsi,biaoshi) values('回访','2030-01-01',1,'deleter','" + id + "','gs')");
            browser.Get("Customers.aspx");
            // The delete button is found through the row whose cell holds the customer's id.
            Assert.Contains("删除成功", browser.Click("Customers.aspx", browser.InRow(id, "LinkButton5")));
            Assert.DoesNotContain("将删客户", browser.Html);
            Assert.Equal("0", site.Sql("select count(*) from customer where id=" + id));
            Assert.Equal("deleter", site.Sql("select tjren from delcustomer where customName='将删客户'"));
            // Deleting the customer also removes the appointments whose gongsi is its id.
            Assert.Equal("0", site.Sql("select count(*) from yuyue where gongsi='" + id + "'"));
        }

        [Fact]
        public void EditSavesAChangedField()
        {
            Browser browser = site.User("editor");
            Add(browser, "待改客户");
            string id = site.Sql("select id from customer where customName='待改客户'");
            string html = browser.Get("Customers.aspx");
            Assert.Contains("href=\"customEdit.aspx?id=" + id + "\"", html);
            html = browser.Get("customEdit.aspx?id=" + id);
            Assert.Contains("value=\"020-1\"", html);
            Assert.Contains("<option selected=\"selected\" value=\"深圳\">", html);
            // Fields not named here are posted as the edit page rendered them, so only the phone
            // and city change.
            Assert.Contains("修改成功", browser.Post("customEdit.aspx?id=" + id, "TextBox3", "020-2", "DropDownList5", "广州", "Button1", "修改"));
            Assert.Equal("020-2|广州", site.Sql("select dianhua,dshi from customer where id=" + id));
            Assert.DoesNotContain("广州,深圳,珠海", browser.Html);

            site.Sql("insert into customer(customName,tjren) values('空项客户','editor')");
            // A customer with only name and tjren set must still open in the edit page.
            Assert.Contains("空项客户", browser.Get("customEdit.aspx?id=" + site.Sql("select id from customer where customName='空项客户'")));
        }

        [Fact]
        public void AnExpiredSessionAddsNothing()
        {
            Browser browser = site.User("expired");
            browser.Get("Customers_Add1.aspx");
            // The form is read while the session is live and posted after logout, so only the
            // session differs.
            Dictionary<string, string> form = browser.Form("TextBox1", "超时客户", "TextBox3", "1", "Button1", "添加");
            browser.Get("logout.aspx");
            browser.Send(HttpMethod.Post, "Customers_Add1.aspx", form);
            Assert.Contains("登录超时", browser.Html);
            Assert.Equal("0", site.Sql("select count(*) from customer where customName='超时客户'"));
        }

        [Fact]
        public void HomePageFiltersAndActionLinks()
        {
            Browser browser = site.User("filter");
            site.Sql("insert into customer(customName,xingp,tjren) values('贵宾客户','VIP','filter'),('普通客户','★','filter')");
            string vip = site.Sql("select id from customer where customName='贵宾客户'");
            // Only 贵宾客户 has an appointment, dated 40 days ago.
            site.Sql("insert into yuyue(yulei,yusj,txri,yyren,gongsi,biaoshi) values('回访','" + DateTime.Today.AddDays(-40).ToString("yyyy-MM-dd") + "',1,'filter','" + vip + "','gs')");
            string html = browser.Get("Customers.aspx?viplevel=6");
            Assert.Contains("贵宾客户", html);
            Assert.DoesNotContain("普通客户", html);
            html = browser.Get("Customers.aspx?otype=2");
            Assert.Contains("贵宾客户", html);
            Assert.DoesNotContain("普通客户", html);
            html = browser.Get("Customers.aspx?otype=5");
            Assert.Contains("普通客户", html);
            Assert.DoesNotContain("贵宾客户", html);
            Assert.DoesNotContain("添加预约", html);
            // With name=yuyue, 贵宾客户's row links to its add-appointment page.
            Assert.Contains("<a href=yuyue.aspx?sw=add&id=" + vip + ">添加预约</a>", browser.Get("Customers.aspx?name=yuyue"));
        }
    }
}
