/*
 * Adds or renames a row in table picc. With an Id parameter, the first load copies that row's s_mc
 * into the text box. Without one, lab_id holds "0", and submit inserts a new row instead of
 * updating. lab_id keeps this choice across the postback, and both paths end with a message that
 * leads to pmanage.aspx.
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


public partial class admin_base_pedit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
		PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                foreach (DataRow dr in DB.GetTable("select * from picc where id=" + lab_id.Text).Rows)
                {
                    s_mc.Text = dr["s_mc"].ToString();
                }
            }
            else
            {
                // "0" marks add mode, and btn_ok_Click checks the label for exactly this value.
                lab_id.Text = "0";
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (IsValid == true)
        {
            string cse_mc = STR.GetStr(s_mc.Text, 50);
            // The branch depends only on lab_id, so an Id that matched no row still leads to an
            // update.
            if (lab_id.Text == "0")
            {
                // The name has its single quotes doubled so it stays inside the quoted SQL
                // literal.
                DB.ExecuteSql("insert into picc(s_mc) values('" + cse_mc.Replace("'", "''") + "')");
            }
            else
            {
                DB.ExecuteSql("update picc set s_mc='" + cse_mc.Replace("'", "''") + "' where id=" + lab_id.Text);
            }
            PowerCheck.Msg("编辑成功!", "管理图片分类", "pmanage.aspx", this.Page);
        }
    }
    #region 成员页属性声明区
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
    protected global::System.Web.UI.WebControls.Button btn_ok;
    protected global::System.Web.UI.WebControls.Label lab_id;
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    new protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return (global::ASP.global_asax)(Context.ApplicationInstance);
        }
    }
    new protected global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(Context.Profile));
        }
    }
    #endregion
}
