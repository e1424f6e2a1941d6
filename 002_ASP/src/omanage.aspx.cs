/*
 * Admin list of orders in cpo with a search box, paged by Pager1. ProcedurePage rebuilds the WHERE
 * clause in LAB_WHERE on each call from txtkey, an optional ty query value for otype and, with ty,
 * an Id value for state. It then counts and loads the current page. Button2 deletes checked orders
 * with their cpos rows, and data1_ItemDataBound turns state codes into labels.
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

public partial class admin_shop_omanage : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        PowerCheck.LoginOrStop(Session["admin_id"].ToString(), Page);
        if (!IsPostBack)
        {
            ProcedurePage();
            Button2.Attributes.Add("onclick", "return confirm('您确定要删除所有选中的订单吗？')");
        }

    }
    private void ProcedurePage()
    {
        // Starting from "1=1" lets every filter be appended with " and "; ty=2 with key "A1" gives
        // "1=1 and otype='2' and ono like '%A1%'".
        LAB_WHERE.Text = "1=1";
        string key = (STR.GetText(txtkey.Text) ?? "").Replace("'", "''");
        if (STR.ContactKey(Request.QueryString.AllKeys, "ty"))
        {
            LAB_WHERE.Text = LAB_WHERE.Text + " and otype='" + STR.StrToInt(Request.QueryString["ty"]) + "'";
            // An Id value is used only together with ty; without ty it is ignored.
            if (Request.QueryString.Count > 0 && STR.ContactKey(Request.QueryString.AllKeys, "Id"))
            {
                LAB_WHERE.Text = LAB_WHERE.Text + " and ono like '%" + key + "%' and state='" + (STR.GetStr(Request.QueryString["Id"], 3) ?? "").Replace("'", "''") + "'";
            }
            else
            {
                LAB_WHERE.Text = LAB_WHERE.Text + " and ono like '%" + key + "%'";
            }
        }
        else
        {
            LAB_WHERE.Text = LAB_WHERE.Text + " and ono like '%" + key + "%'";
        }
        Pager1.RecordCount = DB.Query("select * from cpo where " + LAB_WHERE.Text).Tables[0].Rows.Count;
        if (Pager1.RecordCount > 0)
        {
            string sql = "select * from cpo where " + LAB_WHERE.Text + " order by id desc";
            SqlDataAdapter sda = new SqlDataAdapter(sql, DB.connectionString);
            DataSet ds = new DataSet();
            sda.Fill(ds, Pager1.PageSize * (Pager1.CurrentPageIndex - 1), Pager1.PageSize, "news");
            data1.DataSource = ds.Tables["news"];
            data1.DataBind();
            nodata1.Visible = false;
            data1.Visible = true;
            Button2.Enabled = true;
        }
        else
        {
            nodata1.Visible = true;
            data1.Visible = false;
            Button2.Enabled = false;
        }
    }
    protected void Pager1_PageChanging(object src, Wuqi.Webdiyer.PageChangingEventArgs e)
    {
        Pager1.CurrentPageIndex = e.NewPageIndex;
        ProcedurePage();
    }
    protected void Button2_Click(object sender, EventArgs e)
    {
        // Only rows on the current page are in data1.Items; each checked row is deleted on its
        // own.
        foreach (DataGridItem dgi in data1.Items)
        {
            CheckBox ch = (CheckBox)dgi.FindControl("CheckBox1");
            if (ch.Checked)
            {
                string ids = "";
                // Cells[0] must hold the numeric order id; the comma added here is removed on the
                // next line, so ids is a single number.
                ids = ids + Convert.ToInt32(dgi.Cells[0].Text) + ",";
                ids = ids.Substring(0, ids.Length - 1);
                // Order lines in cpos go first, then the order itself.
                DB.ExecuteSql("delete from cpos where oid=" + ids);
                DB.ExecuteSql("delete from cpo where Id=" + ids);
            }
        }
        ProcedurePage();
    }
    protected void Button1_Click1(object sender, EventArgs e)
    {
        ProcedurePage();
    }
    protected void data1_ItemDataBound(object sender, DataGridItemEventArgs e)
    {
       
        // Header and footer items have index -1 and are skipped.
        if (e.Item.ItemIndex >= 0)
        {
            // Cells[8] holds the state and Cells[7] the creation time; "111" shows as finished and
            // its action cell is emptied.
            if (e.Item.Cells[8].Text.Trim() == "111")
            {
                e.Item.Cells[8].Text = "已完成";
                e.Item.Cells[9].Controls.Clear();
            }
            else if (e.Item.Cells[8].Text.Trim() == "000")
            {
                DateTime startTime = Convert.ToDateTime(e.Item.Cells[7].Text.Trim());
                //此控件到截至目前的时间
                DateTime endTime = System.DateTime.Now;
                TimeSpan ts = endTime - startTime;
                int day = ts.Days;
                // ts.Days counts whole days, so 3 days and 1 hour is marked invalid while 2 days
                // and 23 hours is still in progress.
                if (day >= 3)
                {
                    e.Item.Cells[8].Text = "<font color='#cccccc'>无效</font>";
                }
                else
                {
                    e.Item.Cells[8].Text = "<font color='red'>交易中</font>";
                }
            }
            else
            {
                // Any other state, such as "100" set after an Alipay payment, shows plain
                // in-progress text.
                e.Item.Cells[8].Text = "交易中";
            }
        }
    }

    #region 成员页属性声明区

    protected global::System.Web.UI.WebControls.TextBox txtkey;
    protected global::System.Web.UI.WebControls.Label LAB_WHERE;
    protected global::Wuqi.Webdiyer.AspNetPager Pager1;
    protected global::System.Web.UI.WebControls.DataGrid data1;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
    protected global::System.Web.UI.WebControls.Button Button2;
    #endregion
}
