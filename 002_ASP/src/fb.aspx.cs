/*
 * Lists rows of the fb table for a logged-in administrator, one page at a time, with an optional
 * text search and a bulk delete of ticked rows. ProcedurePage rebuilds the filter kept in
 * LAB_WHERE, counts the matches and fills only the current page. The first load, the pager, the
 * search button and the delete button all end by calling it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;
using System.Data.SqlClient;
using System.Data.OleDb;    //access
using System.Data.Odbc;     //mysql

public partial class admin_news_fb : System.Web.UI.Page
{
    protected void Page_Load(object sender, System.EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);	//检查管理员是否登陆
        if (!IsPostBack)
        {
            ProcedurePage();
            Button1.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的记录吗？')");//删除的时候要警告
        }
    }
    //分页部分
    private void ProcedurePage()
    {
        // The search text is matched against both s_mc and s_details. The fixed "where 1=1" below
        // lets this optional clause always start with "and".
        if (STR.GetText(s_mc.Text) + "a" != "a")
        {
            LAB_WHERE.Text = " and (s_mc like '%" + STR.GetText(s_mc.Text) + "%' or s_details like '%" + STR.GetText(s_mc.Text) + "%')";//
        }
        else
        {
            LAB_WHERE.Text = "";
        }
        // The total is counted first so the pager knows how many pages exist. An empty result
        // shows nodata1 and disables the delete button instead of showing the grid.
        Pager1.RecordCount = DB.Query("select ID from fb where 1=1" + LAB_WHERE.Text).Tables[0].Rows.Count;
        if (Pager1.RecordCount > 0)
        {
            String strSql = "select * from fb where 1=1" + LAB_WHERE.Text + " order by id Desc";
            SqlDataAdapter _adapter = new SqlDataAdapter(strSql, DB.connectionString);
            DataSet _ds = new DataSet();

            // Page indexes start at 1. With a PageSize of 20, page 3 skips 40 rows and keeps the
            // next 20 in the table "fb".
            _adapter.Fill(_ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "fb");
            data1.DataSource = _ds.Tables["fb"];
            data1.DataBind();

            nodata1.Visible = false;
            data1.Visible = true;
            Button1.Enabled = true;
        }
        else
        {
            nodata1.Visible = true;
            data1.Visible = false;
            Button1.Enabled = false;
        }
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }

    protected void Button1_Click(object sender, System.EventArgs e)
    {
        foreach (DataGridItem Item in data1.Items)
        {
            CheckBox cb = (CheckBox)Item.FindControl("CheckBox1");
            if (cb.Checked == true)
            {
                string strid = "";
                // Cell 0 holds the row id, and Convert.ToInt32 throws when it is not a whole
                // number. The trailing comma is removed again before the id is used.
                strid = strid + System.Convert.ToInt32(Item.Cells[0].Text) + ",";
                strid = strid.Substring(0, strid.Length - 1);
                DB.ExecuteSql("delete from fb where id=" + strid);
            }
        }
        // Reloading after the deletes refreshes the count, the pager and the grid.
        ProcedurePage();
    }
    protected void btn_search_Click(object sender, System.EventArgs e)
    {
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.Label LAB_WHERE;
    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.Button Button1;
    #endregion
}
