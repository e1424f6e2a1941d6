/*
 * Paged list of administrators in gl, newest AddTime first, with the AspNetPager for navigation.
 * ProcedurePage counts the rows for the pager, then fills only the current page's slice into the
 * DataGrid. ItemDataBound turns the role code into a label, writes the edit link and adds a delete
 * confirmation. The delete command removes a row by the id in its first cell and redraws the page.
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
using Wuqi.Webdiyer;
public partial class admin_system_umanage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(),this.Page);
        if (!IsPostBack)
        {  
            ProcedurePage();
        }
    }
  private void ProcedurePage()
    {
        // Every id is read, but only the row count is used.
        Pager1.RecordCount = DB.Query("select id from gl").Tables[0].Rows.Count;
		string Sql="select * from gl order by AddTime desc";
        SqlDataAdapter Da = new SqlDataAdapter(Sql, DB.connectionString);
        DataSet Ds = new DataSet();
        // Fill skips PageSize*(CurrentPageIndex-1) records and keeps the next PageSize. Example:
        // page 3 with size 10 shows records 20 to 29.
        Da.Fill(Ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "gl");
        data1.DataSource = Ds.Tables["gl"];
        data1.DataBind();
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        // The pager does not move itself, so setting the index before the rebind is what changes
        // the page.
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    protected void data1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer items have ItemIndex -1, so only data rows are changed.
        if (e.Item.ItemIndex >= 0)
        {
            LinkButton b = (LinkButton)e.Item.Cells[7].Controls[0];
            b.Attributes.Add("onclick", "javascript:return confirm('确定删除" + e.Item.Cells[1].Text + "?');");
            if (e.Item.Cells[6].Text.Trim() == "1")
            {
                e.Item.Cells[6].Text =  "超级管理员";
                e.Item.Cells[8].Text = "<a href=\"uEdit.aspx?Id=" + e.Item.Cells[0].Text + "\"><img src='../Images/edit.gif' border='0'></a>";
            }
            else
            {
                e.Item.Cells[6].Text = "普通管理员";
                e.Item.Cells[8].Text = "<a href=\"uEdit.aspx?Id=" + e.Item.Cells[0].Text + "\"><img src='../Images/edit.gif' border='0'></a>";
            }
            // The row with id 1 loses its delete link, so that administrator cannot be deleted
            // from this list.
            if (e.Item.Cells[0].Text.Trim() == "1")
            { e.Item.Cells[7].Text = ""; }
        }
    }
    protected void data1_DeleteCommand(object source, DataGridCommandEventArgs e)
    {
        //执行删除操作 
        string Sql = "delete from gl where id=" + e.Item.Cells[0].Text.Trim();
        DB.ExecuteSql(Sql);
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    #endregion
}
