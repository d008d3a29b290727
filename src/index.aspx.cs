/*
 * Sets the page title from the company table, but only for a request that has an "admin" session
 * value and is not a postback. Without that session value it writes a script that shows an alert
 * and sends the top window to login.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.OleDb;
namespace CustomerManagement
{
    public class index1 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
            }
            else
            {
                if (!(Page.IsPostBack))
                {
                    banquan();
                }
            }
        }
        private void banquan()
        {
            DatabaseAccess data = new DatabaseAccess();
            // "top 1" with "order by id" picks the row with the lowest id. If the table is empty,
            // Read() returns false and the title keeps whatever the markup set.
            OleDbDataReader reader = data.GetdataReader("select top 1 * from company order by id");
            if (reader.Read())
            {
                Title = "客户管理：" + reader["comname"].ToString();
            }
            reader.Close();
            data.close();
        }
    }
}
