/*
 * Lets the user stored in Session["admin"] list, add, edit and delete their own yuyue rows, each
 * joined to a customer row. Page_Load fills DropDownList1 from qita, sets the page number to 1 and
 * calls show(). show() builds the filtered query and hands it, together with the paging labels,
 * link buttons and grid, to showfypage. Every paging handler writes a page number into Label17 and
 * then calls show() again. Button3 inserts or updates depending on its own text. The id of the row
 * being edited travels from GridView1_RowCommand to Button3_Click in ViewState["id"], and Button2
 * shows and hides the Panel2 form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;


namespace CustomerManagement
{
    public class AppointmentPage : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Button Button2;
        protected HyperLink HyperLink2;
        protected Panel Panel2;
        protected Label Label18;
        protected TextBox TextBox1;
        protected Button Button4;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox TextBox2;
        protected Button Button5;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected Calendar Calendar1;
        protected DropDownList DropDownList1;
        protected RequiredFieldValidator RequiredFieldValidator5;
        protected TextBox TextBox3;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected RangeValidator RangeValidator1;
        protected TextBox TextBox4;
        protected Button Button3;
        protected Panel Panel3;
        protected GridView GridView1;
        protected Label Label15;
        protected Label Label16;
        protected Label Label17;
        protected LinkButton LinkButton1;
        protected LinkButton LinkButton2;
        protected LinkButton LinkButton3;
        protected LinkButton LinkButton4;
        protected TextBox TextBox5;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected RangeValidator RangeValidator2;
        protected Button Button6;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                // Ending the response here stops the rest of the page lifecycle, so no event
                // handler or rendering follows the redirect script.
                Response.End();
            }
            else
            {
                if (!(Page.IsPostBack))
                {
                    drop("预约类型", DropDownList1);
                    // Label17 holds the current page number as text, and show() reads it.
                    Label17.Text = "1";
                    show();
                    // The maximum follows the value show() left in Label16 but never drops below
                    // 1: "0" becomes "1", while "5" stays "5".
                    if (Label16.Text == "0")
                    {
                        RangeValidator2.MaximumValue = "1";
                    }
                    else
                    {
                        RangeValidator2.MaximumValue = Label16.Text;
                    }
                }
            }
        }
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, for example
        /// O'Brien becomes O''Brien. A null input stays null, and null concatenates as empty text.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Appends the name of every qita row whose namelei equals nlei. The list is not cleared
        /// first, so this is only called on the first non-postback load.
        /// </summary>
        private void drop(string nlei, System.Web.UI.WebControls.DropDownList dl)
        {
            DatabaseAccess data = new DatabaseAccess();
            System.Data.OleDb.OleDbDataReader rd = data.GetdataReader("select * from qita where namelei='" + SqlText(nlei) + "'");
            while (rd.Read())
            {
                dl.Items.Add(rd["name"].ToString());
            }
            rd.Close();
            data.close();
        }

        private void show()
        {

            // Joins on int(a.gongsi)=b.id and keeps rows with biaoshi 'gs' that belong to the
            // current user and fall due today or later. The date test compares yyyy-mm-dd strings;
            // Format uses lowercase mm for the month, while .NET needs MM.
            String sql = "SELECT a.id as id, a.yulei, a.yusj, a.txri, a.yyren,a.content, a.gongsi,a.biaoshi,a.sj, b.id AS bid, b.customName AS bname FROM yuyue AS a, customer AS b WHERE int(a.gongsi)=b.id and a.biaoshi='gs' and yyren='" + SqlText(Session["admin"].ToString()) + "' and Format(yusj,'yyyy-mm-dd')>='" + DateTime.Now.ToString("yyyy-MM-dd") + "' ORDER BY yusj,a.id DESC";
            DatabaseAccess data = new DatabaseAccess();
            // 12 is passed as the page size; the current page goes in through Label17.
            data.showfypage(sql, Label16, Label17, Label15, LinkButton1, LinkButton2, LinkButton3, LinkButton4, GridView1, 12);
            data.close();
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            DateTime d1 = Convert.ToDateTime(TextBox2.Text);    //预约日期
            // Round-tripping through the short date string gives today at midnight, so d3.Days
            // counts whole calendar days.
            DateTime d2 = Convert.ToDateTime(DateTime.Now.ToShortDateString());   //当前日期
            TimeSpan d3 = d1.Subtract(d2);    //相差天数
            // Saving needs strictly more days left than TextBox3's reminder count: 10 days ahead
            // with a reminder of 3 passes, while a reminder of 10 fails.
            if (d3.Days > int.Parse(TextBox3.Text))   //比较天数
            {
                DatabaseAccess data = new DatabaseAccess();
                string sql;
                int o;
                // The add text is Button3's default; GridView1_RowCommand switches it to "更新" for
                // edits.
                if (Button3.Text == "添加")
                {
                    // gongsi comes from the query-string id, and biaoshi is fixed to 'gs' so that
                    // show() will list the new row.
                    sql = "insert into yuyue(yulei,content,yusj,txri,yyren,gongsi,biaoshi) values('" + SqlText(DropDownList1.SelectedValue) + "','" + SqlText(TextBox4.Text) + "','" + SqlText(TextBox2.Text) + "','" + SqlText(TextBox3.Text) + "','" + SqlText(Session["admin"].ToString()) + "','" + SqlText(Request["id"]) + "','gs')";
                    o = data.Gettj(sql);
                    if (o > 0)
                    {
                        ClientScript.RegisterStartupScript(GetType(), "message", "<script>alert('添加成功！');</script>");
                    }
                }
                else
                {
                    // Requires GridView1_RowCommand to have stored ViewState["id"] earlier on this
                    // page.
                    sql = "update yuyue set yulei='" + SqlText(DropDownList1.SelectedValue) + "',content='" + SqlText(TextBox4.Text) + "',yusj='" + SqlText(TextBox2.Text) + "',txri='" + SqlText(TextBox3.Text) + "' where id=" + this.ViewState["id"].ToString();
                    o = data.Gettj(sql);
                    if (o > 0)
                    {
                        ClientScript.RegisterStartupScript(GetType(), "message", "<script>alert('更新成功！');</script>");
                    }
                }
                data.close();
                Panel2.Visible = false;
                Button2.Visible = false;
                // A page number of 0 is replaced by 1 before the list is reloaded.
                if (Label17.Text == "0")
                {
                    Label17.Text = "1";
                }
                show();
                Button2.Text = "添加预约";
            }
            else
            {
                // Reached when the day difference is at most the reminder count. A negative
                // difference means a past date; anything else, including 0 days with a reminder of
                // 0, gets the reminder message.
                if (d3.Days < 0)   //预约日期应大于当前日期！
                {
                    ClientScript.RegisterStartupScript(GetType(), "message", "<script>alert('预约日期应大于当前日期！');</script>");
                    TextBox2.Focus();
                }
                else
                {
                    ClientScript.RegisterStartupScript(GetType(), "message", "<script>alert('提醒天数应小于预约日期！');</script>");
                    TextBox3.Focus();
                }
            }
        }
        protected void LinkButton1_Click(object sender, EventArgs e)
        {
            Label17.Text = "1";
            show();
        }
        protected void LinkButton2_Click(object sender, EventArgs e)
        {
            // No lower bound is checked here; Label17 is simply decremented before show() runs.
            Label17.Text = System.Convert.ToString(System.Convert.ToInt32(Label17.Text) - 1);
            show();
        }
        protected void LinkButton3_Click(object sender, EventArgs e)
        {
            Label17.Text = System.Convert.ToString(System.Convert.ToInt32(Label17.Text) + 1);
            show();
        }
        protected void LinkButton4_Click(object sender, EventArgs e)
        {
            // Label16 supplies the last page number.
            Label17.Text = Label16.Text;
            show();
        }
        protected void Button4_Click(object sender, EventArgs e)
        {
            Response.Redirect("Customers.aspx?name=yuyue");
        }
        protected void GridView1_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            Button2.Visible = false;
            Panel2.Visible = false;
            // Takes the first data key value of the clicked row as the yuyue id.
            string strID = GridView1.DataKeys[e.RowIndex].Values[0].ToString();
            DatabaseAccess data = new DatabaseAccess();
            int i = data.Gettj("delete from yuyue where id=" + strID);
            data.close();
            if (i > 0)
            {
                ClientScript.RegisterStartupScript(GetType(), "message", "<script>alert('删除成功！');</script>");
            }
            show();
        }
        protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            Button2.Text = "取消修改";
            Button2.Visible = true;
            if (e.CommandName == "Increase")
            {
                // The command source's parent is the table cell, and the cell's parent is the row.
                GridViewRow gdRow = (GridViewRow)((LinkButton)e.CommandSource).Parent.Parent;
                int ID = System.Convert.ToInt32(GridView1.DataKeys[gdRow.RowIndex].Value);
                DatabaseAccess data = new DatabaseAccess();
                // a.id and b.id are both selected without aliases, which is why a.id is later read
                // by its qualified name.
                OleDbDataReader reader = data.GetdataReader("select a.id, a.yulei, a.yusj, a.txri, a.yyren,a.content, a.gongsi,a.sj, b.id, b.customName as bname from yuyue as a,customer AS b   where int(a.gongsi)=b.id and a.id=" + ID);
                if (reader.Read())
                {
                    Label18.Text = "预约修改";
                    DropDownList1.ClearSelection();
                    TextBox1.Text = reader["bname"].ToString();
                    TextBox2.Text = reader["yusj"].ToString();
                    TextBox3.Text = reader["txri"].ToString();
                    // FindByText returns null when the stored yulei is not among the list items,
                    // and setting Selected on it would then throw.
                    DropDownList1.Items.FindByText(reader["yulei"].ToString()).Selected = true;
                    TextBox4.Text = reader["content"].ToString();
                    Button3.Text = "更新";
                    this.ViewState["id"] = reader["a.id"].ToString();
                }
                reader.Close();
                data.close();
                Panel2.Visible = true;
            }
        }
        protected void Button5_Click(object sender, EventArgs e)
        {
            if (Calendar1.Visible)
            {
                Calendar1.Visible = false;
            }
            else
            {
                // Absolute positioning lets the calendar overlay the form instead of pushing it
                // down.
                Calendar1.Attributes.Add("style", "POSITION: absolute");
                Calendar1.Visible = true;
            }
        }
        protected void Calendar1_SelectionChanged(object sender, EventArgs e)
        {
            // The short date string follows the current culture, the same one Convert.ToDateTime
            // uses in Button3_Click.
            TextBox2.Text = Calendar1.SelectedDate.ToShortDateString();
            Calendar1.Visible = false;
        }
        protected void Button6_Click(object sender, EventArgs e)
        {
            // Jumps to the page number typed into TextBox5.
            Label17.Text = TextBox5.Text;
            show();
        }
        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Compares the HTML-decoded third cell with the session user. In rows owned by someone
            // else, the row's own LinkButton1 and LinkButton2, which are separate from the pager
            // buttons with the same IDs, are disabled and drawn black, and returning false on the
            // client stops LinkButton2 from posting back.
            if (e.Row.RowType == DataControlRowType.DataRow && HttpUtility.HtmlDecode(e.Row.Cells[2].Text) != Session["admin"].ToString())
            {
                ((LinkButton)e.Row.FindControl("LinkButton1")).Enabled = false;
                ((LinkButton)e.Row.FindControl("LinkButton2")).Enabled = false;
                ((LinkButton)e.Row.FindControl("LinkButton2")).OnClientClick = "return false";
                ((LinkButton)e.Row.FindControl("LinkButton1")).ForeColor = System.Drawing.Color.Black ;
                ((LinkButton)e.Row.FindControl("LinkButton2")).ForeColor = System.Drawing.Color.Black ;
            }
        }
        /// <summary>
        /// The first click opens Panel2. When the button already reads "取消修改", another click hides
        /// both the panel and the button, and any other text while the panel is open does nothing.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            if (Panel2.Visible == false)
            {
                Panel2.Visible = true;
                Button2.Text = "取消修改";
            }
            else
            {
                if (Button2.Text == "取消修改")
                {
                    Panel2.Visible = false;
                    Button2.Visible = false;
                }
            }
        }
    }
}
