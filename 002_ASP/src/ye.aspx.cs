/*
 * Shows the signed-in user's money1 and money2 balances, formatted by STR.JG with 2, and their
 * score. It then pages through their pay rows, newest first, with AspNetPager.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using Wuqi.Webdiyer;

public partial class passport_ye : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrRedirect(base.Session["user_id"].ToString(), this.Page);
		if (!base.IsPostBack)
		{
			DataTable table = DB.GetTable("select * from u where id=" + base.Session["user_id"].ToString());
			foreach (DataRow dataRow in table.Rows)
			{
				this.lab_m1.Text = STR.JG(dataRow["money1"].ToString(), 2);
				this.lab_m2.Text = STR.JG(dataRow["money2"].ToString(), 2);
				this.lab_score.Text = dataRow["score"].ToString();
			}
			this.ProcedurePage();
		}
	}

	private void ProcedurePage()
	{
		// Counting loads every pay id of the user. Zero rows shows nodata1 and hides the Repeater.
		this.Pager1.RecordCount = DB.Query("select id from pay where uid=" + base.Session["user_id"].ToString()).Tables[0].Rows.Count;
		if (this.Pager1.RecordCount <= 0)
		{
			this.nodata1.Visible = true;
			this.data1.Visible = false;
			return;
		}
		string selectCommand = "select * from pay where uid=" + base.Session["user_id"].ToString() + " order by id desc";
		SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(selectCommand, DB.connectionString);
		DataSet dataSet = new DataSet();
		// Skips PageSize × (CurrentPageIndex − 1) rows. With PageSize 20 on page 2, rows 21 to 40
		// are shown.
		sqlDataAdapter.Fill(dataSet, this.Pager1.PageSize * (this.Pager1.CurrentPageIndex - 1), this.Pager1.PageSize, "pay");
		this.data1.DataSource = dataSet.Tables["pay"];
		this.data1.DataBind();
		// Both visibility flags are set again, because an earlier empty result may have swapped
		// them.
		this.nodata1.Visible = false;
		this.data1.Visible = true;
	}

	protected void Pager1_PageChanging(object src, PageChangingEventArgs e)
	{
		// Set before the reload, which reads CurrentPageIndex.
		this.Pager1.CurrentPageIndex = e.NewPageIndex;
		this.ProcedurePage();
	}

	#region 成员页属性声明区

	protected global::Wuqi.Webdiyer.AspNetPager Pager1;
	protected global::System.Web.UI.WebControls.Repeater data1;
	protected global::System.Web.UI.WebControls.Label lab_m1;
	protected global::System.Web.UI.WebControls.Label lab_m2;
	protected global::System.Web.UI.WebControls.Label lab_score;
	protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
	#endregion
}
