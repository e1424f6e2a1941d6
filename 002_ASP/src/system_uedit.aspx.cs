/*
 * Add-or-edit form for one administrator row in gl. An Id in the query string loads that row and
 * marks the form as an edit with lab_state "2". Without one the form starts an add with lab_state
 * "1". On save it hashes any password typed, builds an insert or an update to match lab_state, and
 * returns to umanage.aspx through PowerCheck.Msg.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_system_uedit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            if (Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // lab_id carries the id across the postback, and the update's where clause uses it
                // from there.
                lab_id.Text = STR.StrToInt(Request.QueryString["Id"]);
                lab_state.Text = "2";
                foreach (DataRow dr in DB.GetTable("select * from gl where id=" + lab_id.Text).Rows)
                {
                    s_mc.Text = dr["s_mc"].ToString();
                    s_mm.Text = dr["s_mm"].ToString();
                    // s_lb "0" selects the first radio item, and any other stored value selects
                    // the second.
                    if (dr["s_lb"].ToString() == "0")
                    {
                        s_lb.Items[0].Selected = true;
                    }
                    else
                    {
                        s_lb.Items[1].Selected = true;
                    }
                    s_ip.Text = dr["s_ip"].ToString();
                }
            }
            else
            {
                lab_state.Text = "1";
                s_lb.Items[0].Selected = true;
            }
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        if (this.Page.IsValid)
        {
        string[] xn = { "", "", "", "", "" };
        // Only quotes are doubled here. The password is hashed below, so its quotes never reach
        // the SQL.
        xn[0] = s_mc.Text.Replace("'", "''");
        xn[1] = s_mm.Text;
        if (lab_state.Text == "1")
        {
                // Adding needs a password, and xn[1] + "a" == "a" means the box was left empty.
                if (xn[1]+"a" == "a")
                {
                    PowerCheck.Msg("添加管理员须填写密码!", "添加管理员", "uedit.aspx", this.Page);
                }
                else
                {
                    xn[1] = FormsAuthentication.HashPasswordForStoringInConfigFile(xn[1], "MD5").ToLower();
                }
        }
        else {
            // When editing, an empty box keeps the stored password, and the update below then
            // leaves s_mm out.
            if (xn[1] + "a" != "a")
            {
                xn[1] = FormsAuthentication.HashPasswordForStoringInConfigFile(xn[1], "MD5").ToLower();
            }
        }
        xn[2] = s_lb.SelectedValue.Replace("'", "''");
        xn[3] = s_ip.Text.Replace("'", "''");
        string xns;
        string str;
        if (lab_state.Text == "1")
        {
            xns = "添加了管理员：" + s_mc.Text;
            // New rows start with s_check '0', and both update forms also reset s_check to '0'.
            str = "insert into gl(s_mc,s_mm,s_lb,s_ip,s_check) values('" + xn[0] + "','" + xn[1] + "','" + xn[2] + "','" + xn[3] + "','0')";
        }
        else
        {
            xns = "修改了管理员：" + s_mc.Text;
            if (xn[1] != "")
            {
                str = "update gl set s_mc='" + xn[0] + "',s_mm='" + xn[1] + "',s_lb='" + xn[2] + "',s_ip='" + xn[3] + "',s_check='0' where id=" + lab_id.Text;
            }
            else
            {
                str = "update gl set s_mc='" + xn[0] + "',s_lb='" + xn[2] + "',s_ip='" + xn[3] + "',s_check='0' where id=" + lab_id.Text;
            }
        }
        DB.ExecuteSql(str);
        PowerCheck.Msg(xns + "!", "后台人员列表", "umanage.aspx",this.Page);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label lab_id;
    protected global::System.Web.UI.WebControls.Label lab_state;
    protected global::System.Web.UI.WebControls.TextBox s_mc;
    protected global::System.Web.UI.WebControls.TextBox s_mm;
    protected global::System.Web.UI.WebControls.RadioButtonList s_lb;
    protected global::System.Web.UI.WebControls.TextBox s_ip;
    #endregion
}
