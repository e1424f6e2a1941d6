/*
 * Shows every row of the bank table, ordered by id, in an editable grid for a logged-in
 * administrator, and writes three edited text columns back for one row at a time. The edit, cancel
 * and update handlers each set EditItemIndex and then rebind through ProcedurePage, because the
 * grid renders its edit row from the index set before DataBind.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using Wuqi.Webdiyer;

public partial class admin_system_BankManage : System.Web.UI.Page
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
        RichData1.DataSource = DB.Query("select * from bank where 1=1 order by id asc");
        RichData1.DataBind();
    }

    protected void RichData1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        if (e.Item.ItemIndex >= 0)
        {
            // Only data rows get the hover highlight; header and footer items have index -1.
            e.Item.Attributes.Add("onmouseover", "this.style.backgroundColor='#FFCC99'");
            e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
        }
    }
    protected void RichData1_EditCommand(object source, DataGridCommandEventArgs e)
    {
        RichData1.EditItemIndex = e.Item.ItemIndex;
        ProcedurePage();
    }
    protected void RichData1_CancelCommand(object source, DataGridCommandEventArgs e)
    {
        RichData1.EditItemIndex = -1;
        ProcedurePage();
    }
    protected void RichData1_UpdateCommand(object source, DataGridCommandEventArgs e)
    {
       // In edit mode, cells 3 to 5 hold a TextBox as their first control; quotes are doubled so
       // each value stays inside its SQL literal.
       string BankId = ((TextBox)(e.Item.Cells[3].Controls[0])).Text.Replace("'", "''"),
              BankKey = ((TextBox)(e.Item.Cells[4].Controls[0])).Text.Replace("'", "''"),
              BankPartner = ((TextBox)(e.Item.Cells[5].Controls[0])).Text.Replace("'", "''");
        // The row id comes from the first cell; int.Parse throws if that text is not numeric.
        int rId = int.Parse(e.Item.Cells[0].Text);
        DB.ExecuteSql(@"update bank set BankId='" + BankId + "',BankKey='" + BankKey + "',BankPartner='"+BankPartner+"' where id=" + rId + "");
        // Setting -1 before the rebind leaves edit mode, so the saved row is drawn read-only
        // again.
        RichData1.EditItemIndex = -1;
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.DataGrid RichData1;
    #endregion
}
