/*
 * Lists every row of the ul table in a DataGrid and edits rows in place. The edit, cancel and
 * update handlers set EditItemIndex and then call ProcedurePage, which queries again and rebinds
 * so the grid shows the new state.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_system_ulManage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            ProcedurePage();
        }
    }
    void ProcedurePage()
    {
        // where 1=1 adds no filter, and rows come in ascending id order.
        RichData1.DataSource = DB.Query("select * from ul where 1=1 order by id asc");
        RichData1.DataBind();
    }
    

    protected void RichData1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
        // Header and footer items have index -1, so only data rows get the hover colour.
        if (e.Item.ItemIndex >= 0)
        {
            e.Item.Attributes.Add("onmouseover", "this.style.backgroundColor='#FFCC99'");
            e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=''");
        } 

    }
    protected void RichData1_EditCommand(object source, DataGridCommandEventArgs e)
    {
        // The index takes effect only at the rebind, which renders that row with text boxes.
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
        // In edit mode cells 1 to 4 must render a TextBox as their first control, and cell 0 must
        // hold the id as plain text; otherwise the cast or int.Parse throws.
        string s_mc = ((System.Web.UI.WebControls.TextBox)e.Item.Cells[1].Controls[0]).Text;
        string s_exp = ((System.Web.UI.WebControls.TextBox)e.Item.Cells[2].Controls[0]).Text;
        string zk = ((System.Web.UI.WebControls.TextBox)e.Item.Cells[3].Controls[0]).Text;
        string score = ((System.Web.UI.WebControls.TextBox)e.Item.Cells[4].Controls[0]).Text;
        int zid = int.Parse(e.Item.Cells[0].Text);
        decimal n_exp, n_zk, n_score;
        // All three numbers must parse with the invariant culture, so "12.5" is accepted. If any
        // fails, for example "abc", nothing is written, but the row still leaves edit mode.
        if (decimal.TryParse(s_exp, NumberStyles.Number, CultureInfo.InvariantCulture, out n_exp)
            && decimal.TryParse(zk, NumberStyles.Number, CultureInfo.InvariantCulture, out n_zk)
            && decimal.TryParse(score, NumberStyles.Number, CultureInfo.InvariantCulture, out n_score))
        {
            // Numbers are formatted with the invariant culture so the SQL always gets a dot as the
            // decimal separator; only the name is quoted.
            DB.ExecuteSql("update ul set name='" + s_mc.Replace("'", "''") + "',exp=" + n_exp.ToString(CultureInfo.InvariantCulture) + ",zk=" + n_zk.ToString(CultureInfo.InvariantCulture) + ",score=" + n_score.ToString(CultureInfo.InvariantCulture) + " where id=" + zid.ToString() + "");
        }
        RichData1.EditItemIndex = -1;
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.DataGrid RichData1;
    #endregion
}
