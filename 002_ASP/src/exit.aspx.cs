/*
 * Signs the user out by resetting the session, expiring the login cookie and redirecting to
 * login.aspx.
 */
using System;
using System.Web;

public partial class passport_exit : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		// "0" keeps the key non-null, because other pages call ToString on it.
		base.Session["user_id"] = "0";
		base.Session["user_name"] = "";
		HttpCookie httpCookie = base.Request.Cookies["shop_user_id"];
		if (httpCookie != null)
		{
			httpCookie.Expires = DateTime.Now.AddDays(-1.0);
			base.Response.Cookies.Add(httpCookie);
		}
		base.Response.Redirect("login.aspx", true);
	}
}
