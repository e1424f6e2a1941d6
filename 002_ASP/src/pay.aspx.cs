/*
 * Admin list of pay records, newest id first, with an optional date-range filter and per-row
 * deletion. The where clause lives in the LAB_WHERE label, so paging postbacks reuse the last
 * search. Searching, paging and deleting all finish by calling ProcedurePage.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using Wuqi.Webdiyer;

public partial class admin_shop_pay : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), this.Page);
        if (!IsPostBack)
        {
            // This runs before the dates are set, and LAB_WHERE is still empty on the first load,
            // so every record is listed until a search is made.
            ProcedurePage();
            // The pickers default to the range from yesterday to tomorrow.
            BeginTime.SelectedDate = DateTime.Now.AddDays(-1);
            EndTime.SelectedDate = DateTime.Now.AddDays(1);
            Button2.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的充值纪录吗？')");
        }
    }

    void ProcedurePage()
    {
        // The count uses the same where clause as the page query, so the pager and the rows agree.
        Pager1.RecordCount = DB.Query("select id from pay" + LAB_WHERE.Text).Tables[0].Rows.Count;
        if (Pager1.RecordCount <= 0)
        {
            nodata1.Visible = true;
            data1.Visible = false;
            return;
        }
        string sql = "select * from pay" + LAB_WHERE.Text + " order by id desc";
        SqlDataAdapter ad = new SqlDataAdapter(sql, DB.connectionString);
        DataSet ds = new DataSet();
        // Loads only the current page: it skips PageSize*(CurrentPageIndex-1) rows and takes
        // PageSize.
        ad.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "pay");

        data1.DataSource = ds.Tables["pay"];
        data1.DataBind();
        nodata1.Visible = false;
        data1.Visible = true;
    }
    protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        // Builds year-month-day text with no zero padding on month or day.
        string DateStart3 = BeginTime.SelectedDate.Year.ToString() + "-" + BeginTime.SelectedDate.Month.ToString() + "-" + BeginTime.SelectedDate.Day.ToString();
        string DateEnd3 = EndTime.SelectedDate.Year.ToString() + "-" + EndTime.SelectedDate.Month.ToString() + "-" + EndTime.SelectedDate.Day.ToString();
        // Both bounds are strict: addtime must be after midnight of the start date and before
        // midnight of the end date.
        LAB_WHERE.Text = " where addtime>'" + DateStart3 + "' AND addtime<'" + DateEnd3 + "'";
        ProcedurePage();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        string sKey;
        // Walks the grid rows on the current page only; cell 0 must hold an integer id, or
        // Convert.ToInt32 throws.
        foreach (DataGridItem dgi in data1.Items)
        {
            CheckBox c1 = ((CheckBox)(dgi.FindControl("CheckBox1")));
            if (c1.Checked == true)
            {
                sKey = "";
                // The comma added here is removed on the next line, so each checked row sends its
                // own single-id delete.
                sKey += System.Convert.ToInt32(dgi.Cells[0].Text).ToString() + ",";
                sKey = sKey.Substring(0, sKey.Length - 1);
                DB.ExecuteSql("delete from pay where id=" + sKey);
            }
        }
        ProcedurePage();
    }

    #region 成员页属性声明区

    protected global::ObtaNia.DaintyDate BeginTime;
    protected global::ObtaNia.DaintyDate EndTime;
    protected global::System.Web.UI.WebControls.Label LAB_WHERE;
    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.Button Button2;
    #endregion
}
