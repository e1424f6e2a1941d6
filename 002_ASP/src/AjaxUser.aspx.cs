/*
 * Answers with a single JavaScript statement that document.write()s the site header's user area. A
 * session user_id of "0" means the visitor is anonymous and gets login, register and bookmark
 * links. Anyone else gets a greeting with the HTML-encoded user name, a management-centre link and
 * an exit link.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

/// <summary>
/// 登陆框
/// </summary>
public partial class tools_AjaxUser : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        //域名赋予变量
        string domainName = Application["domainName"].ToString();
        // Every link is built by appending a path straight onto domainName, so that application
        // value is expected to end with a slash.
        string user_str = "";

        //如果为匿名用户
        if (Session["user_id"].ToString() == "0")
        {
            // The markup is later placed inside a single-quoted script string, which is why it is
            // passed through PowerCheck.JsString before output.
            user_str = "<label><a href=\"" + domainName + "passport/login.aspx\"><img src=\"" + domainName + "images/header-login.jpg\"/></a></label><label><a href=\"" + domainName + "passport/reg.aspx\"><img src=\"" + domainName + "images/header-reg.jpg\"/></a></label><label><a href=\"#\" onclick=window.external.addFavorite(\"" + Application["domainName"].ToString() + "\",\"" + Application["title"].ToString() + "\")><img src=\"" + domainName + "images/header-fav.jpg\" /></a></label>";
        }
        else
        {
            //如果用户已经登陆.
            user_str = "<div class=\"login_out\"><label class=\"header_text\">欢迎您,<span class=\"orange\">" + HttpUtility.HtmlEncode(Session["user_name"].ToString()) + "！</span>[<a href=\"" + domainName + "passport/\">管理中心</a>]</label><label class=\"header_eixt\"><a href=\"" + domainName + "passport/exit.aspx\"><img src=\"" + domainName + "images/header-out.jpg\"/></a></label></div>";
        }

        //输出
        Response.Write("document.write('" + PowerCheck.JsString(user_str) + "');");
    }
}
