/*
 * Admin page that lists every row of the soso table in a GridView and lets the user rename a row's
 * title in place, delete every ticked row, or insert a new title. Each handler ends with bind,
 * which reloads the whole table, so the grid always shows the database as it is after the change.
 * GridView1.EditIndex picks the row drawn with its edit template, and a row's id is read back from
 * its inf_Id label.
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

public partial class admin_news_helpclass : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        // Binding only on the first load keeps the posted-back grid, with its ticks and typed
        // text, for the event handlers. Rebinding here on a postback would overwrite them before
        // the handlers run.
        if (!IsPostBack)
        {
            bind();
        }
    }
    protected void bind()
    {
        string strsql = "select * from soso";
        GridView1.DataSource = DB.GetTable(strsql);
        GridView1.DataBind();
    }
    protected void GridView1_RowEditing(object sender, GridViewEditEventArgs e)
    {
        GridView1.EditIndex = e.NewEditIndex;
        bind();
    }
    protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // Both controls are looked up in the edited row, and mc exists only while that row is in
        // edit mode.
        string gm_mc = ((TextBox)GridView1.Rows[e.RowIndex].Cells[0].FindControl("mc")).Text.ToString();
        string ss_id = ((Label)GridView1.Rows[e.RowIndex].Cells[0].FindControl("inf_Id")).Text.ToString();
        // An empty title changes nothing but still leaves edit mode below. Quotes are doubled, so
        // it's goes into the SQL as 'it''s'.
        if (gm_mc != "")
        {
            string sql = "update soso set title='" + gm_mc.Replace("'", "''") + "' where id=" + Convert.ToInt32(ss_id);
            DB.ExecuteSql(sql);
        }
        GridView1.EditIndex = -1;
        bind();
    }
    protected void GridView1_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        GridView1.EditIndex = -1;
        bind();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        string str = "";
        foreach (GridViewRow gr in GridView1.Rows)
        {
            CheckBox chk = (CheckBox)gr.Cells[1].FindControl("gcheck");
            // Each ticked row is deleted with its own statement. With nothing ticked no SQL runs,
            // and the grid is rebound either way.
            if (chk.Checked == true)
            {
                int S_Id = Convert.ToInt32(((Label)gr.Cells[0].FindControl("inf_Id")).Text.ToString());
                str = "delete from soso where id=" + S_Id + "";
                DB.ExecuteSql(str);
            }
        }
        bind();
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        //鼠标滑动背色
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // On mouse-over the row's old colour is kept in the script variable c, and on
            // mouse-out it is put back.
            e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#89B4CC';");
            e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c;");
        }
    }
    protected void Button4_Click(object sender, EventArgs e)
    {
        string cse_mc = s_mc.Text;
        if (cse_mc != "")
        {
            // An empty box inserts nothing, and only the title column is set here.
            DB.ExecuteSql("insert into soso(title) values('" + cse_mc.Replace("'", "''") + "')");
        }
        bind();        
    }

    #region 成员页属性声明区
  
    protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
    protected global::System.Web.UI.WebControls.GridView GridView1;
    protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.Button Button4;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    new protected global::ASP.global_asax ApplicationInstance {
        get {
            return (global::ASP.global_asax)(Context.ApplicationInstance);
        }
    }
    new protected global::System.Web.Profile.DefaultProfile Profile {
        get {
            return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
        }
    }
    #endregion
}
