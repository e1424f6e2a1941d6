/*
 * Admin list of ads, newest addtime first, paged by Pager1, with bulk delete of the rows checked
 * in the cplb form field. ProcedurePage counts the rows, then loads only the current page, and
 * runs again after each page change or delete.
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
using System.Text.RegularExpressions;

public partial class admin_5_admanage : System.Web.UI.Page
{
    public string gyslist;
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            ProcedurePage();
            // Asks the browser to confirm before the delete postback is sent.
            btn_del.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的记录吗？')");
        }
    }
    private void ProcedurePage()
    {
        Pager1.RecordCount = DB.Query("select id from ad where 1=1").Tables[0].Rows.Count;
        if (Pager1.RecordCount > 0)
        {
            string sql = "select * from ad where 1=1 order by addtime desc,id desc";
            SqlDataAdapter sda = new SqlDataAdapter(sql, DB.connectionString);
            DataSet ds = new DataSet();
            // With PageSize 10 on page 3, the fill skips 20 rows and keeps the next 10;
            // CurrentPageIndex starts at 1.
            sda.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "news");
            data1.DataSource = ds.Tables["news"];
            data1.DataBind();
            data1.Visible = true;
            nodata1.Visible = false;
        }
        else
        {
            data1.Visible = false;
            nodata1.Visible = true;
        }
    }

    protected void Pager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        string ids = Request.Form["cplb"];
        // Appending "a" tests for null or empty; the pattern then allows only ids like "3,17,42",
        // so nothing else reaches the IN list.
        if ((ids + "a") != "a" && Regex.IsMatch(ids, @"^\d+(,\d+)*$"))
        {
            DB.ExecuteSql("delete from ad where id in (" + ids + ")");
        }
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.LinkButton btn_del;
    protected global::System.Web.UI.WebControls.Repeater data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    #endregion
}
