/*
 * Admin list of rows in the tc table, newest id first, paged by Pager1, with Button1 deleting the
 * checked rows. ProcedurePage counts the rows, loads only the current page and runs again after
 * paging or deleting.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class admin_shop_taomanage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            ProcedurePage();
            Button1.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的套餐吗？')");
        }

    }
    private void ProcedurePage()
    {
        // The count loads all tc rows just to read their number; zero hides the grid and disables
        // Button1.
        Pager1.RecordCount = DB.Query("select * from tc").Tables[0].Rows.Count;
        if (Pager1.RecordCount > 0)
        {
            string sql = "select * from tc order by id desc";
            SqlDataAdapter sda = new SqlDataAdapter(sql, DB.connectionString);
            DataSet ds = new DataSet();
            // Page 2 with PageSize 20 skips 20 rows and loads the next 20 into the "tc" table.
            sda.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "tc");
            data1.DataSource = ds.Tables["tc"];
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
    protected void Pager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // data1.Items holds only the rows on the current page, and each checked row is deleted
        // with its own statement.
        foreach (DataGridItem dgi in data1.Items)
        {
            CheckBox ch = (CheckBox)dgi.FindControl("CheckBox1");
            if (ch.Checked)
            {
                string ids = "";
                // Cells[0] must contain the integer id; the comma added here is cut off again,
                // leaving one id.
                ids = ids + Convert.ToInt32(dgi.Cells[0].Text) + ",";
                ids = ids.Substring(0, ids.Length - 1);
                DB.ExecuteSql("delete from tc where id=" + ids);
            }
        }
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.Button Button1;
    #endregion
}
