/*
 * Reads row 1 of the indexad table once, on the first request, into twelve public strings that
 * hold six ad slots, each a link and an image path.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class admin_system_indexad : System.Web.UI.Page
{
    public string aurl;
    public string alogo;
    public string burl;
    public string blogo;

    public string eurl;
    public string elogo;
    public string furl;
    public string flogo;

    public string curl;
    public string clogo;
    public string durl;
    public string dlogo;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // With no matching row the fields stay null. The loop body runs once per returned row,
            // so the last row wins.
            foreach (DataRow dr in DB.GetTable("select * from indexad where id=1").Rows)
            {
                aurl = dr["aurl"].ToString();
                alogo = dr["alogo"].ToString();
                burl = dr["burl"].ToString();
                blogo = dr["blogo"].ToString();
                
                eurl = dr["eurl"].ToString();
                elogo = dr["elogo"].ToString();
                furl = dr["furl"].ToString();
                flogo = dr["flogo"].ToString();
                
                // Slots c and d take their link from the cpid and dpid columns, not from curl or
                // durl.
                curl = dr["cpid"].ToString();
                clogo = dr["clogo"].ToString();
                durl = dr["dpid"].ToString();
                dlogo = dr["dlogo"].ToString();
            }

        }

    }
}
