/*
 * Adds a row to table c. On first load the s_lb dropdown is filled from the rows whose s_lb is
 * '0', and the submit button inserts the name, the chosen value and the details.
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


public partial class admin_company_cadd : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
		// PowerCheck.LoginOrStop gets the session's admin id on every request, postbacks included,
		// before the page does any other work.
		PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        // The list is filled only on first load, because view state restores its items on postback
        // and filling it again would add every entry twice.
        if (!IsPostBack)
        {
            DataTable ds = DB.GetTable("select * from c where s_lb='0'");
            foreach (DataRow dr in ds.Rows)
            {
                // Each item shows s_mc but carries the row id, so a new row's s_lb stores its
                // parent's id, which is the value left.aspx's clist matches children against.
                s_lb.Items.Add(new ListItem(dr["s_mc"].ToString(), dr["id"].ToString()));
            }
        }
    }
    #region Web 窗体设计器生成的代码
    #region 成员页属性声明区
  
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.DropDownList s_lb;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea s_details;
    protected global::System.Web.UI.WebControls.Button btn_ok;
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
    #endregion

    protected void btn_ok_Click(object sender, EventArgs e)
    {
        // IsValid is false when RequiredFieldValidator2 rejects the input, and in that case
        // nothing is inserted.
        if (IsValid == true)
        {
            string cse_mc = STR.GetStr(s_mc.Text, 50);
            string pm_details = STR.GetText(s_details.Value);
            string cse_lb = STR.GetText(s_lb.SelectedValue);
            // Each value has its single quotes doubled so that it stays inside its quoted SQL
            // literal.
            DB.ExecuteSql("insert into c(s_mc,s_lb,s_details) values('" + cse_mc.Replace("'", "''") + "','" + cse_lb.Replace("'", "''") + "','" + pm_details.Replace("'", "''") + "')");
            PowerCheck.Msg("添加成功!", "管理公司栏目", "cadd.aspx", this.Page);
        }
    }
}
