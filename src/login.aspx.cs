/*
 * Runs a date check through a SOAP service keyed by the first company row's dianhua value, titles
 * the page from that row's comname, and on the image button click looks up usertab with the
 * trimmed name and password. An unlocked match stores the user's name and id in Session, which the
 * home and menu pages test before showing content; each click outcome answers with a client-side
 * alert script.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.OleDb;
using CustomerManagement.ServiceReke;


namespace CustomerManagement
{
    public class login1 : System.Web.UI.Page
    {
        protected HtmlForm admin;
        protected TextBox TextBox1;
        protected TextBox TextBox2;
        protected ImageButton ImageButton1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both checks run only on the first request, so clicking the login button does not
            // call the service again.
            if (!Page.IsPostBack)
            {
                yanzheng();
                banquan();
            }
        }
        private void banquan()
        {
            DatabaseAccess data = new DatabaseAccess();
            OleDbDataReader dr = data.GetdataReader("select top 1 * from company order by id");
            if (dr.Read())
            {

                this.Title = "客户管理系统登陆：" + dr["comname"].ToString();

            }
            dr.Close();
            data.close();
        }

        private void yanzheng()
        {
            DatabaseAccess data = new DatabaseAccess();
            OleDbDataReader dr = data.GetdataReader("select top 1 *  from company order by id");
            if (dr.Read())
            {
                kehuSoapClient aa = new kehuSoapClient();
                bool dd = aa.drku(dr["dianhua"].ToString());

                if (dd == true)
                {
                    string ssj = aa.drkusj(dr["dianhua"].ToString());
                    DateTime sj1 = Convert.ToDateTime(ssj);
                    TimeSpan s;
                    // Subtracting today's date at midnight, built by formatting Now as a short
                    // date and parsing it back, drops the time of day: if drkusj gives a date 3
                    // days ahead, s.Days is 3 and the page loads, and if it gives yesterday,
                    // s.Days is -1 and the alert fires.
                    s = sj1.Subtract(Convert.ToDateTime(DateTime.Now.ToShortDateString()));
                    if (s.Days >= 0)//未到试用期
                    {
                        return;
                    }
                    else
                    {
                        this.ClientScript.RegisterClientScriptBlock(this.GetType(), "tc", "<script language='javascript'>alert('试用时间到，如需长时间使用，请联系作者购买！');window.location.href='" + ConfigurationManager.ConnectionStrings["strurl"].ConnectionString + "';</script>");
                    }
                }
                else
                {

                    Response.Redirect("regin.aspx");
                }
            }
            else
            {
                Response.Redirect("regin.aspx");
            }
            dr.Close();
            data.close();

        }



        protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
        {
            DatabaseAccess data = new DatabaseAccess();
            OleDbDataReader dr = data.dl("select * from usertab where useName=@aname and usepass=@apwd", TextBox1.Text.Trim(), TextBox2.Text.Trim());
            if (dr.Read())
            {
                // An isou value of "0" blocks the login and sets no Session values, so the other
                // pages still treat the visitor as logged out.
                if (dr["isou"].ToString() == "0")
                {
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "tc", "<script language='javascript'>alert('此用户被锁定，请暂时不要登陆系统！');</script>");
                }
                else
                {
                    // The home and menu pages test the admin key, and logout clears both keys; the
                    // move to index.aspx happens in the browser only after the alert is dismissed.
                    Session["admin"] = dr["useName"].ToString();
                    Session["id"] = dr["id"].ToString();
                    this.ClientScript.RegisterClientScriptBlock(this.GetType(), "tc", "<script language='javascript'>alert('登陆成功！');window.location.href='index.aspx';</script>");

                }
            }
            else
            {
                this.ClientScript.RegisterClientScriptBlock(this.GetType(), "tc", "<script language='javascript'>alert('用户名或密码错误，请输入正确口令！');</script>");
            }
            dr.Close();
            data.close();
        }
    }
}
