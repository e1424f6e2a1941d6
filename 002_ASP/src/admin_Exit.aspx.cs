/*
 * Signs the admin out: it sets Session["admin_id"] to "0", resends any shop_admin_id cookie with
 * yesterday's expiry so the browser drops it, and then redirects to login.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class admin_Exit: System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Session["admin_id"] = "0";
        HttpCookie myCookie = Request.Cookies["shop_admin_id"];
        if (myCookie != null)
        {
            myCookie.Expires = DateTime.Now.AddDays(-1);
            Response.Cookies.Add(myCookie);
        }    
        Response.Redirect("login.aspx");
    }
}
