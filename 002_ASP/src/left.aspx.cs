/*
 * Builds the two-level menu HTML. Each row of table c whose s_lb is '0' becomes a collapsible dl
 * block, and clist adds, as links to company/cedit.aspx, the rows whose s_lb equals that row's id.
 * The markup builds up in the public field disglelist. queryId comes from the query string or
 * falls back to "1".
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

public partial class admin_left : System.Web.UI.Page
{
    /// <summary>
    /// Starts as null, and += treats null as empty, so the first append needs no setup.
    /// </summary>
    public string disglelist;

    public string queryId;



    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (STR.ContactKey(Request.QueryString.AllKeys, "queryId"))
        {
            queryId = Request.QueryString["queryId"];
        }
        else
        {
            queryId = "1";
        }
        if (!IsPostBack)
        {
            DataTable ds = DB.GetTable("select id,s_mc from c where s_lb='0' order by id asc");
            foreach(DataRow dr in ds.Rows)
            {
                // The ids sun3items2_<id> and 3items2_<id> pair each clickable dt with the dd that
                // showHide toggles.
                disglelist += "<dl class='bitem' id='sun3items2_" + dr["id"].ToString() + "'><dt onClick='showHide(\"3items2_" + dr["id"].ToString() + "\")'><b>" + dr["s_mc"].ToString() + "</b></dt><dd style='display:block' class='sitem' id='3items2_" + dr["id"].ToString() + "'><ul class='sitemu'>";
                disglelist += clist(dr["id"].ToString());
                disglelist +="</ul></dd></dl>";
           }
        }
    }

    private string clist(string id)
    {
        string s = "";
        DataTable ds = DB.GetTable("select id,s_mc from c where s_lb='" + id + "' order by id asc");
        foreach (DataRow dr in ds.Rows)
        {
            s += "<li><a href=\"company/cedit.aspx?Id=" + dr["id"].ToString() + "\">" + dr["s_mc"].ToString() + "</a></li>\n";
        }
        // A parent with no children still gets one placeholder list item, so its block is never
        // empty.
        if (s + "a" == "a")
        {
            s = "<li><a>尚未添加子节点</a></li>\n";
        }
        return s;
    }
}
