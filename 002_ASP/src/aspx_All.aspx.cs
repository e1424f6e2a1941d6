/*
 * Lists product categories from cpc. On first load the top-level rows (upid 0) are bound to the
 * data1 repeater, ordered by sort and then by id. ReturnChild builds, for one parent id, a run of
 * link labels for that parent's direct children in the same order.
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


public partial class aspx_all : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            data1.DataSource = DB.Query("select id,name from cpc where upid=0 order by sort asc,id asc");
            data1.DataBind();
        }
    }
    public string ReturnChild(string id)
    {
        string returntext="";
        foreach (System.Data.DataRow dr in DB.GetTable("select id,upid,name from cpc where upid=" + id + " order by sort asc,id asc").Rows)
        {
            returntext = returntext + "<label><a href=\"" + STR.goURL(dr["upid"].ToString(), dr["id"].ToString(), "0") + "\">" + dr["name"].ToString() + "</a></label>";
        }
        // Appending "a" and comparing with "a" is true only when the loop added nothing. A parent
        // with no child rows therefore gets one fixed placeholder label instead of an empty
        // string.
        if (returntext + "a" == "a")
        {
            returntext = "<label>暂无子类</label>";
        }
        return returntext;
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Repeater data1;
    #endregion
}
