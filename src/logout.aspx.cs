/*
 * Clears the Session admin and id keys that the home and menu pages check, then alerts and sends
 * the top-level window, not just the current frame, to login.aspx.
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
    public class logout : System.Web.UI.Page
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["admin"] = null;
            Session["id"] = null;
            this.ClientScript.RegisterClientScriptBlock(this.GetType(), "tc", "<script language='javascript'>alert('注销成功！');window.top.location.href='login.aspx';</script>");
        }
    }
}
