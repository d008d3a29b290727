/*
 * Adds a customer for the signed-in user. First load fills four dropdowns from qita categories and
 * DropDownList4 from the city table. Choosing a city refills DropDownList5 from that row's cityxia
 * entries. Submitting inserts every field into customer with tjren set to the session user and, on
 * success, alerts and returns to Customers.aspx.
 */
using System;
using System.Data.OleDb;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace CustomerManagement
{
    public partial class Customers_Add1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirects to login.aspx and ends the response when there is no admin session value.
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                Response.End();
            }

            if (!Page.IsPostBack)
            {
                drop("客户来源", DropDownList1);
                drop("职位", DropDownList3);
                drop("客户类型", DropDownList6);
                drop("星级评定", DropDownList7);
                dropcity();
            }
        }

        private static string safe(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        /// <summary>
        /// Appends the name of each qita row in category nlei to the dropdown.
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
        /// Fills DropDownList4 with every cityname, highest id first.
        /// </summary>
        private void dropcity()
        {
            DatabaseAccess dbb = new DatabaseAccess();
            OleDbDataReader dr = dbb.GetdataReader("select * from city order by id desc ");
            while (dr.Read())
            {
                DropDownList4.Items.Add(dr["cityname"].ToString());
            }
            dr.Close();
            dbb.close();
        }

        /// <summary>
        /// 提交按钮
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            DatabaseAccess dbb=new DatabaseAccess();          
            // The column order and the value order must match: DropDownList4 goes into sheng and
            // DropDownList5 into dshi. tjren records the session user, which is what the Customers
            // list filters on.
            int s=dbb.Gettj("insert into customer(customName,dizhi,dianhua,fax,wz,email,lyuan,sheng,dshi,lianxiren,xiansheng,zhiwu,shouji,klei,xingp,youb,zhuy,content,tjren) values('"+safe(TextBox1.Text)+"','"+safe(TextBox2.Text)+"','"+safe(TextBox3.Text)+"','"+safe(TextBox4.Text)+"','"+safe(TextBox5.Text)+"','"
                +safe(TextBox6.Text)+"','"+safe(DropDownList1.SelectedValue)+"','"+safe(DropDownList4.SelectedValue)+"','"+safe(DropDownList5.SelectedValue)+"','"+safe(TextBox8.Text)+"','"+safe(DropDownList2.SelectedValue)+"','"+safe(DropDownList3.SelectedValue)+"','"+safe(TextBox9.Text)+"','"+safe(DropDownList6.SelectedValue)
                +"','"+safe(DropDownList7.SelectedValue)+"','"+safe(TextBox10.Text)+"','"+safe(TextBox11.Text)+"','"+safe(TextBox12.Text)+"','"+safe(Session["admin"].ToString())+"')");
            // On a positive result the script alerts and sends the browser back to Customers.aspx;
            // otherwise nothing is shown.
            if (s > 0)
            {
                ClientScript.RegisterStartupScript(this.GetType(), "message", "<script>alert('添加成功！');location.href='Customers.aspx';</script>");
            }
            dbb.close();
        }
        protected void DropDownList4_SelectedIndexChanged(object sender, EventArgs e)
        {
            DatabaseAccess dbb=new DatabaseAccess();
            // When no city row matches, DropDownList5 keeps its previous items.
            OleDbDataReader dr = dbb.GetdataReader("select * from city where cityname='" + safe(DropDownList4.SelectedValue)+"' order by id desc ");
            if (dr.Read())
            {
                DropDownList5.Items.Clear();
                // The placeholder has an empty value, unlike the entries taken from cityxia.
                DropDownList5.Items.Add(new ListItem("请选择!", ""));
                string cityxia = dr["cityxia"].ToString().Trim();
                // cityxia is split on commas, and each piece becomes one item.
                string[] cxsj = cityxia.Split(',');
                foreach (string cxlist in cxsj)
                {
                    DropDownList5.Items.Add(cxlist);
                }
            }
            dr.Close();
            dbb.close();
        }
    }
}
