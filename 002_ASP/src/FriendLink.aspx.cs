/*
 * Lists the rows of the link table one page at a time for a logged-in administrator, and deletes
 * or approves the rows ticked in the grid. Page_Load checks the session first. ProcedurePage then
 * counts the rows, switches between the empty-state row and the grid, and loads only the current
 * page. The pager handler and both button handlers call ProcedurePage again after they change the
 * page index or the table, so the grid shows the database as it stands after each action.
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

public partial class admin_system_lmanage : System.Web.UI.Page
{
    
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before anything else on every request; Session["admin_id"] must be set, because
        // calling ToString on a missing session entry throws.
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(),this.Page);
        if (!IsPostBack)
        {
            ProcedurePage();//加载友情链接
            // When the browser confirm returns false, the postback is cancelled, so the server
            // handler runs only after the user accepts.
            Button1.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的友情链接吗？')");
            Button2.Attributes.Add("onclick", "return confirm('您确定要让所有选中的友情链接通过审核吗？')");
        }
    }
    private void ProcedurePage()
    {
        //====================================分页程序==============================================
        Pager1.RecordCount = DB.Query("select * from link").Tables[0].Rows.Count;	//记录数
        // An empty table hides the grid and disables both buttons, so neither action can be posted
        // with nothing to select.
        if (Pager1.RecordCount <= 0)
        {
            nodata1.Visible = true;
            data1.Visible = false;
            Button1.Enabled = false;
            Button2.Enabled = false;
        }
        else
        {
            string Sql = "select * from link order by id desc";
            SqlDataAdapter Da = new SqlDataAdapter(Sql, DB.connectionString);
            DataSet Ds = new DataSet();
            // Fill skips PageSize*(CurrentPageIndex-1) rows of the descending result and keeps the
            // next PageSize rows; with PageSize 10 on page 3 it skips 20 and loads rows 21 to 30.
            Da.Fill(Ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "link");
            data1.DataSource = Ds.Tables["link"];
            data1.DataBind();
            nodata1.Visible = false;
            data1.Visible = true;
            Button1.Enabled = true;
            Button2.Enabled = true;
        }
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    /**删除**/
    protected void Button1_Click(object sender, System.EventArgs e)
    {
        foreach (DataGridItem DGI in data1.Items)
        {
            CheckBox ck = (CheckBox)DGI.FindControl("CheckBox1");
            if (ck.Checked == true)
            {
                string id = "";
                // Each checked row is handled on its own. The first cell is parsed as an integer,
                // which throws on non-numeric text, and the appended comma is cut off again,
                // leaving one id for the statement.
                id += Convert.ToInt32(DGI.Cells[0].Text) + ",";
                id = id.Substring(0, id.Length - 1);
                DB.ExecuteSql("delete from link where id=" + id);
            }
        }
        ProcedurePage();
    }
    /**批准通过**/
    protected void Button2_Click(object sender, System.EventArgs e)
    {
        foreach (DataGridItem DGI in data1.Items)
        {
            CheckBox ck = (CheckBox)DGI.FindControl("CheckBox1");
            if (ck.Checked == true)
            {
                string id = "";
                id += Convert.ToInt32(DGI.Cells[0].Text) + ",";
                id = id.Substring(0, id.Length - 1);
                DB.ExecuteSql("update link set state='1' where id=" + id);
            }
        }
        ProcedurePage();
    }
    protected void data1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex >= 0)
        {
            // ItemIndex is -1 for the header and footer, so only data rows are relabelled; the
            // third cell's "0" becomes the text-link label and any other value the image-link
            // label.
            if (e.Item.Cells[2].Text.Trim() == "0")
            {
                e.Item.Cells[2].Text = "文字链接";
            }
            else {
                e.Item.Cells[2].Text = "图片链接";
            }                   
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Button Button1;
    protected global::System.Web.UI.WebControls.Button Button2;
    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    #endregion
}
