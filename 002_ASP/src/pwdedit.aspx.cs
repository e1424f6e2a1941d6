/*
 * Lets the signed-in admin change their password. The name from gl is shown on first load.
 * btn_ok_Click compares an MD5 hash of the old password with the stored s_mm, and only on a match
 * writes the hash of the new one for the same id.
 */
using System;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_system_pwdedit : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            Uid.Text = DB.Readzid("select s_mc from gl where id=" + Session["admin_id"].ToString(), "s_mc");
        }
    }
    protected void btn_ok_Click(object sender, EventArgs e)
    {
        // Trim is used only for this emptiness check; the hashed values keep any surrounding
        // spaces.
        if (pwd1.Text.Trim() + "a" != "a" && pwd2.Text.Trim() + "a" != "a" && pwd3.Text.Trim() + "a" != "a")
        {
            // HashPasswordForStoringInConfigFile returns uppercase hex, so the result is
            // lowercased to match the stored form. Old and new passwords both pass through
            // STR.GetStr with 64 before hashing, so they are treated alike.
            if (DB.Readzid("select s_mm from gl where id=" + Session["admin_id"].ToString(), "s_mm").ToString() == FormsAuthentication.HashPasswordForStoringInConfigFile(STR.GetStr(pwd1.Text,64), "MD5").ToLower())
            {
                DB.ExecuteSql("update gl set s_mm='" + FormsAuthentication.HashPasswordForStoringInConfigFile(STR.GetStr(pwd3.Text,64), "MD5").ToLower() + "' where id=" + Session["admin_id"].ToString());
                PowerCheck.Msg("密码更改成功!", "压缩数据库", "pwdedit.aspx", this.Page);
            }
            else
            {
                PowerCheck.Msg("旧密码不正确!", "压缩数据库", "pwdedit.aspx", this.Page);
            }
        }
        else
        {
            PowerCheck.Msg("请填写完整!", "压缩数据库", "pwdedit.aspx", this.Page);
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Label Uid;
    protected global::System.Web.UI.WebControls.TextBox pwd1;
    protected global::System.Web.UI.WebControls.TextBox pwd2;
    protected global::System.Web.UI.WebControls.TextBox pwd3;
    #endregion
}
