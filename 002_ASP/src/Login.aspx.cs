/*
 * Handles the admin sign-in form: Button1_Click looks for a row in table gl whose s_mc is the
 * entered name and whose s_mm is the lowercase MD5 hex of the entered password, then compares that
 * row's s_ip with the client address. On success it stores the id in Session["admin_id"], sets a
 * one-day shop_admin_id cookie, records login time, hit count and IP, and redirects to
 * 95shop.aspx. Otherwise it writes a message and ends the response.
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


public partial class admin_Login : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox txtUid;
    protected global::System.Web.UI.WebControls.TextBox txtPwd;
    protected global::System.Web.UI.WebControls.Button Button1;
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
    protected void Button1_Click(object sender, EventArgs e)
    {
        string userid = STR.GetStr(txtUid.Text, 64);
        // HashPasswordForStoringInConfigFile returns uppercase hex, so ToLower makes the compared
        // value lowercase hex.
        string pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(STR.GetStr(txtPwd.Text, 64), "MD5").ToLower();
        string sql = "select id from gl where s_mc='" + userid.Replace("'", "''") + "' and s_mm='" + pwd + "'";
        string UserId = DB.Readzid(sql, "id");
        // Appending "a" and comparing with "a" is true for both null and the empty string, because
        // null concatenates as empty, so either result counts as no match.
        if (UserId + "a" == "a")
        {
            Response.Write("<script>alert('帐号或密码错误;');</script>");
            Response.End();
        }
        else
        {
            string ip = "";
            string pd = "0";
            // Session["admin_id"] is set inside this loop, before the IP check, and the cookie and
            // the update below read it back.
            foreach (DataRow dr in DB.GetTable("select * from gl where id=" + UserId).Rows)
            {
                Session["admin_id"] = dr["id"].ToString();
                ip = dr["s_ip"].ToString();
            }
            //ip为空时则允许登录
            if (ip + "a" == "a")
            {
                pd = "1";
            }
            else if (ip.IndexOf(STR.GetClientIP()) >= 0)
            {//检测ip是否正确
                pd = "1";
            }
            else
            {
                pd = "0";
            }

            if (pd == "1")
            {
                HttpCookie myCookie = new HttpCookie("shop_admin_id");
                myCookie.Expires = DateTime.Now.AddDays(1);
                // The cookie holds the admin id after it passes through PowerCheck.CookieValue,
                // not the raw id.
                myCookie["userid"] = PowerCheck.CookieValue(Session["admin_id"].ToString());
                Response.Cookies.Add(myCookie);
                DB.ExecuteSql("update gl set LoginTime=getdate(),Hits=Hits+1,Ip='" + STR.GetClientIP().Replace("'", "''") + "' where id=" + Session["admin_id"].ToString());
                Response.Redirect("95shop.aspx");
            }
            else
            {
                Response.Write("您的IP拒绝访问;");
                Response.End();
            }
        }
    }
}
