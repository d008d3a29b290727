/*
 * Drives advSearch.aspx as logged-in users of the shared site, seeding rows through site.Sql and
 * reading results from the rendered grid and labels. One test covers searching by address,
 * widening the search to a department, paging, exporting and deleting. The other covers a user
 * name that contains a quote and deleting the only row of the last page.
 */
using Xunit;

namespace CustomerManagement.Tests
{
    [Collection("site")]
    public class AdvSearchTests
    {
        private readonly Site site;

        public AdvSearchTests(Site site)
        {
            this.site = site;
        }

        [Fact]
        public void SearchesPagesDeletesAndExports()
        {
            site.Sql("insert into bumen(name) values('市场部')");
            Browser browser = site.User("advA", "市场部");
            site.Sql("insert into usertab(useName,usepass,bumen) values('advB','pw','市场部')");
            site.Sql("insert into quan(biao,chakan) values((select id from usertab where useName='advA'),'|' || (select id from bumen where name='市场部'))");
            for (int i = 1; i <= 11; i++)
            {
                site.Sql("insert into customer(customName,dizhi,tjren) values('高级" + i + "','北京路','advA')");
            }
            // Of these two rows, only the colleague's can join a department search for 北京, which
            // gives 11 + 1 = 12 matches. The 上海路 row fails the address filter.
            site.Sql("insert into customer(customName,dizhi,tjren) values('同事客户','北京路','advB'),('他处客户','上海路','advA')");

            browser.Get("advSearch.aspx");
            Assert.Contains(">市场部</label>", browser.Html);
            string html = browser.Post("advSearch.aspx", "TextBox2", "北京", "Button1", "查询");
            Assert.Contains("<span id=\"Label3\">11</span>", html);
            Assert.DoesNotContain("同事客户", html);
            // The trailing < keeps 高级10 and 高级11 from matching. With 11 hits at ten a page, 高级1 is
            // not among the rows shown here.
            Assert.DoesNotContain("高级1<", html);
            html = browser.Click("advSearch.aspx", "LinkButton3");
            Assert.Contains("高级1<", html);

            // Form never collects checkboxes, so the first department box is ticked by posting its
            // name.
            html = browser.Post("advSearch.aspx", "CheckBoxList1$0", "市场部", "TextBox1", "", "TextBox2", "北京", "Button1", "查询");
            Assert.Contains("<span id=\"Label3\">12</span>", html);
            string colleague = browser.Row("同事客户");
            Assert.Contains("<td>advB</td>", colleague);
            Assert.DoesNotContain("customEdit.aspx", colleague);
            Assert.DoesNotContain("__doPostBack", colleague);
            Assert.Contains("customEdit.aspx", browser.Row("高级11"));

            // Send is used so the response headers can be read, and Html still takes the exported
            // body.
            HttpResponseMessage export = browser.Send(HttpMethod.Post, "advSearch.aspx", browser.Form("Button4", "导出Excel"));
            Assert.Equal("application/vnd.ms-excel", export.Content.Headers.ContentType.MediaType);
            Assert.Contains("同事客户", browser.Html);

            browser.Post("advSearch.aspx", "TextBox1", "高级11", "TextBox2", "", "Button1", "查询");
            Assert.Contains("删除成功", browser.Click("advSearch.aspx", browser.InRow("高级11", "LinkButton5")));
            Assert.Equal("0", site.Sql("select count(*) from customer where customName='高级11'"));
        }

        [Fact]
        public void AQuotedUserSearchesAndDeletingTheLastPageShowsThePageBefore()
        {
            Browser browser = site.User("o'adv");
            for (int i = 1; i <= 21; i++)
            {
                // The doubled quote is SQL escaping, so tjren stores o'adv.
                site.Sql("insert into customer(customName,tjren) values('末页" + i + "','o''adv')");
            }
            browser.Get("advSearch.aspx");
            Assert.Contains("<span id=\"Label3\">21</span>", browser.Post("advSearch.aspx", "Button1", "查询"));
            Assert.Contains("末页1<", browser.Click("advSearch.aspx", "LinkButton4"));
            // 21 rows make 3 pages, and the last page holds only 末页1. Once it is deleted, 20 rows
            // make 2 pages and the current page is clamped to 2.
            Assert.Contains("删除成功", browser.Click("advSearch.aspx", browser.InRow("末页1", "LinkButton5")));
            Assert.Contains("<span id=\"Label2\">2</span>", browser.Html);
            Assert.Contains("customEdit.aspx", browser.Row("末页2"));
        }
    }
}
