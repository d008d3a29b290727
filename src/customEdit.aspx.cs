/*
 * Edit form for one customer row, chosen by the id query value. On the first load the lookup lists
 * are filled, then getDet reads the row and selects matching items. Button1 writes every field
 * back, but only where tjren is the session user, then redirects to lianxir.aspx. The province
 * list (DropDownList4) drives the district list (DropDownList5) from city.cityxia.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace CustomerManagement
{
    public partial class customEdit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Same session check as the other pages: alert, redirect the top window to login.aspx,
            // and end the response.
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }
            if (!Page.IsPostBack)
            {
                // The lists must be filled before getDet, because getDet selects items by finding
                // their text.
                drop("客户来源", DropDownList1); 
                drop("职位", DropDownList3);
                drop("客户类型", DropDownList6);
                drop("星级评定", DropDownList7);
                dropcity();
                getDet();
            }
        }
        #region 初始化
        /// <summary>
        /// Appends the name of each qita row of kind nlei to dl.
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
        private void dropcity()
        {
            DatabaseAccess db = new DatabaseAccess();
            System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from city order by id desc ");
            while (sda.Read())
            {
                DropDownList4.Items.Add(sda["cityname"].ToString());
            }
            sda.Close();
            db.close();
        }
        /// <summary>
        /// Unlike the search page's version, null becomes an empty string. Quotes are doubled for
        /// the SQL literal.
        /// </summary>
        private static string safe(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }
        /// <summary>
        /// Anything that int.TryParse rejects becomes "0". So "12abc" gives "0", while " 12" gives
        /// "12" because surrounding whitespace is allowed.
        /// </summary>
        private static string safeid(string s)
        {
            int id;
            return int.TryParse(s, out id) ? id.ToString() : "0";
        }
        private void getDet()
        {
            DatabaseAccess db = new DatabaseAccess();
            // If no row has this id, every control keeps its empty or default state.
            System.Data.OleDb.OleDbDataReader df = db.GetdataReader("select * from customer where id=" + safeid(Request["id"]));
            if (df.Read())
            {
                TextBox1.Text = df["customName"].ToString();
                TextBox2.Text = df["dizhi"].ToString();
                TextBox3.Text = df["dianhua"].ToString();
                TextBox4.Text = df["fax"].ToString();
                TextBox5.Text = df["wz"].ToString();
                TextBox6.Text = df["email"].ToString();
                // IndexOf returns -1 when the stored text is not in the list. Setting
                // SelectedIndex to -1 clears the selection.
                DropDownList1.SelectedIndex = DropDownList1.Items.IndexOf(DropDownList1.Items.FindByText(df["lyuan"].ToString()));
                DropDownList4.SelectedIndex = DropDownList4.Items.IndexOf(DropDownList4.Items.FindByText(df["sheng"].ToString()));
                if (DropDownList4.SelectedValue != "")
                {
                    // The districts are loaded here without the empty prompt item that
                    // DropDownList4_SelectedIndexChanged adds.
                    System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from city where cityname='" + DropDownList4.SelectedValue + "' order by id desc ");
                    if (sda.Read())
                    {
                        string cityxia = sda["cityxia"].ToString().Trim();
                        string[] cxsj = cityxia.Split(',');
                        foreach (string cxlist in cxsj)
                        {
                            DropDownList5.Items.Add(cxlist);
                        }
                    }
                    sda.Close();
                }
                DropDownList5.SelectedIndex = DropDownList5.Items.IndexOf(DropDownList5.Items.FindByText(df["dshi"].ToString()));
                TextBox8.Text = df["lianxiren"].ToString();
                // DropDownList2 is not filled by this class, so its items come from the markup.
                DropDownList2.SelectedIndex = DropDownList2.Items.IndexOf(DropDownList2.Items.FindByText(df["xiansheng"].ToString()));
                DropDownList3.SelectedIndex = DropDownList3.Items.IndexOf(DropDownList3.Items.FindByText(df["zhiwu"].ToString()));
                TextBox9.Text = df["shouji"].ToString();
                DropDownList6.SelectedIndex = DropDownList6.Items.IndexOf(DropDownList6.Items.FindByText(df["klei"].ToString()));
                DropDownList7.SelectedIndex = DropDownList7.Items.IndexOf(DropDownList7.Items.FindByText(df["xingp"].ToString()));
                TextBox10.Text = df["youb"].ToString();
                TextBox11.Text = df["zhuy"].ToString();
                TextBox12.Text = df["content"].ToString();           
            }
            df.Close();
            db.close();
        }
        #endregion

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Every column is rewritten from the controls. The where clause needs both the id and
            // tjren equal to the session user, so another user's record updates 0 rows and shows
            // the failure alert.
            string str = "update customer set customName='" + safe(TextBox1.Text) + "',dizhi='" + safe(TextBox2.Text) + "',dianhua='" + safe(TextBox3.Text) + "',fax='" + safe(TextBox4.Text) + "',wz='" + safe(TextBox5.Text) + "',email='" + safe(TextBox6.Text) + "',lyuan='" + safe(DropDownList1.SelectedValue) + "',sheng='" + safe(DropDownList4.SelectedValue) + "',dshi='" + safe(DropDownList5.SelectedValue) + "',lianxiren='" + safe(TextBox8.Text) + "',xiansheng='" + safe(DropDownList2.SelectedValue) + "',zhiwu='" + safe(DropDownList3.SelectedValue) + "',shouji='" + safe(TextBox9.Text) + "', klei='" + safe(DropDownList6.SelectedValue) + "',xingp='" + safe(DropDownList7.SelectedValue) + "',youb='" + safe(TextBox10.Text) + "',zhuy='" + safe(TextBox11.Text) + "',content='" + safe(TextBox12.Text) + "' where id=" + safeid(Request["id"]) + " and tjren='" + safe(Session["admin"].ToString()) + "'";
            DatabaseAccess db = new DatabaseAccess();
            try
            {
                int i = db.Gettj(str);
                if (i > 0)
                {
                    // On success the alert redirects to lianxir.aspx with the same id.
                    ClientScript.RegisterClientScriptBlock(this.GetType(), "message", "<script>alert('修改成功！');window.location.href='lianxir.aspx?id=" + safeid(Request["id"]) + "';</script>");
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "message", "<script>alert('操作失败！请重新操作');</script>");
                }
            }
            catch
            {
                // Any exception from the update shows a generic alert. db.close still runs
                // afterwards.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "message", "<script>alert('系统出现异常，请重新操作！');</script>");
            }
            db.close();
        }
        protected void DropDownList5_SelectedIndexChanged(object sender, EventArgs e)
        {
            DatabaseAccess db = new DatabaseAccess();
            // Re-reads the districts of the chosen province and adds only names missing from the
            // list. Existing items and the current selection stay. The loop adds from every
            // matching city row.
            System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from city where cityname='" + DropDownList4.SelectedValue + "' order by id desc ");
            while (sda.Read())
            {
                foreach (string cxlist in sda["cityxia"].ToString().Trim().Split(','))
                {
                    if (DropDownList5.Items.FindByText(cxlist) == null) DropDownList5.Items.Add(cxlist);
                }
            }
            sda.Close();
            db.close();
        }
        protected void DropDownList4_SelectedIndexChanged(object sender, EventArgs e)
        {
            DatabaseAccess db = new DatabaseAccess();
            // An empty province leaves the district list as it is. Otherwise the list is rebuilt
            // with an empty-value prompt first.
            if (DropDownList4.SelectedValue != "")
            {
                System.Data.OleDb.OleDbDataReader sda = db.GetdataReader("select * from city where cityname='" + DropDownList4.SelectedValue + "' order by id desc ");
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
            }
            db.close();
        }
    }
}
