/*
 * Lists the signed-in user's customers ten to a page and lets the user delete one. The list can be
 * filtered by a search box, a type dropdown, and the optional viplevel and otype query values.
 * Every action ends in show: it reads the WHERE clause from ViewState["strsou"], caches the row
 * count in ViewState["zongji"] and the page count in ViewState["yema"], and passes the page
 * queries to DatabaseAccess.showdafenye. Label2 holds the current page and Label1 the page count,
 * so the navigation handlers only move Label2 and call show. Searching and deleting clear both
 * cached values so show recomputes them.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace CustomerManagement
{
    public partial class Customers : System.Web.UI.Page
    {
        public string strliebiao;

        protected void Page_Load(object sender, EventArgs e)
        {

            // A request without a non-empty admin session value gets an alert and a redirect of
            // the top window to login.aspx, and Response.End stops the rest of the page from
            // running.
            if (Session["admin"] == null || Session["admin"].ToString()=="")
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }
            if (!Page.IsPostBack)
            {
                drop("客户类型", DropDownList1);
                // The list starts at page 1; show may lower this, and sets it to 0 when there are
                // no records.
                Label2.Text = "1";
                show();
                // Label2 is 0 only when show found no records, and then the page-jump validator
                // still gets a maximum of 1; otherwise its maximum is the page count in Label1.
                if (Label2.Text == "0")
                {
                    RangeValidator1.MaximumValue = "1";
                }
                else
                {
                    RangeValidator1.MaximumValue = Label1.Text;
                }
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside a quoted SQL literal, for example
        /// it's becomes it''s; null becomes an empty string.
        /// </summary>
        private static string safe(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// Appends the name column of each qita row whose namelei equals nlei, after any items the
        /// dropdown already has; it runs only on first load, so items are not added twice.
        /// </summary>
        private void drop(string nlei, DropDownList dl)
        {
            DatabaseAccess dbb = new DatabaseAccess();
            OleDbDataReader dr = dbb.GetdataReader("select * from qita where namelei='" + nlei + "'");
            while (dr.Read())
            {
                dl.Items.Add(dr["name"].ToString());
            }
            dr.Close();
            dbb.close();
        }

        /// <summary>
        /// 取出ID值 
        /// </summary>
        private string strid(int id)
        {
            // Returns the matching customer ids as a comma-terminated list such as "3,7,12,", or
            // an empty string when none match; show strips the trailing comma.
            string ids = "";string sql="";
            // Cases 1 to 4 pick customers that have a yuyue row with biaoshi 'gs' for this user,
            // bucketed by how long ago yusj was. DateDiff('d',Now(),yusj) is negative for past
            // dates, so case 1 covers today back to 30 days, case 2 covers 31 to 90, case 3 covers
            // 91 to 360 and case 4 covers older dates. For example, a yusj 45 days ago gives -45
            // and falls in case 2.
            switch (id)
            {
                case 1:
                    sql = "SELECT DISTINCT customer.id FROM yuyue, customer WHERE biaoshi='gs' and yyren='" + safe(Session["admin"].ToString()) + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<=0 and DateDiff('d',Now(),yusj)>=-30";
                    break;
                case 2:
                    sql = "SELECT DISTINCT customer.id FROM yuyue, customer WHERE biaoshi='gs' and yyren='" + safe(Session["admin"].ToString()) + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<-30 and DateDiff('d',Now(),yusj)>=-90";
                    break;
                case 3:
                    sql = "SELECT DISTINCT customer.id FROM yuyue, customer WHERE biaoshi='gs' and yyren='" + safe(Session["admin"].ToString()) + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<-90 and DateDiff('d',Now(),yusj)>=-360";
                    break;
                case 4:
                    sql = "SELECT DISTINCT customer.id FROM yuyue, customer WHERE biaoshi='gs' and yyren='" + safe(Session["admin"].ToString()) + "' and int(yuyue.gongsi)=customer.id and DateDiff('d',Now(),yusj)<-360";
                    break;
                // Case 5 picks customers that have no such yuyue row at all.
                case 5:
                    sql = "SELECT id FROM customer WHERE id not in (SELECT DISTINCT customer.id FROM yuyue, customer WHERE biaoshi='gs' and yyren='" + safe(Session["admin"].ToString()) + "' and int(yuyue.gongsi)=customer.id)";
                    break;
            }
            DatabaseAccess dbb = new DatabaseAccess();
            OleDbDataReader dr = dbb.GetdataReader(sql);
            while (dr.Read())
            {
                ids = ids + dr["id"].ToString() + ",";
            }
            dr.Close();
            dbb.close();
            return ids;            
        }

        private void show()
        {
            // fy is the page size, and every count, page-number and offset calculation below uses
            // it.
            int fy = 10; string sql = ""; string sql1 = ""; string strsql = ""; string strvip="";string strid01="";
            // The clause "1=1" matches every row, so the later " and ..." pieces always have
            // something to attach to.
            if (ViewState["strsou"] == null)
            {
                ViewState["strsou"] = "1=1";
            }
            // viplevel values 1 to 6 map to an xingp rating condition; any other value adds
            // nothing.
            if (Request["viplevel"] != null)
            {
                switch (Request["viplevel"])
                {
                    case "1":
                        strvip = "and xingp='★'";
                        break;
                    case "2":
                        strvip = "and xingp='★★'";
                        break;
                    case "3":
                        strvip = "and xingp='★★★'";
                        break;
                    case "4":
                        strvip = "and xingp='★★★★'";
                        break;
                    case "5":
                        strvip = "and xingp='★★★★★'";
                        break;
                    case "6":
                        strvip = "and xingp='VIP'";
                        break;
                }
            }
            if (Request["otype"] != null)
            {
                // int.Parse throws on a non-numeric otype; values 1 to 5 select a strid query.
                int otypes = int.Parse(Request["otype"]);
                strid01=strid(otypes);
                if (strid01 != "")
                {
                    // Dropping the trailing comma turns "3,7,12," into " and id in(3,7,12)".
                    strid01 = strid01.Remove(strid01.Length - 1, 1);
                    strid01 =" and id in("+ strid01 +")";
                }
            }
            // The query-string conditions are appended to the stored clause, and the result is
            // written back to ViewState.
            ViewState["strsou"] = ViewState["strsou"].ToString()+" "+strvip+strid01;
            string cc1 = ViewState["strsou"].ToString();
            // Every query also restricts rows to tjren equal to the signed-in user.
            strsql = "select count(*) from customer where " + cc1 + " and tjren='" + safe(Session["admin"].ToString()) + "'";

            DatabaseAccess dbb = new DatabaseAccess();
            // Paging alone never re-runs the count; Button1_Click and GridView1_RowDeleting reset
            // the cached value to force a recount.
            if (ViewState["zongji"] == null)//当记录总数为空时才执行
            {
                ViewState["zongji"] = dbb.zongji(strsql);
            }
            Label3.Text = ViewState["zongji"].ToString();
            // With no records, both labels show 0, the four navigation links are disabled and the
            // grid is bound to an empty source.
            if (ViewState["zongji"].ToString() == "0")
            {
                Label1.Text = "0";
                Label2.Text = "0";
                LinkButton1.Enabled = false;
                LinkButton2.Enabled = false;
                LinkButton3.Enabled = false;
                LinkButton4.Enabled = false;
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            else
            {
                if (ViewState["yema"] == null)
                {
                    // The page count is the ceiling of total over fy: 23 records give 23/10 = 2
                    // with remainder 3, so 3 pages.
                    int yuema = (int)ViewState["zongji"] / fy;
                    if ((int)ViewState["zongji"] % fy > 0)
                    {
                        yuema += 1;
                    }
                    ViewState["yema"] = yuema;
                }
                // Clamps the requested page to the last page, which covers a jump past the end or
                // a deletion that shrinks the page count.
                if (int.Parse(ViewState["yema"].ToString()) < int.Parse(Label2.Text))
                    Label2.Text = ViewState["yema"].ToString();
                Label1.Text = ViewState["yema"].ToString();

                // sql fetches the first fy rows, newest id first.
                sql = "SELECT top " + fy + " id,sj,customName,lianxiren,tjren,xingp,klei from customer where " + cc1 + " and tjren='" + safe(Session["admin"].ToString()) + "' order by id desc";
                // sql1 fetches page n by skipping ids. The inner query takes the first (n-1)*fy
                // ids in descending order, min gives the last of them, and the outer query takes
                // the next fy ids below it. For page 3 it takes the top 20 ids and returns the 10
                // below the 20th.
                sql1 = "select top " + fy + " id,sj,customName,lianxiren,tjren,xingp,klei from customer WHERE id <(select  top 1 min(id) from (select top " + (int.Parse(Label2.Text) - 1) * fy + " id,customName,tjren from customer where " + cc1 + " and tjren='" + safe(Session["admin"].ToString()) + "' order by id desc)) and " + cc1 + " and tjren='" + safe(Session["admin"].ToString()) + "' order by id desc";
                // showdafenye receives both queries, the current-page label, the four links, the
                // grid, the jump button and the page count.
                dbb.showdafenye(Label2, LinkButton1, LinkButton2, LinkButton3, LinkButton4, GridView1, Button3, (int)ViewState["yema"], sql, sql1);
            }            
            dbb.close();
        }

        /// <summary>
        /// 首页
        /// </summary>
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            Label2.Text = "1";
            show();
        }
        /// <summary>
        /// 上一页
        /// </summary>
        protected void LinkButton2_Click(object sender, EventArgs e)
        {
            // show re-reads Label2 but clamps only its upper end.
            Label2.Text = Convert.ToString(Convert.ToInt32(Label2.Text) - 1);
            show();
        }
        /// <summary>
        /// 下一页
        /// </summary>
        protected void LinkButton3_Click(object sender, EventArgs e)
        {
            // A page number past the last page is caught by the clamp in show.
            Label2.Text = Convert.ToString(Convert.ToInt32(Label2.Text) + 1);
            show();
        }
        /// <summary>
        /// 尾页
        /// </summary>
        protected void LinkButton4_Click(object sender, EventArgs e)
        {
            // Label1 holds the page count set by show.
            Label2.Text = Label1.Text;
            show();
        }
        /// <summary>
        /// 清空
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            // Only clears the search text; the grid keeps its current filter until Button1 is
            // clicked.
            TextBox1.Text = "";
        }
        /// <summary>
        /// 查询按钮
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Label2.Text = "1";
            // Replaces the stored clause rather than extending it; an empty search text yields
            // like '%%', which matches any non-null customName.
            ViewState["strsou"] = "customName like '%" + safe(TextBox1.Text.Trim()) + "%' and klei like '%" + safe(DropDownList1.SelectedValue) + "%'";
            // Clearing the cached count and page count makes show recount for the new filter.
            ViewState["zongji"] = null;
            ViewState["yema"] = null;
            show();
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Each data row's HyperLink1 points to customEdit.aspx with the text of the first
                // cell, which is used as the id.
                HyperLink hp = (HyperLink)e.Row.FindControl("HyperLink1");
                hp.NavigateUrl = "customEdit.aspx?id=" + e.Row.Cells[0].Text;

            }
            // The name query value controls column 6. When it is absent the column is hidden; when
            // it is present, each data row's Label4 links to the add page for gendan, lianxir,
            // yuyue or hetong with that row's id.
            if (Request["name"] == null)
            {
                GridView1.Columns[6].Visible = false;
            }
            else
            {
                GridView1.Columns[6].Visible = true;
                DataRowView dv = e.Row.DataItem as DataRowView;
                // dv is null for header and footer rows, so only data rows get a link.
                if (dv != null)
                {
                    for (int i = 0; i < e.Row.Cells.Count; i++)
                    {
                        if (Request["name"] == "gendan")
                        {
                            ((Label)e.Row.FindControl("Label4")).Text = string.Format("<a href=gendan.aspx?sw=add&id=" + dv["id"].ToString() + ">添加事件</a>");
                        }
                        if (Request["name"] == "lianxir")
                        {
                            ((Label)e.Row.FindControl("Label4")).Text = string.Format("<a href=lianxir.aspx?sw=add&id=" + dv["id"].ToString() + ">添加联系人</a>");
                        }
                        if (Request["name"] == "yuyue")
                        {
                            ((Label)e.Row.FindControl("Label4")).Text = string.Format("<a href=yuyue.aspx?sw=add&id=" + dv["id"].ToString() + ">添加预约</a>");
                        }
                        if (Request["name"] == "hetong")
                        {
                            ((Label)e.Row.FindControl("Label4")).Text = string.Format("<a href=hetong.aspx?sw=add&id=" + dv["id"].ToString() + ">添加合同</a>");
                        }
                    }

                }

            }
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            // Stops when the page validators reject the page number in TextBox2.
            if (!Page.IsValid) return;
            // show still clamps this page number to the page count.
            Label2.Text = TextBox2.Text;
            show();
        }

        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The id is the first value of the row's DataKeys entry.
            string id = this.GridView1.DataKeys[e.RowIndex].Values[0].ToString();
            DatabaseAccess dbb = new DatabaseAccess();
            // The row is copied into delcustomer before it is deleted, because the copy selects
            // from customer.
            dbb.Gettj("insert into delcustomer(customName,dizhi,dianhua,fax,email,sheng,dshi,lianxiren,xiansheng,zhiwu,shouji,klei,xingp,lyuan,wz,youb,zhuy,content,tjren,sj) " +
                "select customName,dizhi,dianhua,fax,email,sheng,dshi,lianxiren,xiansheng,zhiwu,shouji,klei,xingp,lyuan,wz,youb,zhuy,content,tjren,sj from customer where id=" + id);
            dbb.Gettj("delete from customer where id=" + id);
            // Related hetong, yuyue, gendan and newlxr rows are matched by gongsi holding the id
            // as text.
            dbb.Gettj("delete from hetong where gongsi='" + id + "'");
            dbb.Gettj("delete from yuyue where gongsi='" + id + "'");
            dbb.Gettj("delete from gendan where gongsi='" + id + "'");
            dbb.Gettj("delete from newlxr where gongsi='" + id + "'");
            dbb.close();
            ClientScript.RegisterStartupScript(this.GetType(), "message", "<script>alert('删除成功！');</script>");
            // Resetting the cache makes show recount and clamp the current page if its rows are
            // gone.
            ViewState["zongji"] = null;
            ViewState["yema"] = null;            
            show();
        }
    }
}
