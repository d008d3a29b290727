/*
 * Guards the menu page: with no Session["admin"] it writes an alert that sends the top window to
 * login.aspx, but Response.Write does not end the request, so the rest of the page still renders
 * behind the alert.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;

namespace CustomerManagement
{
    public class MenuPage : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlGenericControl items2_1;
        protected HtmlGenericControl items3_1;
        protected HtmlGenericControl items4_1;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                
            }
            
        }
    }
}
