/*
 * On first load it looks up the signed-in admin's s_mc in table gl by Session["admin_id"] and puts
 * it in the public field USERN. USERN stays null if no row matches.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

public partial class admin_top : System.Web.UI.Page
{
    public string USERN;

    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            foreach (DataRow dr in DB.GetTable("select s_mc from gl where id=" + Session["admin_id"].ToString()).Rows)
            {
                USERN = dr["s_mc"].ToString();
            }
        }
    }
}
