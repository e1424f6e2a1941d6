/*
 * Shows a help entry. It binds the cdata repeater to the c rows with ids 1 through 6. It loads the
 * title and content of the entry named by the Id query value, or otherwise the lowest id whose
 * s_lb is '1'. The st method builds list items for the rows in one s_lb group and leaves the
 * current entry unlinked.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public class aspx_help : System.Web.UI.Page
{
    public string tit;
    public string cont;
    protected control_header Header1;
    protected System.Web.UI.WebControls.Repeater cdata;
    protected control_footer Footer1;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        if( !IsPostBack )
        {
            cdata.DataSource = DB.GetTable("select * from c where id in (1,2,3,4,5,6)");
            cdata.DataBind();


            string id = "";
            if( Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys,"Id") )
            {
                id = STR.StrToInt(Request.QueryString["Id"]);
            }
            else
            {
                // Without an Id, the fallback is the lowest id in group '1'.
                id = DB.Readzid("select top 1 id from c where s_lb='1' order by id asc","id");
            }
            DataTable aspxrashdata = DB.GetTable("select * from c where 1=1 and id=" + id);
            foreach (DataRow dr in aspxrashdata.Rows)
            {
                tit = STR.ToText(dr["s_mc"].ToString());
                cont = STR.ToText(dr["s_details"].ToString());
            }
        }
    }
    public string st(string b_id)
    {
        string s = "";
        // Doubling single quotes keeps the value inside the quoted SQL literal, and a null becomes
        // an empty string.
        string safeId = (b_id ?? "").Replace("'", "''");
        foreach (DataRow dr in DB.GetTable("select * from c where 1=1 and s_lb='" + safeId + "'").Rows)
        {
            // QueryString lookups ignore key case, so this reads the Id value. The string
            // comparison is exact, so "05" does not match id 5.
            if (dr["id"].ToString() == Request.QueryString["id"]) s = s + "<li>" + dr["s_mc"].ToString() + "</li>\n";
            else
                s = s + "<li><a href=\"" + STR.goURL("help",dr["id"].ToString()) + "\">" + dr["s_mc"].ToString() + "</a></li>\n";
        }
        return s;
    }
}
