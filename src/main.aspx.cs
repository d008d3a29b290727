/*
 * Builds the home dashboard for the user named in Session["admin"]. On first load it fills public
 * counters with aggregate counts from Access-style SQL, and the helpers append HTML table rows for
 * announcements, recent customers and two kinds of upcoming reminders to public string fields.
 * Labels are then filled with company details and today's date. Each per-user query splices the
 * name in through AdminForSql. Without a session the page only writes a timeout alert, and on
 * postbacks the counters stay zero and the strings stay empty.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

namespace CustomerManagement
{
    public class HomePage : System.Web.UI.Page
    {


        /// <summary>
        /// Counts customers whose tjren is the current user, by xingp rating: xinga through xinge
        /// for one to five stars, and xingf for VIP.
        /// </summary>
        public int xinga, xingb, xingc, xingd, xinge, xingf;
        /// <summary>
        /// gena to gend group distinct customers by how long ago their 'gs' appointments fell, gene
        /// counts customers without one, and AppointmentCount counts appointment rows dated today
        /// or later.
        /// </summary>
        public int gena, genb, genc, gend, gene, AppointmentCount;

        protected HtmlForm form1;
        protected Label Label4;
        protected Label Label1;
        protected Label Label2;
        protected Label Label3;

        /// <summary>
        /// Doubles each single quote so the name can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil; it throws if Session["admin"] is null, so call it only after the check
        /// in Page_Load.
        /// </summary>
        private string AdminForSql()
        {
            return Session["admin"].ToString().Replace("'", "''");
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
            }
            else
            {
                if (!Page.IsPostBack)
                {
                    DatabaseAccess data = new DatabaseAccess();

                    // DateDiff('d',Now(),yusj) is the number of days from today to yusj and is
                    // negative for past dates. This bucket covers 0 to -30, meaning today and the
                    // last 30 days. A customer with appointments in several buckets is counted in
                    // each of them.
                    gena = data.zongji("SELECT count(*) FROM (select DISTINCT customer.id from yuyue,customer where biaoshi='gs' and yyren='" + AdminForSql() + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<=0 and DateDiff('d',Now(),yusj)>=-30)");
                    genb = data.zongji("SELECT count(*) FROM (select DISTINCT customer.id from yuyue,customer where biaoshi='gs' and yyren='" + AdminForSql() + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<-30 and DateDiff('d',Now(),yusj)>=-90)");
                    genc = data.zongji("SELECT count(*) FROM (select DISTINCT customer.id from yuyue,customer where biaoshi='gs' and yyren='" + AdminForSql() + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<-90 and DateDiff('d',Now(),yusj)>=-360)");
                    gend = data.zongji("SELECT count(*) FROM (select DISTINCT customer.id from yuyue,customer where biaoshi='gs' and yyren='" + AdminForSql() + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<-360)");
                    // Unlike the buckets, the outer count covers all customers regardless of
                    // tjren, minus those with any 'gs' appointment by this user.
                    gene = data.zongji("SELECT count(*) FROM customer WHERE id not in (SELECT DISTINCT customer.id FROM yuyue, customer WHERE biaoshi='gs' and yyren='" + AdminForSql() + "' and int(yuyue.gongsi)=customer.id)");

                    // Counts joined appointment rows, not distinct customers, so two future
                    // appointments with one customer add 2.
                    this.AppointmentCount = data.zongji("select count(*) from yuyue,customer where biaoshi='gs' and yyren='" + AdminForSql() + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)>=0");
                    xinga = data.zongji("select count(*) from customer where xingp='★' and tjren='" + AdminForSql() + "'");
                    xingb = data.zongji("select count(*) from customer where xingp='★★' and tjren='" + AdminForSql() + "'");
                    xingc = data.zongji("select count(*) from customer where xingp='★★★' and tjren='" + AdminForSql() + "'");
                    xingd = data.zongji("select count(*) from customer where xingp='★★★★' and tjren='" + AdminForSql() + "'");
                    xinge = data.zongji("select count(*) from customer where xingp='★★★★★' and tjren='" + AdminForSql() + "'");
                    xingf = data.zongji("select count(*) from customer where xingp='VIP' and tjren='" + AdminForSql() + "'");
                    // Closed before the helpers run, since each helper creates and closes its own
                    // DatabaseAccess.
                    data.close();
                    show();
                    showkh();
                    showyu();
                    showric();
                    banquan();
                    Label4.Text = "今天日期是：" + DateTime.Now.ToShortDateString();

                }
            }
        }
        /// <summary>
        /// The helpers append rows here; these fields start empty on every request because ASP.NET
        /// builds a new page object each time.
        /// </summary>
        public string AnnouncementsHtml = "", CustomersHtml = "", tixing = "", richeng = "";

        private void banquan()
        {
            DatabaseAccess data = new DatabaseAccess();
            OleDbDataReader dr = data.GetdataReader("select top 1 * from company order by id");
            if (dr.Read())
            {
                Label1.Text = dr["comname"].ToString();
                Label2.Text = dr["dianhua"].ToString();
                Label3.Text = dr["dizhi"].ToString();

            }
            dr.Close();
            data.close();
        }

        private void show()
        {
            DatabaseAccess data = new DatabaseAccess();
            OleDbDataReader dr = data.GetdataReader("select top 6 id,title,sj from rizhi where gonggao='是' order by id desc");
            while (dr.Read())
            {


                // The id is URL-encoded and then attribute-encoded for the href, and the title is
                // HTML-encoded. Because sj goes through DateTime.Parse, a value that cannot be
                // parsed throws and stops the page.
                AnnouncementsHtml += "<tr><td bgcolor='#FFFFFF' width='25%'>&nbsp;&nbsp;<a href='Detailri.aspx?id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(dr["id"].ToString())) + "&type=gonggao'>" + HttpUtility.HtmlEncode(dr["title"].ToString()) + "</a>&nbsp;&nbsp;&nbsp;[" + DateTime.Parse(dr["sj"].ToString()).ToShortDateString() + "]</td></tr>";


            }
            dr.Close();
            data.close();

        }

        private void showkh()
        {
            DatabaseAccess data = new DatabaseAccess();
            // Takes the six newest customers whose tjren is the user; each link opens lianxir.aspx
            // in a new window.
            OleDbDataReader dr = data.GetdataReader("select top 6 id,customName,tjren,sj from customer where tjren='" + AdminForSql() + "' order by id desc");
            while (dr.Read())
            {


                CustomersHtml += "<tr><td bgcolor=#FFFFFF width=25%>&nbsp;&nbsp;<a href='lianxir.aspx?id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(dr["id"].ToString())) + "' target='_blank'>" + HttpUtility.HtmlEncode(dr["customName"].ToString()) + "</a>&nbsp;&nbsp;&nbsp;[" + DateTime.Parse(dr["sj"].ToString()).ToShortDateString() + "]</td></tr>";


            }
            dr.Close();
            data.close();

        }
        private void showyu()
        {
            DatabaseAccess data = new DatabaseAccess();
            // A row shows when its days left, a, lie between 0 and that row's txri: with yusj 3
            // days ahead and txri 5 the row appears with 3 days left, and with txri 2 it is
            // skipped. Rows come soonest first, then by id, at most six.
            OleDbDataReader dr = data.GetdataReader("SELECT TOP 6 id, yulei, yusj, txri, yyren, biaoshi, DateDiff('d',Now(),yusj) AS a,gongsi FROM yuyue WHERE yyren='" + AdminForSql() + "' And biaoshi='gs' And DateDiff('d',Now(),yusj)<=txri And DateDiff('d',Now(),yusj)>=0 ORDER BY yusj,id");
            while (dr.Read())
            {

                // An a of "0" means yusj is today, so the today message replaces the days-left
                // text.
                if (dr["a"].ToString() == "0")
                {
                    tixing += "<tr><td bgcolor=#FFFFFF width=25%>&nbsp;&nbsp;<a href='yuyue.aspx?id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(dr["gongsi"].ToString())) + "'><font color='red'>" + HttpUtility.HtmlEncode(dr["yulei"].ToString()) + "</font></a><font color='blue'>&nbsp;&nbsp;&nbsp;今天要执行！</font>&nbsp;&nbsp;&nbsp;赶快去做！</td></tr>";
                }
                else
                {
                    tixing += "<tr><td bgcolor=#FFFFFF width=25%>&nbsp;&nbsp;<a href='yuyue.aspx?id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(dr["gongsi"].ToString())) + "'><font color='red'>" + HttpUtility.HtmlEncode(dr["yulei"].ToString()) + "</font></a>&nbsp;&nbsp;&nbsp;还有" + HttpUtility.HtmlEncode(dr["a"].ToString()) + "天&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dr["yusj"].ToString()) + " 执行</td></tr>";
                }

            }
            dr.Close();
            data.close();

        }

        private void showric()
        {
            DatabaseAccess data = new DatabaseAccess();
            // Uses the same window and layout as showyu but for 'gr' entries, showing title and
            // linking to rili.aspx by the row's own id.
            OleDbDataReader dr = data.GetdataReader("SELECT TOP 6 id, title, yusj, txri, yyren, biaoshi, DateDiff('d',Now(),yusj) AS a FROM yuyue WHERE yyren='" + AdminForSql() + "' And biaoshi='gr' And DateDiff('d',Now(),yusj)<=txri And DateDiff('d',Now(),yusj)>=0 ORDER BY yusj,id");
            while (dr.Read())
            {

                if (dr["a"].ToString() == "0")
                {
                    richeng += "<tr><td bgcolor=#FFFFFF width=25%>&nbsp;&nbsp;<a href='rili.aspx?id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(dr["id"].ToString())) + "'><font color='red'>" + HttpUtility.HtmlEncode(dr["title"].ToString()) + "</font></a><font color='blue'>&nbsp;&nbsp;&nbsp;今天要执行！</font>&nbsp;&nbsp;&nbsp;赶快去做！</td></tr>";
                }
                else
                {
                    richeng += "<tr><td bgcolor=#FFFFFF width=25%>&nbsp;&nbsp;<a href='rili.aspx?id=" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlEncode(dr["id"].ToString())) + "'><font color='red'>" + HttpUtility.HtmlEncode(dr["title"].ToString()) + "</font></a>&nbsp;&nbsp;&nbsp;还有" + HttpUtility.HtmlEncode(dr["a"].ToString()) + "天&nbsp;&nbsp;&nbsp;" + HttpUtility.HtmlEncode(dr["yusj"].ToString()) + " 执行</td></tr>";
                }

            }
            dr.Close();
            data.close();

        }
    }
}
