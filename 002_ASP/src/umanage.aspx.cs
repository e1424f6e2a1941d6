/*
 * Admin page that lists members joined with their level name, filters them by a chosen column
 * containing a keyword, and pages them with AspNetPager. Checked rows can be deleted or approved.
 * ProcedurePage rebuilds the where clause, counts matches, loads the current page, and switches
 * between the grid and the empty row while enabling or disabling both buttons. Every handler ends
 * by calling it, so the list reflects each change.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Wuqi.Webdiyer;

public partial class admin_shop_umanage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check runs on every request, postbacks included, before any button or pager
        // handler.
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(),this.Page);
        if (!IsPostBack)
        {
            this.ProcedurePage();
            // Returning false from confirm cancels the click, so the delete and approve handlers
            // run only after the admin agrees.
            Button2.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的会员吗？')");
            Button3.Attributes.Add("onclick", "return confirm('您确定要让所有选中的会员通过审核吗？')");
        }
    }
    private void ProcedurePage()
    {
        // The clause is kept in a Label so that paging and the bulk buttons reuse the same filter.
        // Single quotes in the keyword are doubled, so O'Neil becomes O''Neil inside the like
        // pattern.
        LAB_WHERE.Text=dropAddPurview.SelectedValue+" like '%"+txtkey.Text.Replace("'", "''")+"%'";
        Pager1.RecordCount = DB.Query("select u.id from u,ul where u.ul=ul.id and " + LAB_WHERE.Text).Tables[0].Rows.Count;
        if (Pager1.RecordCount <= 0)
        {
            nodata1.Visible = true;
            data1.Visible = false;
            this.Button2.Enabled = false; 
            this.Button3.Enabled = false; 
            return;
        }
        String selectCmd = "select u.*,ul.name as uname from u,ul where u.ul=ul.id and " + LAB_WHERE.Text + " order by u.id desc";
        SqlDataAdapter myCommand = new SqlDataAdapter(selectCmd, DB.connectionString);

        DataSet ds = new DataSet();
        // Fill reads past the earlier rows and keeps one page. For example, PageSize 20 on page 3
        // skips 40 rows and loads the next 20 into a table named news.
        myCommand.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "news");
        data1.DataSource = ds.Tables["news"];
        data1.DataBind();
        nodata1.Visible = false;
        data1.Visible = true;
        this.Button2.Enabled = true; 
        this.Button3.Enabled = true; 
        
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        this.ProcedurePage();

    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        this.ProcedurePage();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        foreach (DataGridItem di in data1.Items)
        {
            CheckBox c =(CheckBox) di.FindControl("CheckBox1");
            if (c.Checked)
            {
                String ids = "";
                // Each checked row is handled on its own: ids holds a single id, and the comma
                // just appended is removed on the next line. Convert.ToInt32 on the first cell
                // means only a number reaches the SQL.
                ids+=Convert.ToInt32(di.Cells[0].Text).ToString() + ",";
                ids = ids.Substring(0, ids.Length - 1);
                // The member's udz rows are removed before the member row itself.
                DB.ExecuteSql("delete from udz where uid=" + ids);
                DB.ExecuteSql("delete from u where id=" + ids);
            }
        }
        this.ProcedurePage();
    }
    protected void Button3_Click(object sender, EventArgs e) {
         foreach (DataGridItem di in data1.Items)
        {
            CheckBox c =(CheckBox) di.FindControl("CheckBox1");
            if (c.Checked)
            {
                String ids = "";
                ids+=Convert.ToInt32(di.Cells[0].Text).ToString() + ",";
                ids = ids.Substring(0, ids.Length - 1);
                // Approval sets state '1' only for checked members, and unchecked rows are left as
                // they are.
                DB.ExecuteSql("update u set state='1' where id=" + ids);
            }
        }
        this.ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.DropDownList dropAddPurview;
    protected global::System.Web.UI.WebControls.TextBox txtkey;
    protected global::System.Web.UI.WebControls.Label LAB_WHERE;
    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::System.Web.UI.WebControls.Button Button3;
    #endregion
}
