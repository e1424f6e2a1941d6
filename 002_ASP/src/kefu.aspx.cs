/*
 * Lists kefu rows one page at a time, newest Addtime first, for a logged-in administrator, and
 * deletes the rows ticked in the grid. ProcedurePage counts the rows, switches between the
 * empty-state row and the grid, and loads only the current page. The pager and delete handlers
 * call it again afterwards, so the grid matches the table after every change.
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

public partial class admin_5_kefu : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(),this.Page);        
        if (!IsPostBack)
        {
            ProcedurePage();//加载客服信息
            btn_del.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的记录吗？')");
        }
    }
    private void ProcedurePage()
    {
        //====================================分页程序==============================================
        Pager1.RecordCount = DB.Query("select id from kefu where 1=1" ).Tables[0].Rows.Count;	//记录数
        // An empty table hides the grid and disables delete, so no delete can be posted with
        // nothing to select.
        if (Pager1.RecordCount <= 0)
        {
            nodata1.Visible = true;
            data1.Visible = false;
            btn_del.Enabled = false;
        }
        else
        {
            string Sql = "select * from kefu where 1=1 order by Addtime Desc";
            SqlDataAdapter Da = new SqlDataAdapter(Sql, DB.connectionString);
            DataSet Ds = new DataSet();
            // With PageSize 15 on page 2, Fill skips 15 rows and loads rows 16 to 30; "pic" is
            // only the DataSet key read back on the next line.
            Da.Fill(Ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "pic");
            data1.DataSource = Ds.Tables["pic"];
            data1.DataBind();
            nodata1.Visible = false;
            data1.Visible = true; ;
            btn_del.Enabled = true;
        }
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    /**删除**/
    protected void LinkButton1_Click(object sender, System.EventArgs e)
    {
        foreach (DataGridItem DGI in data1.Items)
        {
            CheckBox ck = (CheckBox)DGI.FindControl("CheckBox1");
            if (ck.Checked == true)
            {
                string id = "";
                // Each checked row is deleted separately; a non-numeric first cell makes
                // Convert.ToInt32 throw before any statement for that row runs.
                id += Convert.ToInt32(DGI.Cells[0].Text) + ",";
                id = id.Substring(0, id.Length - 1);
                DB.ExecuteSql("delete from kefu where id=" + id);
            }
        }
        ProcedurePage();
    }
    protected void data1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex >= 0)
        {
            // Only data rows reach here; a third cell of "0" gets the first label, and any other
            // value gets the second.
            if (e.Item.Cells[2].Text.Trim() == "0")
            {
                e.Item.Cells[2].Text = "QQ";
            }
            else {
                e.Item.Cells[2].Text = "阿里旺旺";
            }
        }
    }

    #region 成员页属性声明区

    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.Button btn_del;
    #endregion
}
