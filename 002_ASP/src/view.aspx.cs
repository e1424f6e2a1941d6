/*
 * Loads one news row for display. The Id from the query string selects the row, and its values go
 * into public fields that the markup prints. No login is checked on this page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Data.OleDb;    //access
using System.Data.Odbc;     //mysql

public partial class admin_news_view : System.Web.UI.Page
{
    public String p_title;
    public String p_content;
    public String addtime;
    public String hits;
    public String s_ly;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            if (STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                // When no row matches, the fields stay null and the page renders with empty
                // values.
                String Id = STR.StrToInt(Request.QueryString["Id"]);
                DataTable dt = DB.GetTable("select * from news where id=" + Id);

                foreach (DataRow dr in dt.Rows)
                {
                    p_title = dr["s_mc"].ToString();
                    // Only s_details passes through STR.ToText before display, as it does on the
                    // edit form. The other values are shown as stored.
                    p_content = STR.ToText(dr["s_details"].ToString());
                    s_ly = dr["s_ly"].ToString();
                    addtime = dr["addtime"].ToString();
                    hits = dr["hits"].ToString();
                }
            }
            else
            {
                Response.Write("参数不完整;");
                Response.End();
            };
        };
    }
}
