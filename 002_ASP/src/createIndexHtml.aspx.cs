/*
 * On the first request, after the same login check as the other admin pages, fetches the rendered
 * mbindex.aspx over HTTP from the configured domain and saves the response as a static index.html
 * two folders above this page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_system_createIndexHtml : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // domainName is concatenated directly, so it must end with a slash.
            CreateHTML(Application["domainName"].ToString() + "aspx/mbindex.aspx", "../../index.html");
            Response.Write("<p>已成生首页静态化!</p>");
        }
    }
    public void CreateHTML(string sourceurl, string url)
    {
        System.Net.WebRequest wr = System.Net.WebRequest.Create(sourceurl);
        using (System.Net.WebResponse ws = wr.GetResponse())
        using (System.IO.Stream sr = ws.GetResponseStream())
        using (System.IO.StreamReader st = new System.IO.StreamReader(sr, System.Text.Encoding.GetEncoding("utf-8")))
        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(HttpContext.Current.Server.MapPath(url), false, System.Text.Encoding.UTF8))
        {
            // The false flag overwrites any existing file, and WriteLine adds one trailing newline
            // after the page body.
            sw.WriteLine(st.ReadToEnd());
        }
    }
}
