/*
 * On first request, binds up to eight cp rows with s_ck '1' and score '0' to the repeater. Rows
 * are ordered by s_buy descending, and higher ids break ties.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class control_hotProduct : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            data1.DataSource = DB.Query("select top 8 id,s_mc,s_logo,s_jg,s_jg1 from cp where s_ck='1' and score='0' order by s_buy desc,id desc");
            data1.DataBind();
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.Repeater data1;
    #endregion
}
