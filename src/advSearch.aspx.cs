/*
 * Lets a logged-in user search customers by department, text fields and lookup lists, then pages
 * through the matches ten rows at a time and exports the grid. Page_Load fills the lookup lists on
 * the first request. Button1_Click stores a SQL condition fragment in ViewState["strsou"] and
 * clears the cached total ("zongji") and page count ("yema"). show() reads those entries and
 * Label2 (the current page) to query and bind the grid. The paging buttons change only Label2, so
 * they keep the last search. Label1 shows the page count and Label3 the total.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace CustomerManagement
{
    public partial class advSearch : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Session["admin"] holds the logged-in user name. Without it, the page writes a script
            // that alerts and sends the top window to login.aspx, and Response.End stops the rest
            // of the load.
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }
            // Lookup lists are filled only on the first request. On postbacks the controls keep
            // their items through view state, so adding them again would duplicate every entry.
            if (!Page.IsPostBack)
            {
                   quanshow();
                   drop("客户来源", DropDownList1);
                   drop("客户类型", DropDownList3);
                   drop("星级评定", DropDownList4);
                   dropcity();
                   // No search has run yet. The counters show 0, the paging links and the jump
                   // button are disabled, and the range validator allows at most page 1.
                   Label2.Text = "0";
                if (Label2.Text == "0")
                {
                    Label1.Text = "0";
                    Label3.Text = "0";
                    LinkButton1.Enabled = false;
                    LinkButton2.Enabled = false;
                    LinkButton3.Enabled = false;
                    LinkButton4.Enabled = false;
                    Button3.Enabled = false;
                    RangeValidator1.MaximumValue = "1";
                }
                else
                    RangeValidator1.MaximumValue = Label1.Text;

            }
        }
        #region 初始化
        /// <summary>
        /// Appends the name column of every qita row whose namelei equals nlei to dl, in reader
        /// order. Items already in the list stay ahead of them.
        /// </summary>
        private void drop(string nlei, DropDownList dl)
        {
            DatabaseAccess db = new DatabaseAccess();
            System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from qita where namelei='" + nlei + "'");
            while (sda.Read())
            {

                dl.Items.Add(sda["name"].ToString());
            }
            sda.Close();
            db.close();

        }
        /// <summary>
        /// Fills the province list with every city name, highest id first.
        /// </summary>
        private void dropcity()
        {
            DatabaseAccess db = new DatabaseAccess();
            System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from city order by id desc ");
            while (sda.Read())
            {
                DropDownList2.Items.Add(sda["cityname"].ToString());
            }
            sda.Close();
            db.close();
        }
        //显示权限内的员工部名称
        private void quanshow()
        {
            // Reads the quan row whose biao is the session id. Its chakan field lists department
            // ids separated by '|' after one leading character. For example, "|3|7" becomes "3|7",
            // then ",3,7", then "id in (3,7)". Each matching bumen name becomes a checkbox whose
            // value equals its text. With no row or an empty chakan the list stays empty.
            string bumens = "";
            DatabaseAccess db = new DatabaseAccess();
            System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from quan where biao='" + Session["id"].ToString() + "'");
            if (sda.Read())
            {
                //如果有下级部门信息
                if (sda["chakan"].ToString() != "")
                {
                    //查出所有部id然后再查出部ID对应的名称
                    string chab = sda["chakan"].ToString().Remove(0, 1).Trim();
                    string[] qview = chab.Split('|');
                    foreach (string qv in qview)
                    {
                        bumens = bumens + "," + qv;

                    }
                    // The first reader is closed before the second query runs on the same
                    // DatabaseAccess.
                    sda.Close();
                    bumens = "id in (" + bumens.Remove(0, 1) + ")";
                    System.Data.OleDb.OleDbDataReader sdb = db.GetdataReader("select id,name from bumen where " + bumens);

                    while (sdb.Read())
                    {
                        CheckBoxList1.Items.Add(new ListItem(sdb["name"].ToString()));
                    }
                    sdb.Close();
                }

            }
            db.close();

        }
        /// <summary>
        /// Doubles each single quote so the text stays inside a quoted SQL literal, e.g. O'Neil
        /// becomes O''Neil. The string is used directly, so a null argument throws.
        /// </summary>
        private static string safe(string s)
        {
            return s.Replace("'", "''");
        }
        #endregion
        #region 显示
        /// <summary>
        /// Every query appends the stored condition fragment, which starts with " and ". Customers
        /// are joined to usertab where useName equals tjren, and rows are ordered by customer.id,
        /// newest first.
        /// </summary>
        private void show()
        {
            int pagesize = 10;
            string sql = "";
            string sql1 = "";
            string strsql = "";
            // The count is run only when zongji is null. Paging postbacks therefore reuse the
            // cached total, and only a new search or a delete forces a recount.
            strsql = "SELECT count(*) FROM (SELECT * FROM usertab INNER JOIN customer ON usertab.useName=customer.tjren) where 1=1 " + this.ViewState["strsou"].ToString();
            // First-page query: the ten newest matching customers.
            sql = "SELECT top " + pagesize + " customer.id AS id, customer.sj AS sj, useName, bumen, tjren, customName, lianxiren, klei, xingp from usertab, customer where 1=1 " + this.ViewState["strsou"].ToString() + " and useName=tjren order by customer.id  desc";
            DatabaseAccess db = new DatabaseAccess();
            //如果是上一页或下一页时，原来选择条件不能改变
            if (this.ViewState["zongji"] == null)
            { 
                this.ViewState["zongji"] = db.zongji(strsql);
            }
            Label3.Text = this.ViewState["zongji"].ToString();
            if (this.ViewState["zongji"].ToString() == "0")
            {
                Label1.Text = "0";
                Label2.Text = "0";
                LinkButton1.Enabled = false;
                LinkButton2.Enabled = false;
                LinkButton3.Enabled = false;
                LinkButton4.Enabled = false;
                // Binding an empty string clears all rows from the grid.
                GridView1.DataSource = "";
                GridView1.DataBind();
            }
            else
            {
                //没有记录页码
                if (this.ViewState["yema"] == null)
                {
                    // Page count rounds up. For 23 rows, 23 / 10 = 2 with remainder 3, so the
                    // count is 3 pages. The cast expects db.zongji to have stored a boxed int.
                    int ymshu = (int)this.ViewState["zongji"] / pagesize;
                    if ((int)this.ViewState["zongji"] % pagesize > 0) ymshu = ymshu + 1;
                    this.ViewState["yema"] = ymshu;
                }
                //当前页标号大于页面合计时
                if (int.Parse(this.ViewState["yema"].ToString()) < int.Parse(Label2.Text))
                {
                    Label2.Text = this.ViewState["yema"].ToString();
                }
                Label1.Text = this.ViewState["yema"].ToString();
                // Page n skips the newest (n-1)*10 rows. It finds the smallest id among them and
                // takes the ten newest ids below it. For page 3, the inner query takes the top 20
                // ids, its minimum is the 20th newest, and the result holds rows 21 to 30.
                sql1 = "select top " + pagesize + " customer.id AS id, customer.sj AS sj, useName, bumen, tjren, customName, lianxiren, klei, xingp from usertab, customer WHERE 1=1 " + this.ViewState["strsou"].ToString() + " and customer.id <(select  top 1 min(id) from (select top " + (Convert.ToInt32(Label2.Text) - 1) * pagesize + "  customer.id from usertab,customer where 1=1 " + this.ViewState["strsou"].ToString() + " and useName=tjren  order by customer.id desc))  and useName=tjren order by customer.id desc";
                db.showdafenye(Label2, LinkButton1, LinkButton2, LinkButton3, LinkButton4,GridView1, Button3, (int)this.ViewState["yema"], sql, sql1);
            }
            db.close();
        }
        #endregion



        /// <summary>
        /// Starts from the checked departments, quoted and comma-joined. Checking A and B gives "
        /// and bumen in ('A','B')". If nothing is checked, or the list is empty, results are
        /// limited to customers whose tjren is the current user. Non-empty text boxes and lists
        /// each add a LIKE '%value%' condition.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            string bumenstr = "";
            //如果选中了下列部门
            if (CheckBoxList1.Items.Count > 0)
            {
                foreach (ListItem li in CheckBoxList1.Items)
                {
                   if (li.Selected)
                   {
                       // Concatenating a ListItem uses its ToString, which returns the item's
                       // Text.
                       bumenstr = bumenstr + ",'" + li + "'";
                   }
                }
                if (bumenstr != "")
                {
                    bumenstr = bumenstr.Remove(0, 1);
                    bumenstr = " and bumen in (" + bumenstr + ")";
                }
                else
                {
                    bumenstr=" and tjren='" + safe(Session["admin"].ToString()) + "'";
                }
            }
           else
           {
               bumenstr = " and tjren='" + safe(Session["admin"].ToString()) + "'";
           }
            if (TextBox1.Text != "")
            {
                bumenstr = bumenstr + " and customName like '%" + safe(TextBox1.Text.Trim()) + "%'";
            }
            if (TextBox2.Text != "")
            {
                bumenstr = bumenstr + " and dizhi like '%" + safe(TextBox2.Text.Trim()) + "%'";
            }
            if (TextBox3.Text != "")
            {
                bumenstr = bumenstr + " and dianhua like '%" + safe(TextBox3.Text.Trim()) + "%'";
            }
            if (TextBox4.Text != "")
            {
                bumenstr = bumenstr + " and lianxiren like '%" + safe(TextBox4.Text.Trim()) + "%'";
            }
            // A list whose selected value is empty adds no condition, so an empty-value item means
            // "any".
            if (DropDownList1.SelectedValue != "")
            {
                bumenstr = bumenstr + " and lyuan like '%" + DropDownList1.SelectedValue + "%'";
            }
            if (DropDownList3.SelectedValue != "")
            {
                bumenstr = bumenstr + " and klei like '%" + DropDownList3.SelectedValue + "%'";
            }
            if (DropDownList4.SelectedValue != "")
            {
                bumenstr = bumenstr + " and xingp like '%" + DropDownList4.SelectedValue + "%'";
            }
            if (DropDownList2.SelectedValue != "")
            {
                bumenstr = bumenstr + " and sheng like '%" + DropDownList2.SelectedValue + "%'";
            }
            if (DropDownList5.SelectedValue != "")
            {
                bumenstr = bumenstr + " and dshi like '%" + DropDownList5.SelectedValue + "%'";
            }
            // The fragment is kept in ViewState so paging postbacks reuse it. Clearing zongji and
            // yema makes show() recount. Label2 = "1" starts the results at the first page.
            this.ViewState["strsou"]=bumenstr;
            Label2.Text = "1";
            this.ViewState["zongji"]=null;
            this.ViewState["yema"]=null;
            show();
            // After show(), Label2 is "0" only when nothing matched. Otherwise the jump box may go
            // up to the page count held in Label1.
            if (Label2.Text == "0")
            {
                Button3.Enabled = false;
                RangeValidator1.MaximumValue = "1";

            }
            else
                RangeValidator1.MaximumValue = Label1.Text;
        }
        /// <summary>
        /// Rebuilds the district list from the comma-separated cityxia of the chosen province. It
        /// starts with an empty-value prompt, so Button1_Click skips the district filter until one
        /// is picked. If no city row matches, the old items stay.
        /// </summary>
        protected void DropDownList2_SelectedIndexChanged(object sender, EventArgs e)
        {
            DatabaseAccess db = new DatabaseAccess();
            System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from city where cityname='" + DropDownList2.SelectedValue + "' order by id desc ");
            if (sda.Read())
            {
                DropDownList5.Items.Clear();
                DropDownList5.Items.Add(new ListItem("请选择!", ""));
                string cityxia = sda["cityxia"].ToString().Trim();
                string[] cxsj = cityxia.Split(',');
                foreach (string cxlist in cxsj)
                {
                    DropDownList5.Items.Add(cxlist);
                }
            }
            sda.Close();
            db.close();
        }
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            // First page. All four links only set Label2 and rerun show() with the stored
            // condition.
            Label2.Text = "1";
            show();
        }
        protected void LinkButton2_Click(object sender, EventArgs e)
        {
            // Label2 holds the current page number as text. Previous and next step it by one.
            Label2.Text = Convert.ToString(Convert.ToInt32(Label2.Text) - 1);
            show();
        }
        protected void LinkButton3_Click(object sender, EventArgs e)
        {
            Label2.Text = Convert.ToString(Convert.ToInt32(Label2.Text) + 1);
            show();
        }
        protected void LinkButton4_Click(object sender, EventArgs e)
        {
            // Last page is the page count shown in Label1.
            Label2.Text = Label1.Text;
            show();
        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            // TextBox5 is copied only after the page validators pass. RangeValidator1's maximum
            // follows the page count.
            if (!Page.IsValid) return;
            Label2.Text = TextBox5.Text;
            show();
        }
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The first data key of the row is the customer id. The delete also requires tjren to
            // be the current user, so others' rows delete nothing and no alert appears. Clearing
            // the cached counts then makes show() recount and pull the page back if needed.
            string id = GridView1.DataKeys[e.RowIndex].Values[0].ToString();
            DatabaseAccess db = new DatabaseAccess();
            int i = db.Gettj("delete from customer where id=" + id + " and tjren='" + safe(Session["admin"].ToString()) + "'");
            db.close();
            if (i > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script>alert('删除成功！');</script>");
            }
            this.ViewState["zongji"] = null;
            this.ViewState["yema"] = null;
            show();
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Bound cell text is HTML-encoded, so cell 4 is decoded before comparing it with
                // the user name. The cell indexes depend on the grid's column order in the markup.
                if (HttpUtility.HtmlDecode(e.Row.Cells[4].Text) == Session["admin"].ToString())
                {
                    ((HyperLink)e.Row.FindControl("HyperLink1")).NavigateUrl = "customEdit.aspx?id=" + e.Row.Cells[0].Text;
                }
                else
                {
                    ((HyperLink)e.Row.FindControl("HyperLink1")).Enabled = false;
                    ((LinkButton)e.Row.FindControl("LinkButton5")).Enabled = false;

                    ((LinkButton)e.Row.FindControl("LinkButton5")).OnClientClick = "return false";
                    ((HyperLink)e.Row.FindControl("HyperLink1")).ForeColor = System.Drawing.Color.Black;
                    ((LinkButton)e.Row.FindControl("LinkButton5")).ForeColor = System.Drawing.Color.Black;
                }
            }

        }

        // 导出时GridView1在新页面的表单中呈现（Mono仍以本页校验）
        public override void VerifyRenderingInServerForm(Control control)
        {
        }

        /// <summary>
        /// Renders GridView1 inside a new page and form into a string and sends it as an Excel
        /// attachment named data.xls. The grid holds only the rows restored for the current page.
        /// Adding it to the new form moves it out of this page's control tree, and Response.End
        /// finishes the request.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e) 
        { 
            System.Text.StringBuilder sb = new System.Text.StringBuilder(); 
            System.IO.StringWriter sw = new System.IO.StringWriter(sb); 
            HtmlTextWriter htw = new HtmlTextWriter(sw); 
            Page page = new Page(); 
            HtmlForm form = new HtmlForm(); 
            // Turning these off keeps the detached render from writing the grid's view state or
            // needing this page's event validation data.
            GridView1.EnableViewState = false; 
            page.EnableEventValidation = false; 
            page.DesignerInitialize(); 
            page.Controls.Add(form); 
            form.Controls.Add(GridView1); 
            page.RenderControl(htw); 
            Response.Clear(); 
            Response.Buffer = true; 
            Response.ContentType = "application/vnd.ms-excel"; 
            Response.AddHeader("Content-Disposition", "attachment;filename=data.xls"); 
            Response.Charset = "UTF-8"; 
            Response.ContentEncoding = System.Text.Encoding.Default; 
            Response.Write(sb.ToString()); 
            Response.End(); 
        } 
    }
}
