/*
 * Runs SQL text on one OleDb connection that the constructor opens from the "constr" connection
 * string and that stays open until close. Queries return readers, scalars or row counts straight
 * from that connection. showfypage loads every row and lets PagedDataSource cut out the page,
 * while showdafenye relies on its SQL returning only the current page's rows. Both end by having
 * fenye set the navigation buttons.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Web.UI.WebControls;

namespace CustomerManagement
{
    public class DatabaseAccess
    {
        private OleDbConnection conn;

        public DatabaseAccess()
        {
            conn = new OleDbConnection(ConfigurationManager.ConnectionStrings["constr"].ConnectionString);
            // Every instance holds an open connection from here on, so callers must call close
            // when they are done.
            conn.Open();
        }

        public OleDbDataReader GetdataReader(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// 登陆验证
        /// </summary>
        public OleDbDataReader dl(string sql, string name, string pwd)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            // OleDb binds parameters by position, not by name, so the SQL must place the name
            // placeholder before the password one.
            cmd.Parameters.AddWithValue("@aname", name);
            cmd.Parameters.AddWithValue("@apwd", pwd);
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// 记录总数
        /// </summary>
        public int zongji(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            return Convert.ToInt32(cmd.ExecuteScalar());
        }

        /// <summary>
        /// 执行添加、修改、删除，返回影响的行数
        /// </summary>
        public int Gettj(string sql)
        {
            OleDbCommand cmd = new OleDbCommand(sql, conn);
            return cmd.ExecuteNonQuery();
        }

        public void close()
        {
            conn.Close();
        }

        private DataTable GetTable(string sql)
        {
            DataSet ds = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter(sql, conn);
            da.Fill(ds);
            return ds.Tables[0];
        }

        private void fenye(int yeshu, int yema, LinkButton first, LinkButton prev, LinkButton next, LinkButton last)
        {
            first.Enabled = yeshu > 1;
            prev.Enabled = yeshu > 1;
            next.Enabled = yeshu < yema;
            last.Enabled = yeshu < yema;
        }

        /// <summary>
        /// 分页：取出全部记录，显示当前页
        /// </summary>
        public void showfypage(string sql, Label pageCount, Label currentPage, Label recordCount, LinkButton first, LinkButton prev, LinkButton next, LinkButton last, GridView grid, int pageSize)
        {
            DataTable dt = GetTable(sql);
            // Ceiling division: 11 rows at 10 a page give (11 + 9) / 10 = 2 pages, and no rows
            // give 0.
            int yema = (dt.Rows.Count + pageSize - 1) / pageSize;
            int yeshu = 0;
            int.TryParse(currentPage.Text, out yeshu);
            // Clamps the page read from the label. With 2 pages, 3 becomes 2, and 0 or unparsable
            // text becomes 1. With no rows it becomes 0, and the index below is still 0.
            yeshu = Math.Max(Math.Min(yeshu, yema), yema > 0 ? 1 : 0);
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dt.DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = pageSize;
            pds.CurrentPageIndex = Math.Max(yeshu - 1, 0);
            grid.DataSource = pds;
            grid.DataBind();
            pageCount.Text = yema.ToString();
            // Writing the clamped page back lets the next postback start from a page that exists.
            currentPage.Text = yeshu.ToString();
            recordCount.Text = dt.Rows.Count.ToString();
            fenye(yeshu, yema, first, prev, next, last);
        }

        /// <summary>
        /// 分页：第一页用sqlFirstPage，其后各页用sqlOtherPages
        /// </summary>
        public void showdafenye(Label currentPage, LinkButton first, LinkButton prev, LinkButton next, LinkButton last, GridView grid, Button goButton, int pageCount, string sqlFirstPage, string sqlOtherPages)
        {
            // The label must hold a number, since int.Parse throws otherwise, and nothing clamps
            // it against pageCount.
            int yeshu = int.Parse(currentPage.Text);
            grid.DataSource = GetTable(yeshu > 1 ? sqlOtherPages : sqlFirstPage);
            grid.DataBind();
            fenye(yeshu, pageCount, first, prev, next, last);
            goButton.Enabled = pageCount > 1;
        }
    }
}
