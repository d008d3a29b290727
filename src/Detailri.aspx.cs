/*
 * Shows one rizhi record chosen by the id query value, under a heading picked by the type query
 * value. After the session check, show runs on first load and fills labels with the title, an
 * optional attachment link and the content.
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
    public partial class Detailri : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Without an admin session value the script is written and Page_Load returns, so show
            // is skipped but the page still renders.
            if (Session["admin"] == null)
            {
                Response.Write("<script language='javascript'>alert('登录超时');top.location.href='login.aspx';</script>");
                return;
            }
            if (!Page.IsPostBack)
            {
                show();
            }
        }

        private void show()
        {
            string sql="";
            // The types rizhi and wenjian get their own headings; any other or missing value gets
            // the third.
            if (Request["type"] == "rizhi")
            {
                Label1.Text = "我的日志";
            }
            else if (Request["type"] == "wenjian")
            {
                Label1.Text = "我的文件";
            }
            else
            {
                Label1.Text = "公司动态";
            }
            int id;
            // A missing or non-numeric id leaves id at 0, and the query still runs with id=0.
            int.TryParse(Request["id"], out id);
            sql = "select * from rizhi where id=" + id;
            DatabaseAccess dbb = new DatabaseAccess();
            OleDbDataReader dr = dbb.GetdataReader(sql);
            // When no row matches, the labels keep their markup values.
            if (dr.Read())
            {
                // The title and the attachment name are HTML-encoded; the attachment is also
                // URL-path encoded inside the href.
                this.Label2.Text = HttpUtility.HtmlEncode(dr["title"].ToString());
                if (dr["fujian"].ToString() != "")
                {
                    // Label3 is shown only when fujian is non-empty.
                    if (!Label3.Visible)
                    {
                        Label3.Visible = true;
                    }
                    string fujian = dr["fujian"].ToString();
                    Label3.Text = "有附件：<a target=\"_blank\" href=\"upImg/" + HttpUtility.HtmlAttributeEncode(HttpUtility.UrlPathEncode(fujian)) + "\">" + HttpUtility.HtmlEncode(fujian) + "</a>";
                }
                else
                {
                    Label3.Visible = false;
                }
                Label4.Text = dr["content"].ToString();
            }
            dr.Close();
            dbb.close();
        }
    }
}
