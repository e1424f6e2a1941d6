/*
 * Lists the signed-in user's rows from udz in a DataGrid and relabels the flag column. The user
 * can delete a row, and the grid reloads after each delete.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;

public partial class passport_address : System.Web.UI.Page
{
	protected void Page_Load(object sender, EventArgs e)
	{
		PowerCheck.LoginOrRedirect(base.Session["user_id"].ToString(), this.Page);
		if (!base.IsPostBack)
		{
			this.proband();
		}
	}

	private void proband()
	{
		this.data1.DataSource = DB.Query("select * from udz where uid=" + base.Session["user_id"].ToString() + " order by id asc");
		this.data1.DataBind();
		// nodata1 is hidden only when the bind produced at least one row.
		if (this.data1.Items.Count > 0)
		{
			this.nodata1.Visible = false;
		}
	}

	protected void data1_ItemDataBound(object sender, DataGridItemEventArgs e)
	{
		// Header and footer items have an index of -1, so only data rows are changed.
		if (e.Item.ItemIndex >= 0)
		{
			string state = e.Item.Cells[7].Text.Trim();
			if (state != null)
			{
				// Cell 7 holds a flag. "0" becomes 否, "1" becomes 是 in red, and any other text is
				// kept as it is.
				if (!(state == "0"))
				{
					if (state == "1")
					{
						state = "<font color='red'>是</font>";
					}
				}
				else
				{
					state = "否";
				}
			}
			e.Item.Cells[7].Text = state;
			// If the user declines the confirm dialog, the delete postback is cancelled.
			e.Item.Cells[8].Attributes.Add("onclick", "return confirm('是否要删除？');");
		}
	}

	protected void data1_DeleteCommand(object source, DataGridCommandEventArgs e)
	{
		int id = int.Parse(e.Item.Cells[0].Text);
		// The uid term limits the delete to the user's own rows. Cell 0 must hold a numeric id, or
		// int.Parse throws.
		DB.ExecuteSql("delete from udz where uid=" + base.Session["user_id"].ToString() + " and id=" + id);
		this.proband();
	}

	#region 成员页属性声明区

	protected global::System.Web.UI.WebControls.DataGrid data1;
	protected global::System.Web.UI.HtmlControls.HtmlTableRow nodata1;
	#endregion
}
