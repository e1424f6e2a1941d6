/*
 * Fills two public HTML strings for the header on first request. One is the product list, built
 * unless the URL contains "category" or "mbindex" past its first two characters. The other is up
 * to five search links from the soso table, in id order.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class control_header : System.Web.UI.UserControl
{
    public string list;
    public string sosoList;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // LastIndexOf returns -1 when the word is absent, so "<= 1" holds when the word is
            // absent or starts at index 0 or 1.
            if (Request.Url.ToString().LastIndexOf("category") <= 1 && Request.Url.ToString().LastIndexOf("mbindex") <= 1) { 
              list = product.ReadProductList();
            }
            foreach (DataRow dr in DB.GetTable("select top 5 id,title from soso where 1=1 order by id asc").Rows)
            {
                // The title is URL-encoded for the query value but written unencoded as the link
                // text.
                this.sosoList = sosoList + "<label><a href=\"" + STR.isURL(STR.goURL("catalogsearch", dr["id"].ToString())) + "P4=" + Server.UrlEncode(dr["title"].ToString()) + "\">" + dr["title"].ToString() + "</a></label>";
            }
        }
    }
}
