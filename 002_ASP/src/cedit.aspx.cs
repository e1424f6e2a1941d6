/*
 * Edits one row of table c chosen by the Id query parameter. The first load copies s_mc and
 * s_details into the form and shows the current name in lab_mc, and submit writes both fields
 * back. lab_id carries the id across the postback in view state, so the update uses the label
 * rather than the query string.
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


public partial class admin_company_cedit : System.Web.UI.Page
{
    #region Web 窗体设计器生成的代码
    #region 成员页属性声明区
  
    protected global::System.Web.UI.WebControls.Label lab_mc;
    protected global::System.Web.UI.WebControls.Label lab_id;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.HtmlControls.HtmlTextArea s_details;
    protected global::System.Web.UI.WebControls.Button btn_ok;    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    new protected global::ASP.global_asax ApplicationInstance{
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
    protected void Page_Load(object sender, EventArgs e)
    {
		PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // Without an Id key the page shows a message and sends the user to
            // ../base/cmanage.aspx instead of loading a row.
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // The id is stored in lab_id after it passes through STR.StrToInt, and both the
                // select and the later update use that label text.
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select * from c where id=" + lab_id.Text).Rows)
                {
                    s_mc.Text = dr["s_mc"].ToString();
                    lab_mc.Text = s_mc.Text;
                    // Details pass through STR.ToText when loaded and through STR.GetText when
                    // saved, so a round trip goes through both conversions.
                    s_details.Value = STR.ToText(dr["s_details"].ToString());
                }
            }
            else
            {
                PowerCheck.Msg("缺少参数!", "管理公司栏目", "../base/cmanage.aspx", this.Page);
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (IsValid == true)
        {
            string cse_mc = STR.GetStr(s_mc.Text, 50);
            string pm_details = STR.GetText(s_details.Value);
            DB.ExecuteSql("update c set s_mc='" + cse_mc.Replace("'", "''") + "',s_details='" + pm_details.Replace("'", "''") + "' where id=" + lab_id.Text);
            // After saving, the message points back to this same page with the same Id, so the
            // edited values load again.
            PowerCheck.Msg("编辑成功!", "管理公司栏目", "cedit.aspx?Id=" + lab_id.Text, this.Page);
        }
    }
}
